/*
 * Validates offline licenses in two formats and records the outcome in LicenseStatus, LicenseType
 * and LicenseErrors. The older format is "cipher;signature": it is decrypted with a private key,
 * its signature is checked over the plaintext, the JSON is deserialized into T, and every check is
 * evaluated with all failures collected. The newer format is "payload.signature", a base64url JSON
 * payload that is verified, deserialized, and checked until the first failure, which is reported
 * as a short reason code. The crypto service's keys are set again before each use, because a
 * single service instance handles both decryption and verification. Only the token path clears
 * LicenseErrors, so errors from CheckMyLicense build up across calls.
 */
using Evdanor.Logging.Interfaces;
using System;
using Evdanor.Crypto;
using Evdanor.License.Certificates;
using Evdanor.License.Interfaces;
using Evdanor.License.Models;
using Evdanor.License.Models.Enums;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Evdanor.License.Models.Licenses;
using Evdanor.Helper.Helpers;
using Evdanor.Crypto.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Models.Enums;

namespace Evdanor.License
{
	/// <summary>
	/// The new() constraint on T is in addition to the OfflineLicense base. JSON deserialization
	/// fills each instance from the license text.
	/// </summary>
	public class LicenseManager<T> : ILicenseManager<T> where T : OfflineLicense, new()
	{
		public LicenseStatus LicenseStatus { get; private set; }
		public LicenseType LicenseType { get; private set; }
		public List<string> LicenseErrors { get; } = new List<string>();

		private readonly ILogger _log;
		private readonly ICryptoService _cryptoService;
		private readonly IBase64Helper _base64Helper;

		/// <summary>
		/// token separator for signing and encrypting
		/// </summary>
		private const char CRYPT_AND_SIGN_SEPARATOR = ';';

		/// <summary>
		/// Creates its own Base64 helper and crypto service, and both share the given logger. A
		/// null logger throws a plain Exception rather than ArgumentNullException.
		/// </summary>
		public LicenseManager(ILogger logger)
		{
			_log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
			_base64Helper = new Base64Helper(_log);
			_cryptoService = new CryptoService(_log, _base64Helper);
		}
		public LicenseManager(
			ILogger logger,
			ICryptoService cryptoService,
			IBase64Helper base64Helper
		)
		{
			_log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
			_cryptoService = cryptoService ?? throw new Exception($"{nameof(ICryptoService)} not initialized!");
			_base64Helper = base64Helper ?? throw new Exception($"{nameof(IBase64Helper)} not initialized!");
		}


		/// <summary>
		/// Status starts as Invalid for each call. If a check fails, the inner loop can leave it as
		/// Expired or Invalid, and LicenseType keeps whatever the decrypted license declared.
		/// </summary>
		public bool CheckMyLicense(string license, string hardwareId, ApplicationName applicationName = ApplicationName.EvdanorMandant)
		{
			_log.Info($"{nameof(CheckMyLicense)}( {nameof(applicationName)}: {applicationName} )");
			bool licenseValid = false;
			LicenseStatus = LicenseStatus.Invalid;

			bool decryptLicenseValid = IsLicenseValid(license, hardwareId, applicationName);
			if (decryptLicenseValid)
			{
				licenseValid = true;
				LicenseStatus = LicenseStatus.Valid;
			}

			if (!decryptLicenseValid && GetLicenseFromApi() != null)
			{
				licenseValid = true;
				LicenseStatus = LicenseStatus.Valid;
				LicenseType = LicenseType.ApiLicense;
			}

			return licenseValid;
		}

		private string GetLicenseFromApi()
		{
			return null;
		}

		/// <summary>
		/// A license that cannot be decrypted adds one error and leaves LicenseType unchanged. Once
		/// decryption succeeds, LicenseType is taken from the license even if its checks later
		/// fail.
		/// </summary>
		private bool IsLicenseValid(string license, string hardwareId, ApplicationName applicationName = ApplicationName.EvdanorMandant)
		{
			T licenseDecrypt = DecryptLicense(license);
			if (licenseDecrypt == null)
			{
				LicenseErrors.Add("failed to decrypt licenseKey");
				return false;
			}
			ClientData clientData = SetClientData(licenseDecrypt, hardwareId, applicationName);
			LicenseType = licenseDecrypt.Type;

			return IsLicenseValid(licenseDecrypt, clientData.ClientHardwareId, clientData.CurDateTime, clientData.CurApplicationName);
		}

		/// <summary>
		/// Every check is evaluated without stopping early, so several errors can be added.
		/// LicenseStatus ends as the last failing check's status: an expired license on the wrong
		/// hardware ends as Invalid. An unknown check type throws ArgumentOutOfRangeException, and
		/// nothing in this class catches it.
		/// </summary>
		private bool IsLicenseValid(T license, string detectedHardwareId, DateTime curDateTime, ApplicationName curApplicationName)
		{
			_log.Info($"{nameof(IsLicenseValid)}()");
			bool licenseValid = true;
			foreach (LicenseCheck licenseCheck in license.Checks)
			{
				switch (licenseCheck.Type)
				{
					case ValidationCheck.ApplicationId:
						licenseCheck.IsValid = true;
						if (licenseCheck.Required)
						{
							if (curApplicationName.ToString() != Convert.ToString(licenseCheck.Object))
							{
								licenseValid = false;
								licenseCheck.IsValid = false;
								LicenseStatus = LicenseStatus.Invalid;
								_log.Error($"wrong {nameof(ApplicationName)}");
								LicenseErrors.Add($"wrong {nameof(ApplicationName)}");
							}
						}
						break;
					case ValidationCheck.ExpirationTime:
						licenseCheck.IsValid = true;
						if (licenseCheck.Required)
						{
							// Convert.ToDateTime on a null object yields DateTime.MinValue, which
							// the next test treats as having no expiry. The comparison uses the
							// local time supplied by SetClientData.
							DateTime expirationTime = Convert.ToDateTime(licenseCheck.Object);
							if (expirationTime == default(DateTime))
							{
								break;
							}

							if (curDateTime > expirationTime)
							{
								licenseValid = false;
								licenseCheck.IsValid = false;
								LicenseStatus = LicenseStatus.Expired;
								_log.Error("datetime expired");
								LicenseErrors.Add("datetime expired");
							}
						}
						break;
					case ValidationCheck.HardwareId:
						licenseCheck.IsValid = true;
						if (licenseCheck.Required)
						{
							if (detectedHardwareId != Convert.ToString(licenseCheck.Object))
							{
								licenseValid = false;
								licenseCheck.IsValid = false;
								LicenseStatus = LicenseStatus.Invalid;
								_log.Error($"wrong HardwareId");
								LicenseErrors.Add($"wrong HardwareId");
							}
						}
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			_log.Result(licenseValid, nameof(licenseValid));

			return licenseValid;
		}



		/// <param name="failReason">short machine-readable code, null on success</param>
		public bool TryValidateSignedOfflineLicense(string token, string detectedHardwareId, ApplicationName applicationName, out T license, out string failReason)
		{
			_log.Info($"{nameof(TryValidateSignedOfflineLicense)}( {nameof(applicationName)}: {applicationName} )");
			license = default(T);

			if (string.IsNullOrEmpty(token))
			{
				failReason = "empty";
				return false;
			}

			// Exactly two segments are accepted, so "a.b.c" and a token with no dot both fail as
			// "format".
			string[] parts = token.Split('.');
			if (parts.Length != 2)
			{
				failReason = "format";
				_log.Warn("TryValidateSignedOfflineLicense: token does not have exactly one '.' separator");
				return false;
			}

			byte[] payloadBytes;
			try
			{
				// Characters that are not valid base64url throw here and are reported as "format".
				payloadBytes = System.Buffers.Text.Base64Url.DecodeFromChars(parts[0]);
			}
			catch (Exception ex)
			{
				_log.Exception(ex);
				failReason = "format";
				return false;
			}

			// The signature is verified against the decoded JSON text, not the base64url segment,
			// so the signer must sign exactly these UTF-8 characters.
			string payloadJson = Encoding.UTF8.GetString(payloadBytes);

			try
			{
				_cryptoService.SetSignPublicKey(Keys.LicenseGeneratorPublicKey);
				if (!_cryptoService.ValidateSignWithPublicKey(payloadJson, parts[1]))
				{
					failReason = "signature";
					_log.Error("TryValidateSignedOfflineLicense: signature verification failed");
					return false;
				}
			}
			catch (Exception ex)
			{
				_log.Exception(ex);
				failReason = "signature";
				return false;
			}

			try
			{
				// With DateParseHandling.None, date strings stay as strings. Convert.ToString
				// later then returns the original text with its offset, not a culture-formatted
				// DateTime.
				license = JsonConvert.DeserializeObject<T>(payloadJson, new JsonSerializerSettings
				{
					DateParseHandling = DateParseHandling.None
				});
			}
			catch (Exception ex)
			{
				_log.Exception(ex);
				failReason = "parse";
				return false;
			}

			if (license == null)
			{
				failReason = "parse";
				return false;
			}

			LicenseErrors.Clear();
			DateTime curDateTime = DateTime.UtcNow;

			// Unlike the older path, the first failing required check returns immediately. Checks
			// that are not required are marked valid and skipped, even when their type is unknown.
			foreach (LicenseCheck licenseCheck in license.Checks)
			{
				if (!licenseCheck.Required)
				{
					licenseCheck.IsValid = true;
					continue;
				}

				switch (licenseCheck.Type)
				{
					case ValidationCheck.HardwareId:
						{
							string expected = Convert.ToString(licenseCheck.Object);
							if (expected != detectedHardwareId) // Design-Entscheidung: kein Wildcard
							{
								licenseCheck.IsValid = false;
								_log.Error($"TryValidateSignedOfflineLicense: HardwareId mismatch (expected '{expected}', got '{detectedHardwareId}')");
								failReason = "hardwareId";
								return false;
							}
							licenseCheck.IsValid = true;
							break;
						}

					case ValidationCheck.ApplicationId:
						{
							string expected = Convert.ToString(licenseCheck.Object);
							if (expected != applicationName.ToString())
							{
								licenseCheck.IsValid = false;
								_log.Error($"TryValidateSignedOfflineLicense: ApplicationId mismatch (expected '{expected}', got '{applicationName}')");
								failReason = "applicationId";
								return false;
							}
							licenseCheck.IsValid = true;
							break;
						}

					case ValidationCheck.ExpirationTime:
						{
							string expirationValue = Convert.ToString(licenseCheck.Object);
							DateTime expirationTime;
							try
							{
								// RoundtripKind keeps the zone information. A value ending in "Z"
								// stays UTC, a value ending in "+02:00" becomes UTC two hours
								// earlier, and a value with no offset counts as local time when
								// converted.
								expirationTime = DateTime.Parse(
									expirationValue,
									CultureInfo.InvariantCulture,
									DateTimeStyles.RoundtripKind
								).ToUniversalTime();
							}
							catch (Exception ex)
							{
								_log.Exception(ex);
								licenseCheck.IsValid = false;
								failReason = "expirationTime.parse";
								return false;
							}

							// Both sides of this comparison are UTC, whereas the older path
							// compares local times.
							if (curDateTime > expirationTime)
							{
								licenseCheck.IsValid = false;
								_log.Warn($"TryValidateSignedOfflineLicense: token expired at {expirationTime:o} (now: {curDateTime:o})");
								LicenseStatus = LicenseStatus.Expired;
								failReason = "expired";
								return false;
							}
							licenseCheck.IsValid = true;
							break;
						}

					default:
						_log.Error($"TryValidateSignedOfflineLicense: unknown check type {licenseCheck.Type}");
						failReason = "unknownCheck";
						return false;
				}
			}

			failReason = null;
			// Reached only when every required check has passed, including a license whose checks
			// list is empty.
			LicenseStatus = LicenseStatus.Valid;
			return true;
		}

		/// <summary>
		/// Any failure is logged and returns default(T), which is null here. This covers a missing
		/// ';' (index out of range), decryption errors, a bad signature and invalid JSON. Anything
		/// after the second ';' segment is ignored.
		/// </summary>
		public T DecryptLicense(string license)
		{
			T licenseDecrypt;
			try
			{
				//split license into encrypted text and signed sign
				string[] licenseSplit = license.Split(CRYPT_AND_SIGN_SEPARATOR);

				// decrypt license key
				_cryptoService.SetPrivateKey(Keys.LicenseManagerPrivateKey);
				string licenseText = _cryptoService.DecryptTextWithPrivateKey(licenseSplit[0]);

				// check signature
				_cryptoService.SetSignPublicKey(Keys.LicenseGeneratorPublicKey);
				if (!_cryptoService.ValidateSignWithPublicKey(licenseText, licenseSplit[1]))
				{
					 // Throwing sends a signature mismatch to the same catch block, so it also
					 // produces null.
					 throw new Org.BouncyCastle.Security.Certificates.CertificateException();
				}

				// license valid: header information
				licenseDecrypt = JsonConvert.DeserializeObject<T>(licenseText);
			}
			catch (Exception ex)
			{
				_log.Exception(ex);
				licenseDecrypt = default(T);
			}

			return licenseDecrypt;
		}

		/// <summary>
		/// Fills only the fields whose check type appears in the license. The time is taken as
		/// local DateTime.Now, and any fields that are not filled keep their defaults.
		/// </summary>
		private ClientData SetClientData(T license, string hardwareId, ApplicationName applicationName = ApplicationName.EvdanorMandant)
		{
			ClientData clientData = new ClientData();
			if (license.Checks.FirstOrDefault(c => c.Type == ValidationCheck.ApplicationId) != null)
			{
				clientData.CurApplicationName = applicationName;
			}
			if (license.Checks.FirstOrDefault(c => c.Type == ValidationCheck.ExpirationTime) != null)
			{
				clientData.CurDateTime = DateTime.Now;
			}
			if (license.Checks.FirstOrDefault(c => c.Type == ValidationCheck.HardwareId) != null)
			{
				try
				{
					clientData.ClientHardwareId = hardwareId;
				}
				catch (Exception ex)
				{
					_log.Exception(ex);
				}
			}
			return clientData;
		}
	}
}
