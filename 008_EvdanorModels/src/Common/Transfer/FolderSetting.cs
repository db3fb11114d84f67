/*
 * A folder target that adds nothing to the SMB settings it inherits.
 */
namespace Evdanor.Models.Common.Transfer;

public class FolderSetting : SmbSetting
{ }
