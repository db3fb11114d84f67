/*
 * A client number with a sequence of document type names; DocumentTypes has no default and can be
 * null.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Data.Folder;

public class FolderClient
{
    public string ClientNumber { get; set; }
    public IEnumerable<string> DocumentTypes { get; set; }
}
