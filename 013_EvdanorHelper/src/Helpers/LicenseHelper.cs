/*
 * Creates and checks activation codes, and translates feature codes between numbers, binary
 * strings and feature objects. A code is the 10-character prefix of an MD5 hex digest over a
 * number mixed from the hardware serial, serial number, feature id and expiration time.
 * GenerateLicense and CheckActivation compute it the same way, and CheckActivation also rejects
 * dates that have passed. In a feature code, the character at position i is feature i, with
 * position 0 leftmost, and the string is read and written as a base-2 number. Feature objects are
 * found by reflection over the loaded assemblies and created anew on each call.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Models.License;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Evdanor.Helper.Helpers
{
    public class LicenseHelper : ILicenseHelper
    {
        private readonly ILogger _log;

        public LicenseHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        /// <summary>
        /// Exact, case-sensitive string comparison; unlike CheckLicenseIsValid, it does not check
        /// whether the date has passed.
        /// </summary>
        public bool CheckLicense(string hardwareSerial, ulong serialNumber, ulong featureId, DateTime expirationDate, string activationKey)
        {
            return GenerateLicense(hardwareSerial, serialNumber, featureId, expirationDate) == activationKey;
        }

        public string GenerateLicense(string hardwareSerial, ulong serialNumber, ulong featureId, DateTime expirationDate)
        {
            // Sum of the ASCII bytes of hardwareSerial, times the sum of serialNumber, featureId
            // and the six date fields, times 7, in ulong arithmetic. For "AB" (65+66=131), serial
            // 1, feature 3 and date fields adding up to 2030: 131 × 2034 × 7 = 1865178.
            // Milliseconds are not included, so two times within the same second give the same
            // code.
            ulong sumId = Encoding.ASCII.GetBytes(hardwareSerial).Aggregate((ulong)0,
                                            (current, getByte) => current + getByte) * 
                                            (serialNumber +
                                            featureId +
                                            (ulong)expirationDate.Year +
                                            (ulong)expirationDate.Month +
                                            (ulong)expirationDate.Day +
                                            (ulong)expirationDate.Hour +
                                            (ulong)expirationDate.Minute +
                                            (ulong)expirationDate.Second) * 7;

            StringBuilder sb = new();
            // The decimal text of sumId is hashed, and the digest is written as uppercase hex and
            // cut to its first 10 characters.
            byte[] hash = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(sumId.ToString()));

            foreach (byte b in hash)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString().Substring(0, 10);
        }

        /// <summary>
        /// The Convert.ToUInt64 calls on Serial and FeaturesCode are not guarded, so their
        /// conversion exceptions reach the caller.
        /// </summary>
        public bool CheckLicenseIsValid(EvdanorLicense license, string hardwareId)
        {
            return CheckActivation(
                hardwareId,
                Convert.ToUInt64(license.Serial),
                Convert.ToUInt64(license.FeaturesCode),
                license.ExpirationDate,
                license.ActivationCode
            );
        }

        /// <summary>
        /// A string of only '1's, or one that is not binary, is read as decimal and turned into its
        /// binary-digit form; any other binary string is taken as already in that form. "5" becomes
        /// 101, "11" becomes 1011, and "101" stays 101. An unparsable or empty string gives 0.
        /// </summary>
        public ulong ConvertFeatureCode(string featureCodeStr)
        {
            ulong featureCode = 0;
            if (featureCodeStr.All(c => c == '1') || (!IsBinary(featureCodeStr)))
            {
                if (ulong.TryParse(featureCodeStr, out var feature))
                {
                    featureCode = ConvertToFeatureUlong(feature);
                }
            }
            else
            {
                ulong.TryParse(featureCodeStr, out featureCode);
            }
            return featureCode;
        }

        /// <summary>
        /// The date is compared against the local clock first; the rest repeats the GenerateLicense
        /// computation.
        /// </summary>
        private static bool CheckActivation(string hardwareSerial, ulong serialNumber, ulong featureId, DateTime expirationDate, string activationKey)
        {
            if (expirationDate < DateTime.Now)
            {
                return false;
            }
            ulong sumId = Encoding.ASCII.GetBytes(hardwareSerial).Aggregate((ulong)0,
                                            (current, getByte) => current + getByte) *
                                            (serialNumber +
                                            featureId +
                                            (ulong)expirationDate.Year +
                                            (ulong)expirationDate.Month +
                                            (ulong)expirationDate.Day +
                                            (ulong)expirationDate.Hour +
                                            (ulong)expirationDate.Minute +
                                            (ulong)expirationDate.Second) * 7;

            StringBuilder sb = new();
            byte[] hash = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(sumId.ToString()));

            foreach (byte b in hash)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString().Substring(0, 10) == activationKey;
        }

        /// <summary>
        /// Character i of the binary form of featureId is passed to the feature whose FeatureIndex
        /// is i. For featureId 6 the string is "110": indices 0 and 1 get "1", index 2 gets "0",
        /// and higher indices are left unactivated. Without an expiration date, no feature is
        /// activated.
        /// </summary>
        public List<IEvdanorFeature> GetEvdanorFeaturesForFeatureCode(uint featureId, DateTime? expirationDate = null)
        {
            List<IEvdanorFeature> features = GetTypesByInterface<IEvdanorFeature>().ToList();
            string activationCode = ConvertToFeatureBinary(featureId);

            foreach (IEvdanorFeature feature in features)
            {
                if (feature.FeatureIndex < activationCode.Length && expirationDate != null)
                {
                    feature.Activate(expirationDate.Value, activationCode[feature.FeatureIndex].ToString());
                }
            }

            return features;
        }

        public List<IEvdanorFeature> GetEvdanorFeaturesForLicense(EvdanorLicense evdanorLicense)
        {
            return GetEvdanorFeaturesForFeatureCode(Convert.ToUInt32(evdanorLicense.FeaturesCode), evdanorLicense.ExpirationDate);
        }

        public string GetFeaturesAsCsvString(EvdanorLicense evdanorLicense)
        {
            List<string> activatedFeatures 
                = GetEvdanorFeaturesForLicense(evdanorLicense).Where(feature => feature.IsActivated)
                                                                    .Select(feature => feature.FeatureName).ToList();

            // Names follow the order in which the reflection scan found the types; the result is
            // empty when nothing is activated.
            return string.Join(", ", activatedFeatures);
        }

        /// <summary>
        /// Each concrete type assignable to T is created with Activator.CreateInstance, which needs
        /// a public parameterless constructor and throws otherwise. Instances are new on every
        /// call, so no activation state carries over between calls.
        /// </summary>
        private IEnumerable<T> GetTypesByInterface<T>() where T : class
        {
            var interfaceList = new List<T>();
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            List<Type> types = assemblies.ToList().SelectMany(d => d.GetLoadableTypes()).ToList();

            foreach (Type type in types.Where(d => typeof(T).IsAssignableFrom(d) && !d.IsInterface && !d.IsAbstract).ToList())
            {
                if (Activator.CreateInstance(type) is T obj)
                {
                    interfaceList.Add(obj);
                }
            }

            return interfaceList;
        }

        public string CombineFeaturesToBitString(List<IEvdanorFeature> features)
        {
            // Writes feature i at position i and trims trailing zeros. With indices 0 and 2 active
            // and 1 and 3 not, this gives "1010", then "101", which GetFeaturesDecimalIdentifier
            // reads as 5.
            return string.Join("", features.OrderBy(f => f.FeatureIndex).Select(f => f.IsActivated ? 1 : 0)).TrimEnd('0');
        }

        public ulong GetFeaturesDecimalIdentifier(List<IEvdanorFeature> features)
        {
            return ConvertToFeatureDecimal(CombineFeaturesToBitString(features));
        }

        public string ConvertToFeatureBinary(ulong featureId, int requiredSize = 0)
        {
            // The uint cast keeps only the low 32 bits. Convert.ToString writes no leading zeros,
            // and padding adds zeros on the right, so every position keeps its feature index: 6
            // with requiredSize 5 gives "11000".
            string binaryId = Convert.ToString((uint)featureId, 2);

            if (requiredSize > 0 && binaryId.Length < requiredSize)
            {
                binaryId = binaryId.PadRight(requiredSize, '0');
            }

            return binaryId;
        }

        public ulong ConvertToFeatureDecimal(string featureId)
        {
            // Null or empty means no features and gives 0; any character other than 0 or 1 makes
            // Convert throw.
            if (string.IsNullOrEmpty(featureId))
            {
                featureId = "0";
            }

            return Convert.ToUInt64(featureId, 2);
        }

        public ulong ConvertToFeatureUlong(ulong featureId)
        {
            // Reads the binary digits as a decimal number: 5 gives "101" and then 101. More than
            // 20 digits do not fit a ulong, and Convert throws an OverflowException.
            return Convert.ToUInt64(ConvertToFeatureBinary(featureId));
        }

        public bool IsBinary(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            // Null or empty counts as not binary, so ConvertFeatureCode treats it as decimal.
            return s.All(c => (c == '0' || c == '1') ? true : false);
        }
    }
}
