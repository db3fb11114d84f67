using GdPicture14;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing;

/// <summary>
/// Class to identify an image
/// </summary>
public class ImageIdentifier : IDocumentIdentifier, IDisposable
{
	/// <summary>
	/// Every getter opens the file, reads one value and releases it, so nothing is held between
	/// calls. The shared fields mean one instance must not serve calls at the same time.
	/// </summary>
	private readonly ILogger _log;
	private GdPictureImaging _gdPictureImaging;
	private int _imageId;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="logger"></param>
	/// <exception cref="Exception"></exception>
	public ImageIdentifier(ILogger logger)
	{
		_log = logger ?? throw new Exception("ILogger not initialized!");
	}

	/// <summary>
	/// Gets bit depth of image
	/// </summary>
	/// <param name="imageFile"></param>
	/// <returns></returns>
	public int GetBitDepth(string imageFile)
	{
		_log.Info("GetBitDepth");

		// On a failed open each getter returns 0, and the enum getters return 0 cast to their
		// enum.
		if (!OpenGdPictureImaging(imageFile)) return 0;

		var result = _gdPictureImaging.GetBitDepth(_imageId);

		ReleaseAll();

		return result;
	}

	/// <summary>
	/// Gets height of image
	/// </summary>
	/// <param name="imageFile"></param>
	/// <returns></returns>
	public int GetHeight(string imageFile)
	{
		_log.Info("GetHeight");

		if (!OpenGdPictureImaging(imageFile)) return 0;

		var result = _gdPictureImaging.GetHeight(_imageId);

		ReleaseAll();

		return result;
	}

	/// <summary>
	/// Gets color space of image
	/// </summary>
	/// <param name="imageFile"></param>
	/// <returns></returns>
	public ImageColorSpace GetImageColorSpace(string imageFile)
	{
		_log.Info("GetImageColorSpace");

		if (!OpenGdPictureImaging(imageFile)) return 0;

		var result = _gdPictureImaging.GetImageColorSpace(_imageId);

		ReleaseAll();

		return result;
	}

	/// <summary>
	/// Gets format of image
	/// </summary>
	/// <param name="imageFile"></param>
	/// <returns></returns>
	public DocumentFormat GetImageFormat(string imageFile)
	{
		_log.Info("GetImageFormat");

		if (!OpenGdPictureImaging(imageFile)) return 0;

		var result = _gdPictureImaging.GetImageFormat(_imageId);

		ReleaseAll();

		return result;
	}

	/// <summary>
	/// Gets page count of image
	/// </summary>
	/// <param name="imageFile"></param>
	/// <returns></returns>
	public int GetPageCount(string imageFile)
	{
		_log.Info("GetPageCount");

		if (!OpenGdPictureImaging(imageFile)) return 0;

		var result = _gdPictureImaging.GetPageCount(_imageId);

		ReleaseAll();

		return result;
	}

	/// <summary>
	/// Gets width of image
	/// </summary>
	/// <param name="imageFile"></param>
	/// <returns></returns>
	public int GetWidth(string imageFile)
	{
		_log.Info("GetWidth");

		if (!OpenGdPictureImaging(imageFile)) return 0;

		var result = _gdPictureImaging.GetWidth(_imageId);

		ReleaseAll();

		return result;
	}

	/// <summary>
	/// Opens gdPicture to identify image
	/// </summary>
	/// <param name="imageFile"></param>
	/// <returns></returns>
	private bool OpenGdPictureImaging(string imageFile)
	{
		try
		{
			// load file
			_gdPictureImaging = new GdPictureImaging();

			// Only an exception makes this return false. A non-OK status is just logged, and the
			// getter still queries the id.
			_imageId = _gdPictureImaging.CreateGdPictureImageFromFile(imageFile);

			// check
			var gdStatus = _gdPictureImaging.GetStat();

			GdPictureLogHelper.LogStatus(_log, gdStatus, "GdPictureImaging.CreateGdPictureImageFromFile");
		}
		catch (Exception e)
		{
			_log.Exception(e);

			return false;
		}

		return true;
	}

	/// <summary>
	/// Releases all gdPicture
	/// </summary>
	private void ReleaseAll()
	{
		// The null check makes repeated release a no-op, so Dispose after a getter does nothing
		// more.
		if (_gdPictureImaging == null) return;

		var gdStatus = _gdPictureImaging.ReleaseGdPictureImage(_imageId);

		GdPictureLogHelper.LogStatus(_log, gdStatus, "GdPictureImaging.ReleaseGdPictureImage");

		_gdPictureImaging.Dispose();
		_gdPictureImaging = null;
	}

	/// <summary>
	/// Releases all gdPicture
	/// </summary>
	public void Dispose()
	{
		ReleaseAll();
	}
}
