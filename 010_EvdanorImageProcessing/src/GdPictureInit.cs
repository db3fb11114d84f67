using GdPicture14;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing;

/// <summary>
/// Initializer and activation for GdPicture.
/// </summary>
public class GdPictureInit
{
	/// <summary>
	/// Error event to create a ProcessingMessage for PostProcessor.
	/// <remarks>Attach PostProcessor.PostProcessorError( sender, e ) while adding item</remarks>
	/// </summary>
	public event EventHandler<GdPictureError> GdPictureError;

	/// <summary>
	/// Handling all events from this object
	/// </summary>
	/// <param name="gpError"></param>
	protected void OnGdPictureError(GdPictureError gpError)
	{
		// Every overload passes typeof(ColorManagement) as the sender, not the raising instance.
		// With no subscribers the error is silently dropped.
		GdPictureError?.Invoke(typeof(ColorManagement), gpError);
	}

	/// <summary>
	/// Handling given events from this object
	/// </summary>
	/// <param name="gdPictureOperation"></param>
	/// <param name="gdPictureStatus"></param>
	protected void OnGdPictureError(string gdPictureOperation, GdPictureStatus gdPictureStatus)
	{
		GdPictureError?.Invoke(typeof(ColorManagement), new GdPictureError(gdPictureOperation, gdPictureStatus.ToString()));
	}

	/// <summary>
	/// The defaults -1, null and -1 mean that the image id, source or page number is unknown.
	/// </summary>
	protected void OnGdPictureError(
		string gdPictureOperation,
		GdPictureStatus gdPictureStatus,
		int imageId = -1,
		string imageSource = null,
		int pageNumber = -1)
	{
		GdPictureError?.Invoke(typeof(ColorManagement), new GdPictureError(gdPictureOperation,
			gdPictureStatus.ToString(),
			imageId,
			imageSource,
			pageNumber
		));
	}

	private IGdPictureActivation _gdPictureActivation;

	protected void InitGdPicture(ILogger logger)
	{
		// Activation runs at most once per instance. A repeat call returns before the logger
		// check, so only the first call can throw for a null logger.
		if (_gdPictureActivation != null) return;
		if (logger == null)
		{
			throw new Exception("ILogger not initialized!");
		}

		_gdPictureActivation = new GdPictureActivation(logger);
		_gdPictureActivation.ActivateGdPicture();
	}

	protected void InitGdPicture(ILogger logger, LicenseMode licenseMode)
	{
		if (_gdPictureActivation != null) return;

		if (logger == null)
		{
			throw new Exception("ILogger not initialized!");
		}

		_gdPictureActivation = new GdPictureActivation(logger);
		_gdPictureActivation.ActivateGdPicture(licenseMode);
	}

	/// <summary>
	/// Verifies status of method call.
	/// </summary>
	/// <param name="operation"></param>
	/// <param name="gdPictureStatus"></param>
	/// <param name="imageId"></param>
	/// <param name="imageSource"></param>
	/// <param name="pageNumber"></param>
	protected void HandleGdPictureStatus(
		string operation,
		GdPictureStatus gdPictureStatus,
		int imageId = -1,
		string imageSource = null,
		int pageNumber = -1)
	{
		// Only a non-OK status raises the event. The caller is never stopped here and decides for
		// itself whether to go on.
		if (gdPictureStatus != GdPictureStatus.OK)
		{
			OnGdPictureError(operation, gdPictureStatus, imageId, imageSource, pageNumber);
		}
	}
}
