using Newtonsoft.Json;

namespace Evdanor.Models.Datev.DatevDms;

/// <summary>
/// A DMS property template that ties a name and a document class to inbox and outbox document type
/// numbers.
/// </summary>
public class DmsPropertyTemplate
{
    /// <summary>
    /// Gets or Sets Id
    /// </summary>
    public int? Id { get; set; }

    /// <summary>
    /// Gets or Sets Name
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or Sets DocumentClass
    /// </summary>
    public int? DocumentClass { get; set; }

    /// <summary>
    /// Gets or Sets Supplement
    /// </summary>
    public string Supplement { get; set; }
    
    /// <summary>
    /// These two numbers have private setters. They are set only by the full constructor or by
    /// deserialization, never by callers afterwards.
    /// </summary>
    [JsonProperty]
    public int? InboxDocumentTypeNumber { get; private set; }

    [JsonProperty]
    public int? OutboxDocumentTypeNumber { get; private set; }

    /// <summary>
    /// This parameterless constructor leaves every value null, for use by serializers.
    /// </summary>
    public DmsPropertyTemplate()
    {
    }

    public DmsPropertyTemplate(int? id, string name, int? documentClass, string supplement, int? inboxDocumentTypeNumber, int? outboxDocumentTypeNumber)
    {
        Id = id;
        Name = name;
        DocumentClass = documentClass;
        Supplement = supplement;
        InboxDocumentTypeNumber = inboxDocumentTypeNumber;
        OutboxDocumentTypeNumber = outboxDocumentTypeNumber;
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
        // Supplement is not printed.
        return $"DmsPropertyTemplate - Id: '{Id}', Name: '{Name}', DocumentClass: '{DocumentClass}', InboxDocumentTypeNumber: '{InboxDocumentTypeNumber}', OutboxDocumentTypeNumber: '{OutboxDocumentTypeNumber}'";
    }
}
