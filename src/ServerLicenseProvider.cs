/*
 * Decides whether a type may be used by checking the configured key as an RSA signature over the
 * type's full name, using a public key embedded in the assembly. A key that is missing, empty, not
 * Base64 or fails verification gives no licence. The caller then gets an exception if it allows
 * exceptions, and null otherwise.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace elsaVia
{
	/// <summary>
	/// Grants a ServerLicense only for the appSettings key "elsaVia.LicenseKey" holding the product's
	/// Base64 RSA signature (SHA-256, PKCS#1) of the licensed type's full name; refuses anything else.
	/// </summary>
	public class ServerLicenseProvider : LicenseProvider
	{
		private const string _setting = "elsaVia.LicenseKey";
		private const string _publicKey = "<RSAKeyValue><Modulus>knXXxjOq2I2TDjASpHW+ePMfQrPFbc1qDeK8SmxwB9QZZwV1jhnSXANh2y6Ey1tj8VHRSKazgPpgQLSZiy3f1HBl+6vUjzKYX4W+pL1gtb3P/wlAe3Bbz/fN0Z1SDBv9mvqpFRV+DbJE0JBI/w4CXipp/r+R7wsV1+pW3x7u+5Znxz+lCPtygCWKnJU6xKqDvyiJVsTZE1le4WOuK7VGL5cIjmLgTkiRNGbs3g3W3PZvbSsD2aTo3oehACYFW75jzzRY8I8P+xcFtu/2Y/YXlCmOKH98XRW9fXSCATLJAIXjZJ15W/t9PJ//MNzC1X7JLIG2eeZAEOXfcnlOAYkbFw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			string key = ConfigurationManager.AppSettings[_setting];
			bool valid = false;
			// A missing or empty setting skips verification entirely, leaving valid false.
			if (!string.IsNullOrEmpty(key))
			{
				try
				{
					using (RSA rsa = RSA.Create())
					{
						rsa.FromXmlString(_publicKey);
						// The signed data is the UTF-8 bytes of the full name, so a key made for
						// one type name does not verify for another. Convert.FromBase64String
						// throws FormatException on non-Base64 text, and the catch below turns
						// that into an invalid key.
						valid = rsa.VerifyData(Encoding.UTF8.GetBytes(type.FullName), Convert.FromBase64String(key), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
					}
				}
				catch (FormatException)
				{
				}
			}
			if (valid)
			{
				return new ServerLicense(type, key);
			}
			if (allowExceptions)
			{
				throw new LicenseException(type, instance, "No valid licence key for " + type.FullName + ": set appSettings \"" + _setting + "\" to the key you were given.");
			}
			// Returning null lets LicenseManager.IsValid, which asks without exceptions, report
			// false instead of throwing.
			return null;
		}
	}
}
