/*
 * Wraps a list of DocumentStatus entries, which the constructor starts empty so items can be added
 * without a null check.
 */
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Models.Enums;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;

public class DocumentsStatus
{
    public List<DocumentStatus> DocumentStatusList { get; set; }

    public DocumentsStatus()
    {
        DocumentStatusList = new List<DocumentStatus>();
    }
}
