/*
 * Tests the licence check through a control type in two ways: once in the test process, whose
 * configuration must carry an unusable key, and once in throwaway application domains that each
 * get their own configuration file. Validate runs inside such a domain and passes back the key it
 * read and the LicenseManager verdict through domain data. IsValidWithKey reads those values, then
 * unloads the domain and deletes the temporary file.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using elsaVia;
using Xunit;

namespace elsaVia.Tests
{
	public class LicenseTests
	{
		[Fact]
		public void ControlRefusesToBeCreatedWithoutValidKey()
		{
			// Guards the premise: the key is present but not Base64, so the exception below tests
			// a bad key rather than a missing one.
			Assert.Equal("not a key!", ConfigurationManager.AppSettings["elsaVia.LicenseKey"]);
			LicenseException ex = Assert.Throws<LicenseException>(() => new selteVan());
			Assert.Equal(typeof(selteVan), ex.LicensedType);
			Assert.Contains("elsaVia.selteVan", ex.Message);
			Assert.Contains("elsaVia.LicenseKey", ex.Message);
		}

		[Fact]
		public void KeysThatAreNotTheProductsSignatureAreRefusedQuietly()
		{
			// empty, Base64 of the wrong length, and a signature-sized Base64 that is not the signature
			foreach (string key in new string[] { "", "AAAA", Convert.ToBase64String(new byte[256]) })
			{
				Assert.False(IsValidWithKey(key));
			}
		}

		// Asks LicenseManager in an application domain whose configuration holds the given key.
		private static bool IsValidWithKey(string key)
		{
			string file = Path.GetTempFileName();
			// The key goes into the XML unescaped, so only keys without quotes or angle brackets
			// give a well-formed file. The three tested keys qualify.
			File.WriteAllText(file, "<configuration><appSettings><add key=\"elsaVia.LicenseKey\" value=\"" + key + "\" /></appSettings></configuration>");
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = file;
			AppDomain domain = AppDomain.CreateDomain("licence", null, setup);
			try
			{
				domain.DoCallBack(Validate);
				// Confirms that the new domain really read the temporary file, so a false verdict
				// cannot come from some other configuration.
				Assert.Equal(key, domain.GetData("key"));
				return (bool)domain.GetData("valid");
			}
			finally
			{
				// Runs even when an assertion fails, so no domain or temporary file outlives the
				// call.
				AppDomain.Unload(domain);
				File.Delete(file);
			}
		}

		private static void Validate()
		{
			AppDomain.CurrentDomain.SetData("key", ConfigurationManager.AppSettings["elsaVia.LicenseKey"]);
			AppDomain.CurrentDomain.SetData("valid", LicenseManager.IsValid(typeof(selteVan)));
		}
	}
}
