/*
 * Checks that the assembly holding the control embeds the client script and declares it as a
 * JavaScript web resource for ASP.NET to serve.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using elsaVia;
using Xunit;

namespace elsaVia.Tests
{
	public class WebResourceTests
	{
		[Fact]
		public void AssemblyCarriesAndDeclaresClientScript()
		{
			Assembly assembly = typeof(selteVan).Assembly;
			using (Stream script = assembly.GetManifestResourceStream("elsaVia.epic.js"))
			{
				Assert.NotNull(script);
				Assert.Contains("function AC_FL_RunContent(", new StreamReader(script).ReadToEnd());
			}
			// Single throws if the assembly declares no web resource or more than one.
			WebResourceAttribute declared = assembly.GetCustomAttributes(typeof(WebResourceAttribute), false).Cast<WebResourceAttribute>().Single();
			Assert.Equal("elsaVia.epic.js", declared.WebResource);
			Assert.Equal("text/javascript", declared.ContentType);
		}
	}
}
