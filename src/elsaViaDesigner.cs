/*
 * Builds the design-time HTML preview for a selteVan control: a bordered table sized to the
 * control, holding a logo whose size is capped at 196 by 83.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;

namespace elsaVia
{
	public class elsaViaDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			selteVan m_elsaVia = (selteVan)this.Component;
			int w = m_elsaVia.Width;
			int h = m_elsaVia.Height;
			
			int logoWidth = w;
			int logoHeight = h;
			
			// Each side is capped on its own, so a 300x50 control gets a 196x50 logo.
			if (w > 196) { logoWidth = 196; }
			if (h > 83) { logoHeight = 83; }
			
			string strHtml = "<table border='1' width='" + w + "' height='" + h + "'><tr><td align='center' valign='center' bgcolor='#ffffff'><img src='http://www.vendor.example/images/flashnet/FlashLogo.jpg' width='" + logoWidth + "' height='" + logoHeight + "'>";
			
			// The help text is added only for controls taller than 160.
			if (h > 160)
			{
				strHtml = strHtml + "<br><br><font size='2'><i>Questions?<br>Please visit <b>http://www.vendor.example/forum/</b></i></font>";
			}
	
			strHtml = strHtml + "</td></tr></table>";
						

			return strHtml;
		}
	}
}
