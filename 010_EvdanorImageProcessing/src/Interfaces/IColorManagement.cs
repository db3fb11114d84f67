using GdPicture14;
using static Evdanor.Models.Models.Workflow.WorkflowTypes;
using Evdanor.ImageProcessing.Models.Enums;

namespace Evdanor.ImageProcessing.Interfaces;

/// <summary>
/// Two enums named ColorMode are in scope here, from the workflow models and from Models.Enums.
/// Each signature therefore names its ColorMode fully to avoid ambiguity.
/// </summary>
public interface IColorManagement
{
    event EventHandler<Models.GdPictureError> GdPictureError;

    /// <summary>
    /// (angefangene/geplante) Methode um Farb-Erkennung durchzuführen
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="autoConvert"></param>
    /// <param name="outputIntent"></param>
    // ReSharper disable once InconsistentNaming
    void ProcessColorDetection(GdPictureImaging gdPictureImaging, int imageId, bool autoConvert,
        out GdPictureOutputIntent outputIntent);

    /// <summary>
    /// (angefangene/geplante) Methode um Farb-Erkennung durchzuführen
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="colormode"></param>
    /// <param name="bitdepths"></param>
    /// <param name="outputIntent"></param>
    void ProcessColorConversion(GdPictureImaging gdPictureImaging, int imageId, Evdanor.Models.Models.Workflow.WorkflowTypes.ColorMode colormode,
        BitDepths bitdepths, GdPictureOutputIntent outputIntent);

    /// <summary>
    /// This overload takes the library's own ColorMode plus a bit depth and a bitonal method,
    /// unlike the workflow-based overload above.
    /// </summary>
    void ProcessColorConversion(GdPictureImaging gdPictureImaging, int imageId, Models.Enums.ColorMode colorMode, ProcessBitDepth bitDepthColor, BitonalProcessingMethod bitonalProcessingMethod);
}
