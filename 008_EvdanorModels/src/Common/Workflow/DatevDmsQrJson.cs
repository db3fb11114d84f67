/*
 * Deserialization target for the JSON in a DATEV DMS QR code. It extends the register and
 * separation flags with client, domain, folder, register and property-template references, each
 * under a short key. Every member is nullable, so any key absent from the code stays null.
 * Consumers must therefore check each value before using it.
 */
using System;
using Newtonsoft.Json;

namespace Evdanor.Models.Common.Workflow;

public class DatevDmsQrJson : BaseRegisterJson
{
    [JsonProperty("ClGuid")]
    public Guid? ClientGuid { get; set; }

    [JsonProperty("ClNum")]
    public int? ClientNumber { get; set; }

    [JsonProperty("ClName")]
    public string ClientName { get; set; }

    [JsonProperty("DomId")]
    public int? DomainId { get; set; }

    [JsonProperty("DomName")]
    public string DomainName { get; set; }

    [JsonProperty("FldId")]
    public int? FolderId { get; set; }

    [JsonProperty("FldName")]
    public string FolderName { get; set; }

    [JsonProperty("RegId")]
    public int? RegisterId { get; set; }

    [JsonProperty("RegName")]
    public string RegisterName { get; set; }

    [JsonProperty("PtId")]
    public int? PropertyTemplateId { get; set; }

    [JsonProperty("PtName")]
    public string PropertyTemplateName { get; set; }

    /// <summary>
    /// Logs the client, property template and delete flag only; the domain, folder and register
    /// values are not included.
    /// </summary>
    public override string ToString()
    {
        return
            $"DatevDmsQrJson - ClientGuid: '{ClientGuid}', ClientNumber: {ClientNumber}, ClientName: " +
            $"'{ClientName}', PropertyTemplateId: {PropertyTemplateId}, PropertyTemplateName: '{PropertyTemplateName}', DeleteRegisterPage: {DeleteRegisterPage}";
    }
}
