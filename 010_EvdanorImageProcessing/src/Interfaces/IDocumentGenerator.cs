/*
 * Contract for building output documents from IDocument instances under WorkflowSettings. A
 * document can be built on its own, in a batch, without separation using the given registers, as
 * single pages, or as a PDF. Each operation reports success as a bool, and the Bradley threshold
 * is exposed as a settable byte.
 */
using Evdanor.Models.Interfaces.Document;
using EvdaNor.Models.Models.Workflow;
using Evdanor.Models.Interfaces.Register;

namespace Evdanor.ImageProcessing.Interfaces;

/// <summary>
/// Defines the <see cref="IDocumentGenerator" />
/// </summary>
public interface IDocumentGenerator
{
    /// <summary>
    /// Gets or sets the GdPicture1BppBradleyThreshold
    /// </summary>
    byte GdPicture1BppBradleyThreshold { get; set; }

    bool CreateDocument(IDocument document, WorkflowSettings workflowSettings);
    bool CreateDocuments(List<IDocument> documentsList, WorkflowSettings workflowSettings);

    bool CreateDocumentWithoutSeparation(IDocument document, IEnumerable<IRegister> registers,
        WorkflowSettings workflowSettings);

    bool CreateDocumentAsSinglePages(IDocument document, WorkflowSettings workflowSettings);

    bool CreatePdfDocument(IDocument document, WorkflowSettings workflowSettings, bool throwExceptions = false);
}
