/*
 * Reads the PEM text of three keys from resources embedded in the executing assembly. Each
 * property getter calls LoadCertificate anew on every access, so nothing is cached and each read
 * scans the resource names and reopens the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Evdanor.License.Certificates
{
    public static class Keys
    {
        public static string LicenseGeneratorPublicKey
        {
            get
            {
                return LoadCertificate("sb.LicenseGenerator_publicKey.pem");                
            }
        }

        public static string LicenseManagerPrivateKey
        {
            get
            {
                return LoadCertificate("sb.LicenseManager_privateKey.pem");
            }
        }

        public static string LicenseManagerPublicKey
        {
            get
            {
                return LoadCertificate("sb.LicenseManager_publicKey.pem");
            }
        }

        private static string LoadCertificate(string fileName)
        {
            // Matches by suffix, so the resource's namespace prefix need not be known; Single
            // throws if no name, or more than one name, ends with fileName.
            var key = Assembly.GetExecutingAssembly().GetManifestResourceNames().Single(str => str.EndsWith(fileName));

            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(key))
            {
                // If the stream comes back null, a KeyNotFoundException is thrown instead of
                // reading.
                if (stream == null)
                {
                    throw new KeyNotFoundException("Resource key not found");
                }

                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
