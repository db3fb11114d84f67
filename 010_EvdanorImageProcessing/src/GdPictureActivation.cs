/*
 * Registers a GdPicture license key through one LicenseManager held in a static field, so every
 * instance shares it. A static flag records a successful registration, and once it is set every
 * later call on any instance returns at once. The flag is set only when RegisterKEY returns true,
 * so a failed registration is tried again on the next call. Each attempt logs its result.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing;

/// <summary>
/// Registers the GdPicture license key once per process.
/// </summary>
public class GdPictureActivation : IGdPictureActivation
{
	private const string GDPICTURE_PAGE_ONE_ULTIMATE_LICENSE =
		"YOUR_GDPICTURE_ULTIMATE_LICENSE_KEY";

	private const string GDPICTURE_DEMO_LICENSE =
		"YOUR_GDPICTURE_DEMO_LICENSE_KEY";

	private const string GDPICTURE_PAGE_ONE_2024_07_08 =
		"YOUR_GDPICTURE_LICENSE_KEY";

	private readonly ILogger _log;
	private static LicenseManager _gdPictureLicenceManager;
	private static bool _isRegistered;

	public GdPictureActivation(ILogger logger)
	{
		// A null logger aborts construction before the shared LicenseManager is touched; the first
		// instance built creates that manager lazily.
		_log = logger ?? throw new Exception("ILogger not initialized!");
		if (_gdPictureLicenceManager == null)
		{
			_gdPictureLicenceManager = new LicenseManager();
		}
	}

	/// <summary>
	/// Activation for the software licence
	/// </summary>
	public void ActivateGdPicture()
	{
		if (_isRegistered)
		{
			return;
		}

		var result = _gdPictureLicenceManager.RegisterKEY(GDPICTURE_PAGE_ONE_2024_07_08);

		_isRegistered = result;
		_log.Info($"gdPicture register key result: {result}");
	}

	/// <summary>
	/// Activation based on licence mode.
	/// </summary>
	/// <param name="licenseMode"></param>
	public void ActivateGdPicture(LicenseMode licenseMode)
	{
		if (_isRegistered)
		{
			return;
		}

		bool result;
		switch (licenseMode)
		{
			case LicenseMode.Trial:
				result = _gdPictureLicenceManager.RegisterKEY(GDPICTURE_PAGE_ONE_2024_07_08);

				break;
			case LicenseMode.Live:
				result = _gdPictureLicenceManager.RegisterKEY(GDPICTURE_PAGE_ONE_2024_07_08);

				break;
			default:
				// Any mode other than Trial or Live throws here, before the flag is set or
				// anything is logged.
				throw new Exception($"Image processing license activation not possible. Mode: '{licenseMode}'");
		}

		_isRegistered = result;
		_log.Info($"gdPicture register key result: {result}");
	}
}
