/*
 * Holds a named template that ties a document class to inbox and outbox document type numbers. The
 * parameterless constructor leaves everything null, and the five-argument one sets all but
 * Supplement, which neither constructor touches. ToString wraps each value in quotes, so a null
 * shows as ''.
 */
namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    public class PropertyTemplate
    {
        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        public string? Name { get; set; }

        public int? DocumentClass { get; set; }

        public string? Supplement { get; set; }
        /// <summary>
        /// The private setter means only the five-argument constructor can give this, or
        /// OutboxDocumentTypeNumber, a value.
        /// </summary>
        public int? InboxDocumentTypeNumber { get; private set; }
        public int? OutboxDocumentTypeNumber { get; private set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        public int? Id { get; set; }

        public PropertyTemplate()
        {
        }

        public PropertyTemplate(int? id, string name, int? documentClass, int? inboxDocumentTypeNumber, int? outboxDocumentTypeNumber)
        {
            Id = id;
            Name = name;
            DocumentClass = documentClass;
            InboxDocumentTypeNumber = inboxDocumentTypeNumber;
            OutboxDocumentTypeNumber = outboxDocumentTypeNumber;
        }

        public override string ToString()
        {
            return $"PropertyTemplate - Id: '{Id}', Name: '{Name}', DocumentClass: '{DocumentClass}', InboxDocumentTypeNumber: '{InboxDocumentTypeNumber}', OutboxDocumentTypeNumber: '{OutboxDocumentTypeNumber}'";
        }
    }
}
