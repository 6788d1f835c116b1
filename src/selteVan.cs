/*
 * Renders an ASP.NET server control that embeds a Flash movie in the page, styled fallback text,
 * and optional client-side player detection. Public properties only store values in private
 * fields, and all markup is produced at render time. During PreRender the control registers an
 * embedded script include. Render then writes an inline script call to AC_FL_RunContent, which
 * that include is expected to provide, and an object/embed pair inside noscript that carries the
 * same settings. Where detection is on, a generated script checks the installed player version
 * and, if it fails, hides the movie and shows the alternative text instead.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Web.UI;
using System.Text;

[assembly: WebResource("elsaVia.epic.js", "text/javascript")]

namespace elsaVia
{
	/// <summary>
	/// Summary description for selteVan: Embed .swf files onto your page
	/// using simple methods in code or visual design
	/// </summary>
	[
	DefaultProperty("src"),
	ToolboxData("<{0}:selteVan runat=server></{0}:selteVan>"),
	Designer(typeof(elsaViaDesigner)),
	LicenseProvider(typeof(ServerLicenseProvider))
	]
	public class selteVan : System.Web.UI.Control
	{
		/// <summary>
		/// Chooses whether Width or Height is written as a bare number or with a trailing "%", for
		/// example Width 100 with Percent renders as "100%".
		/// </summary>
		public enum SizeUnit
		{
			Pixels = 0,
			Percent = 1
		}

		/// <summary>
		/// Render maps Absolute_Middle, Absolute_Bottom and Text_Top to "absmiddle", "absbottom"
		/// and "texttop". Default writes no align value, and every other member is written as its
		/// lower-cased name, for example Left becomes "left".
		/// </summary>
		public enum AlignOptions
		{
			Default = 0,
			Baseline = 1,
			Top = 2,
			Middle = 3,
			Bottom = 4,
			Text_Top = 5,
			Absolute_Middle = 6,
			Absolute_Bottom = 7,
			Left = 8,
			Right = 9,
		}

		/// <summary>
		/// Written as the enum name ("High") in the script call and lower-cased ("high") in the
		/// object and embed markup.
		/// </summary>
		public enum QualityOptions
		{
			Low = 0,
			High = 1,
			AutoLow = 2,
			AutoHigh = 3,
			Best = 4
		}

		public enum ScaleOptions
		{
			None = 0,
			ShowAll = 1,
			NoBorder = 2,
			ExactFit = 3
		}

		/// <summary>
		/// The script call receives the enum name as is, while the param and embed attribute
		/// receive it lower-cased, for example "transparent".
		/// </summary>
		public enum WModeOptions
		{
			Window,
			Opaque,
			Transparent
		}

		/// <summary>
		/// Member names are already lower case, so ToString() is used directly as the CSS
		/// text-align value and as the fc_alignment flash variable.
		/// </summary>
		public enum TextAlignmentOptions
		{
			left,
			center,
			right
		}

		/// <summary>
		/// Lower-cased to "always" or "never" when written as the AllowScriptAccess param and embed
		/// attribute.
		/// </summary>
		public enum ScriptAccess
		{
			Never,
			Always
		}

		/// <summary>
		/// The initial values of these backing fields are what Render writes when a page sets
		/// nothing. Major 7 and minor 19 become "#version=7,0,19,0" in the codebase URL.
		/// </summary>
		private int _majorVersion = 7;
		private int _minorVersion = 19;
		private int _width = 350;
		private int _height = 250;
		private SizeUnit _widthUnit = SizeUnit.Pixels;
		private SizeUnit _heightUnit = SizeUnit.Pixels;
		private string _bgcolor = "";
		private bool _menu = false;
		private string _base = "";
		private QualityOptions _quality = QualityOptions.High;
		private ScriptAccess _allowscriptaccess = ScriptAccess.Always;
		private WModeOptions _wmode = WModeOptions.Window;
		private ScaleOptions _scale = ScaleOptions.None;
		private AlignOptions _align = AlignOptions.Default;
		private bool _play = true;
		private bool _loop = true;
		/// <summary>
		/// Render reads neither this field nor _showtext, and only Render consumes the others.
		/// </summary>
		private string _redirect = "";
		private bool _detect = true;
		private string _Text = "";
		/// <summary>
		/// Extra name/value pairs sent to the movie. Because Hashtable enumeration order is
		/// unspecified, these pairs can appear in any order among the flash variables.
		/// </summary>
		private Hashtable _flashvars;
		private bool _showtext = true;
		/// <summary>
		/// When true, Render writes the script-based AC_FL_RunContent call before the noscript
		/// fallback.
		/// </summary>
		private bool _eolas = true;
		private bool _urlEncode = true;
		private string _srcloc = "";
		/// <summary>
		/// Combined with _srcloc by plain concatenation before ResolveUrl, so the two must join
		/// into a valid path.
		/// </summary>
		private string _src = "selteVan.swf";

		/// <summary>
		/// Holds the license returned by LicenseManager.Validate in the constructor.
		/// </summary>
		private License license = null;

		/// <summary>
		/// LicenseManager.Validate throws a LicenseException when no valid license is granted, so
		/// construction fails before the control is usable. The FlashVars table is created here, so
		/// callers can add entries without assigning a table first.
		/// </summary>
		public selteVan()
		{
			this.license = LicenseManager.Validate(typeof(selteVan), this);
			this._flashvars = new Hashtable();
		}

		#region FlashMovieProperties

		 
		/// <summary>
		/// Prefixed to SWFName with no separator added, so a folder needs its trailing slash:
		/// "~/media/" plus "intro.swf" gives "~/media/intro.swf" before URL resolution.
		/// </summary>
		[
		Category("Flash Movie Properties"),
		Description("The location of your selteVan swf file"),
		Bindable(true),
		Browsable(true),
		DefaultValue(7)
		]
		public string SWFLocation
		{
			get { return _srcloc; }
			set { _srcloc = value; }
		}

		[
		Category("Flash Movie Properties"),
		Description("The filename of your selteVan"),
		Bindable(true),
		Browsable(true),
		DefaultValue(7)
		]
		public string SWFName
		{
			get { return _src; }
			set { _src = value; }
		}

		/// <summary>
		/// Render enumerates this table on every render. Assigning null makes that enumeration
		/// throw, and the exception is then rethrown as the control's ApplicationException.
		/// </summary>
		[
		Category("Flash Movie Properties"),
		Description(".swf FlashVars"),
		Bindable(true),
		Browsable(false)
		]
		public Hashtable FlashVars
		{
			get { return _flashvars; }
			set { _flashvars = value; }
		}

		/// <summary>
		/// When true, FlashVars keys and values and TextString are URL-encoded. When false, the
		/// script call escapes them with JsStringEncode, and the noscript markup relies only on
		/// attribute HTML encoding.
		/// </summary>
		[
		Category("Flash Movie Properties"),
		Description("HTML Encode FlashVars"),
		Bindable(true),
		Browsable(false)
		]
		public bool HTMLEncodeFlashVars
		{
			get { return _urlEncode; }
			set { _urlEncode = value; }
		}
		#endregion

		#region FlashPlayerProperties
		#region FlashPlayerVersion
        
		/// <summary>
		/// Written as the first part of the codebase version and passed to detection as the
		/// required major version.
		/// </summary>
		[
		Category("Flash Player Version"),
		Description("Major version of the .swf file"),
		Bindable(true),
		Browsable(true),
		DefaultValue(7)
		]
		public int MajorVersion
		{
			get { return _majorVersion; }
			set { _majorVersion = value; }
		}

		/// <summary>
		/// Written as the third part of the codebase version. Detection treats it as the required
		/// revision, not the required minor version.
		/// </summary>
		[
		Category("Flash Player Version"),
		Description("Minor version of the .swf file"),
		Bindable(true),
		Browsable(true),
		DefaultValue(19)
		]
		public int MinorVersion
		{
			get { return _minorVersion; }
			set { _minorVersion = value; }
		}
		#endregion

		#region FlashMovieLayout
		[
		Category("Flash Movie Layout"),
		Description("Width of the .swf file"),
		Bindable(true),
		Browsable(true),
		DefaultValue(350)
		]
		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}

		/// <summary>
		/// Applies the same "%" choice to the script call, the object tag and the embed tag.
		/// </summary>
		[
		Category("Flash Movie Layout"),
		Description("Unit used to determine the width of the .swf file"),
		Bindable(true),
		Browsable(true),
		DefaultValue(SizeUnit.Pixels)
		]
		public SizeUnit WidthUnit
		{
			get { return this._widthUnit; }
			set { this._widthUnit = value; }
		}

		[
		Category("Flash Movie Layout"),
		Description("Height of the .swf file"),
		Bindable(true),
		Browsable(true),
		DefaultValue(250)
		]
		public int Height
		{
			get { return _height; }
			set { _height = value; }
		}

		[
		Category("Flash Movie Layout"),
		Description("Units used in the height of the .swf file"),
		Bindable(true),
		Browsable(true),
		DefaultValue(SizeUnit.Pixels)
		]
		public SizeUnit HeightUnit
		{
			get { return this._heightUnit; }
			set { this._heightUnit = value; }
		}

		#endregion
		#region FlashMovieProperties

		/// <summary>
		/// Written only when non-empty. The value is passed through as given, with no "#" added.
		/// </summary>
		[
		Category("Flash Movie Properties"),
		Description("Background color of the .swf file"),
		Bindable(true),
		Browsable(true),
		DefaultValue("")
		]
		public string BgColor
		{
			get { return this._bgcolor; }
			set { this._bgcolor = value; }
		}

		[
		Category("Flash Movie Properties"),
		Description("Change the WMode of the .swf"),
		Bindable(true),
		Browsable(true),
		DefaultValue(WModeOptions.Window)
		]
		public WModeOptions WMode
		{
			get { return this._wmode; }
			set { this._wmode = value; }
		}

		[
		Category("Flash Movie Properties"),
		Description("Change the quality of the .swf"),
		Bindable(true),
		Browsable(true),
		DefaultValue(QualityOptions.High)
		]
		public QualityOptions Quality
		{
			get { return this._quality; }
			set { this._quality = value; }
		}
		#endregion

		#endregion

		#region SearchOptimization
		/// <summary>
		/// Written unencoded into a hidden div after the movie, so any markup in the value reaches
		/// the page as markup.
		/// </summary>
		[
		Category("Search Optimization"),
		Description("The alternative text for Search Optimization."),
		Bindable(true),
		Browsable(true),
		DefaultValue("")
		]
		public string Text
		{
			get { return this._Text; }
			set { this._Text = value; }
		}
		#endregion
		#region FlashDetection
		
		/// <summary>
		/// When true, Render appends the generated version-check script after the movie markup.
		/// </summary>
		[
		Category("Flash Detection"),
		Description("Detects for the presence of the proper Flash Player version."),
		Bindable(true),
		Browsable(true),
		DefaultValue(true)
		]
		public bool FlashPlayerDetection {
			get { return this._detect; }
			set { this._detect = value; }
		}
		#endregion

		#region FlashTextProperties
		
		/// <summary>
		/// Settings for the fc_ flash variables and for the inline style of the alternative-text
		/// div. Values that equal these defaults are omitted from the style but are always sent as
		/// flash variables.
		/// </summary>
		private string _fc_color = "000000";
		private int _fc_size = 12;
		private string _fc_text = "Enter Text";
		private TextAlignmentOptions _fc_alignment = TextAlignmentOptions.left;
		private bool _fc_underline = false;
		private int _fc_letterspacing = 0;
		private int _fc_indent = 0;
		
		/// <summary>
		/// An empty value omits fc_text from the flash variables. The detection script also shows
		/// this value, HTML-encoded, when the player check fails.
		/// </summary>
		[
		Category("SyneRex Properties"),
		Description("Allows the ability to set various properties for the rendered text"),
		Bindable(true),
		Browsable(true),
		DefaultValue("Enter Text")
		]
		public string TextString {
			get { return _fc_text; }
			set { _fc_text = value; }
		}
		
		/// <summary>
		/// Hex digits without "#". Render prepends "#" for CSS and URL-encodes the value for the
		/// fc_color variable, and "000000" adds no color rule to the style.
		/// </summary>
		[
		Category("SyneRex Properties"),
		Description("Sets the color for your text"),
		Bindable(true),
		Browsable(true),
		DefaultValue("000000")
		]
		public string TextColor {
			get { return _fc_color; }
			set { _fc_color = value; }
		}
		
		/// <summary>
		/// Interpreted as pixels in the style. The default 12 is left out of the style.
		/// </summary>
		[
		Category("SyneRex Properties"),
		Description("Enter your text size"),
		Bindable(true),
		Browsable(true),
		DefaultValue(12)
		]
		public int TextSize {
			get { return _fc_size; }
			set { _fc_size = value; }
		}
		
		[
		Category("SyneRex Properties"),
		Description("The alignment of your text"),
		Bindable(true),
		Browsable(true),
		DefaultValue(TextAlignmentOptions.left)
		]
		public TextAlignmentOptions TextAlignment {
			get { return _fc_alignment; }
			set { _fc_alignment = value; }
		}
		
		[
		Category("SyneRex Properties"),
		Description("Underline your text"),
		Bindable(true),
		Browsable(true),
		DefaultValue(false)
		]
		public bool IsUnderlined {
			get { return _fc_underline; }
			set { _fc_underline = value; }
		}
		
		/// <summary>
		/// Written as a pixel text-indent in the style only when non-zero.
		/// </summary>
		[
		Category("SyneRex Properties"),
		Description("Indent your text"),
		Bindable(true),
		Browsable(true),
		DefaultValue(false)
		]
		public int TextIndent {
			get { return _fc_indent; }
			set { _fc_indent = value; }
		}
		
		[
		Category("SyneRex Properties"),
		Description("Letter-spacing of your text"),
		Bindable(true),
		Browsable(true),
		DefaultValue(0)
		]
		public int LetterSpacing {
			get { return _fc_letterspacing; }
			set { _fc_letterspacing = value; }
		}
		#endregion
		
		
		#region RenderHTMLCode

		/// <summary>
		/// Registers the embedded script under the key "elsaVia" during PreRender, so the page can
		/// emit the include before this control's inline script calls AC_FL_RunContent.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			Page.ClientScript.RegisterClientScriptInclude("elsaVia", Page.ClientScript.GetWebResourceUrl(this.GetType(), "elsaVia.epic.js"));
			
			base.OnPreRender(e);
		}

		/// <summary>
		/// Writes, in order: the alternative-text div, a wrapper div holding the script call and
		/// the noscript object/embed fallback, the optional detection script, and the hidden Text
		/// div. Any exception in these steps surfaces as a single ApplicationException.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			try
			{
				output.Write("<!-- selteVan V1.0 -->" + System.Environment.NewLine);
				// ResolveUrl turns an app-relative "~/..." path into one the browser can use, and
				// the resolved value is used by every branch below.
				string src = ResolveUrl(this._srcloc + this._src);
				// Overwrites the field with its resolved form, so the later Length checks and
				// writes all see the resolved URL.
				_base = ResolveUrl(this._base);
				string version = "http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=" + _majorVersion.ToString() + ",0," + _minorVersion.ToString() + ",0";
				// The id ClientID + "_alt_text" is the target that the detection script fills with
				// the alternative text when the player check fails.
				output.Write("<div id=\"" + ClientID + "_alt_text\" style=\"");
	            // Only non-default settings add CSS rules. For example, an underline with letter
	            // spacing 2 gives "text-decoration: underline; letter-spacing: 2px; font-family:
	            // arial, verdana, helvetica;".
	            if (_fc_underline != false) {
	               output.Write("text-decoration: underline; ");
	            }
	            if (_fc_letterspacing != 0) {
	               output.Write("letter-spacing: " + _fc_letterspacing + "px; ");
	            }
	            if (_fc_alignment != TextAlignmentOptions.left) {
	               output.Write("text-align: " + _fc_alignment + "; ");
	            }
	            if (_fc_color != "000000") {
	               output.Write("color: #" + _fc_color + "; ");
	            }
	            if (_fc_indent != 0) {
	               output.Write("text-indent: " + _fc_indent + "px; ");
	            }
	            if (_fc_size != 12) {
	               output.Write("font-size: " + _fc_size + "px; ");
	            }
				output.Write("font-family: arial, verdana, helvetica;");
				
				// The detection script hides the ClientID + "_seltevan" wrapper. Both divs opened
				// here are closed together after the noscript block.
				output.Write("\"></div><div id=\"" + ClientID + "_seltevan\"><div style=\"margin-left:-2px;\">");
				string align, flashvar;
				if (_eolas)
				{
					output.Write("<script type=\"text/javascript\">");
					output.Write("AC_FL_RunContent(");
					output.Write("'codebase','" + version + "'");

					// The width and height unit rule used here is repeated for the object and
					// embed tags below, and all three must stay in agreement.
					if (_widthUnit == SizeUnit.Percent)
						output.Write(",'width','" + _width.ToString() + "%'");
					else
						output.Write(",'width','" + _width.ToString() + "'");

					if (_heightUnit == SizeUnit.Percent)
						output.Write(",'height','" + _height.ToString() + "%'");
					else
						output.Write(",'height','" + _height.ToString() + "'");

					// The path is lower-cased and every ".swf" is removed, for example
					// "/app/movies/Intro.SWF" becomes "/app/movies/intro". The same value is also
					// used as the name.
					output.Write(",'src','" + src.ToLower().Replace(".swf", "") + "'");
					output.Write(",'name','" + src.ToLower().Replace(".swf", "") + "'");

					if (_base.Length > 0)
						output.Write(",'base','" + _base + "'");
					output.Write(",'quality','" + _quality.ToString() + "'");

					// This mapping is repeated for the object/embed markup below, and both copies
					// must change together.
					align = "";
					switch (_align)
					{
						case AlignOptions.Absolute_Middle:
							align = "absmiddle";
							break;
						case AlignOptions.Absolute_Bottom:
							align = "absbottom";
							break;
						case AlignOptions.Text_Top:
							align = "texttop";
							break;
						case AlignOptions.Default:
							break;
						default:
							align = this._align.ToString().ToLower();
							break;
					}
					if (align.Length > 0) output.Write(",'align','" + align + "'");

					// Built as one single-quoted script literal, which is why the value opens with
					// a quote and the last entry closes it. With TextString "Hi there", URL
					// encoding and defaults, it reads
					// 'fc_text=Hi+there&fc_color=000000&fc_size=12&fc_alignment=left&fc_underline=False&fc_letterspacing=0&fc_indent=0'.
					flashvar = "'";
					if (_fc_text != "") {
					   if (this._urlEncode)
					      flashvar += System.Web.HttpUtility.UrlEncode("fc_text") + "=" + System.Web.HttpUtility.UrlEncode(_fc_text) + "&";
					   else
					      flashvar += "fc_text=" + JsStringEncode(_fc_text) + "&";
					}
					// Without URL encoding, the whole "key=value" pair is JS-escaped so that
					// quotes in it cannot end the surrounding literal.
					foreach (DictionaryEntry fv in _flashvars)
					   flashvar += (this._urlEncode ? System.Web.HttpUtility.UrlEncode(Convert.ToString(fv.Key)) + "=" + System.Web.HttpUtility.UrlEncode(Convert.ToString(fv.Value)) : JsStringEncode(fv.Key + "=" + fv.Value)) + "&";
					// These fc_ entries are added unconditionally. The bool formats as "True" or
					// "False" and the alignment as its enum name.
					flashvar += "fc_color=" + System.Web.HttpUtility.UrlEncode(_fc_color) + "&";
					flashvar += "fc_size=" + _fc_size + "&";
					flashvar += "fc_alignment=" + _fc_alignment + "&";
					flashvar += "fc_underline=" + _fc_underline + "&";
					flashvar += "fc_letterspacing=" + _fc_letterspacing + "&";
					flashvar += "fc_indent=" + _fc_indent + "'";
					
					output.Write(",'flashvars'," + flashvar);
					
					if (_bgcolor != "")
						output.Write(",'bgcolor','" + _bgcolor + "'");

					output.Write(",'wmode','" + this._wmode + "'");
					output.Write(",'menu','" + _menu + "'");
					output.Write(",'play','" + _play + "'");
					output.Write(",'loop','" + _loop + "'");
					output.Write(" );</script>");
				}

				// The scheme of the current request decides below whether the object's codebase
				// URL uses https.
				string protocol = System.Web.HttpContext.Current.Request.Url.Scheme;

				// object tag
				output.Write("<noscript>");

				// The fallback inside noscript is shown only when scripting is off. It repeats the
				// same settings as object params and as embed attributes.
				output.WriteBeginTag("object");
				output.WriteAttribute("classid", "clsid:D27CDB6E-AE6D-11cf-96B8-444553540000");

				// if secure, use HTTPS instead of HTTP for version check
				if (protocol == "https") version = version.Replace("http:", "https:");
				// The replace runs after the script call has already been written, so the https
				// scheme only reaches the object codebase.
				output.WriteAttribute("codebase", version);

				if (_widthUnit == SizeUnit.Percent)
					output.WriteAttribute("width", this._width.ToString() + "%");
				else
					output.WriteAttribute("width", this._width.ToString());

				if (_heightUnit == SizeUnit.Percent)
					output.WriteAttribute("height", this._height.ToString() + "%");
				else
					output.WriteAttribute("height", this._height.ToString());

				// The object takes the server ID, while the surrounding divs use ClientID.
				output.WriteAttribute("id", this.ID);
				output.Write('>');

				// Unlike the script call, the movie param keeps the full resolved path, including
				// its ".swf" extension.
				output.WriteBeginTag("param");
				output.WriteAttribute("name", "movie");
				output.WriteAttribute("value", src);
				output.Write('>');

				if (_base.Length > 0)
				{
					output.WriteBeginTag("param");
					output.WriteAttribute("name", "base");
					output.WriteAttribute("value", this._base);
					output.WriteLine('>');
				}

				output.WriteBeginTag("param");
				output.WriteAttribute("name", "quality");
				output.WriteAttribute("value", this._quality.ToString().ToLower());
				output.Write('>');

				output.WriteBeginTag("param");
				output.WriteAttribute("name", "wmode");
				output.WriteAttribute("value", this._wmode.ToString().ToLower());
				output.Write('>');

				output.WriteBeginTag("param");
				output.WriteAttribute("name", "menu");
				output.WriteAttribute("value", this._menu.ToString().ToLower());
				output.Write('>');

				output.WriteBeginTag("param");
				output.WriteAttribute("name", "play");
				output.WriteAttribute("value", this._play.ToString());
				output.Write('>');

				output.WriteBeginTag("param");
				output.WriteAttribute("name", "loop");
				output.WriteAttribute("value", this._loop.ToString().ToLower());
				output.Write('>');

				output.WriteBeginTag("param");
				output.WriteAttribute("name", "scale");
				output.WriteAttribute("value", this._scale.ToString().ToLower());
				output.Write('>');

				// Recomputed with the same mapping as the script branch, because that branch is
				// skipped when _eolas is false.
				align = "";
				switch (_align)
				{
					case AlignOptions.Absolute_Middle:
						align = "absmiddle";
						break;
					case AlignOptions.Absolute_Bottom:
						align = "absbottom";
						break;
					case AlignOptions.Text_Top:
						align = "texttop";
						break;
					case AlignOptions.Default:
						break;
					default:
						align = this._align.ToString().ToLower();
						break;
				}
				if (align.Length > 0)
				{
					output.WriteBeginTag("param");
					output.WriteAttribute("name", "align");
					output.WriteAttribute("value", align);
					output.Write('>');
				}

				// This is a plain string with no surrounding quotes, because it goes into an HTML
				// attribute and not a script literal.
				flashvar="";
				if (_fc_text != "") {
					if (this._urlEncode)
					   flashvar += System.Web.HttpUtility.UrlEncode("fc_text") + "=" + System.Web.HttpUtility.UrlEncode(_fc_text) + "&";
					else
					   flashvar += "fc_text=" + _fc_text + "&";
					
				}
				foreach (DictionaryEntry fv in _flashvars)
					flashvar += (this._urlEncode ? System.Web.HttpUtility.UrlEncode(Convert.ToString(fv.Key)) + "=" + System.Web.HttpUtility.UrlEncode(Convert.ToString(fv.Value)) : fv.Key + "=" + fv.Value) + "&";
				flashvar += "fc_color=" + System.Web.HttpUtility.UrlEncode(_fc_color) + "&";
				flashvar += "fc_color=" + System.Web.HttpUtility.UrlEncode(_fc_color) + "&";
				flashvar += "fc_size=" + _fc_size + "&";
				flashvar += "fc_alignment=" + _fc_alignment + "&";
				flashvar += "fc_underline=" + _fc_underline + "&";
				flashvar += "fc_letterspacing=" + _fc_letterspacing + "&";
				flashvar += "fc_indent=" + _fc_indent;
				output.WriteBeginTag("param");
				output.WriteAttribute("name", "flashvars");
				// The third argument asks HtmlTextWriter to HTML-encode the value, so "&"
				// separators become "&amp;" in the markup.
				output.WriteAttribute("value", flashvar, true);
				output.Write('>');

				if (_bgcolor != "")
				{
					output.WriteBeginTag("param");
					output.WriteAttribute("name", "bgcolor");
					output.WriteAttribute("value", this._bgcolor);
					output.Write('>');
				}
				output.WriteBeginTag("param");
				output.WriteAttribute("name", "AllowScriptAccess");
				output.WriteAttribute("value", this._allowscriptaccess.ToString().ToLower());
				output.Write('>');
				

				// embed tag
				output.WriteBeginTag("embed");
				// The embed carries the same source, quality, mode, size, align, base and flash
				// variables as the object params.
				output.WriteAttribute("src", src);
				output.WriteAttribute("quality", this._quality.ToString().ToLower());
				output.WriteAttribute("wmode", this._wmode.ToString().ToLower());
				output.WriteAttribute("AllowScriptAccess", this._allowscriptaccess.ToString().ToLower());
				if (_bgcolor != "")
					output.WriteAttribute("bgcolor", this._bgcolor);
				output.WriteAttribute("play", this._play.ToString().ToLower());
				output.WriteAttribute("loop", this._loop.ToString().ToLower());
				if (_widthUnit == SizeUnit.Percent)
					output.WriteAttribute("width", this._width.ToString() + "%");
				else
					output.WriteAttribute("width", this._width.ToString());
				if (_heightUnit == SizeUnit.Percent)
					output.WriteAttribute("height", this._height.ToString() + "%");
				else
					output.WriteAttribute("height", this._height.ToString());
				output.WriteAttribute("name", this.ID);
				if (align.Length > 0)
					output.WriteAttribute("align", align);
				if (_base.Length > 0)
					output.WriteAttribute("base", this._base);
				if (flashvar.Length > 0)
					output.WriteAttribute("flashvars",flashvar, true);
				output.WriteAttribute("menu", this._menu.ToString());
				output.WriteAttribute("type", "application/x-shockwave-flash");
				output.WriteAttribute("pluginspage", "http://www.macromedia.com/go/getflashplayer");
				output.Write('>');
				// The embed tag is closed before the object, which keeps it nested inside the
				// object element.
				output.WriteEndTag("embed");

				output.WriteEndTag("object");
				output.Write("</noscript>");
				
				// Closes the inner margin div and the ClientID + "_seltevan" wrapper opened before
				// the script call.
				output.Write("</div></div>");

				// Passes 0 as the minor version and _minorVersion as the revision, so the defaults
				// require major 7, minor 0, revision 19.
				if (_detect) {
		            output.Write(DetectString(_majorVersion, 0, _minorVersion, _fc_text));
				}
				// Written whether or not detection runs. The div stays hidden through its inline
				// style.
				output.Write(WriteText(this._Text));
			}
			catch (Exception ex)
			{
				// The original exception is kept only as text inside the message, not as an inner
				// exception.
				throw new ApplicationException("selteVan Error: " + ex.ToString());
			}
		}
		/// <summary>
		/// Returns three script blocks as one string. The first sets the required-version globals.
		/// The second defines a VBScript probe of the ActiveX control, and the third defines the
		/// JavaScript plugin probe, the comparison, and the hide-and-show step that uses the ids
		/// written by Render.
		/// </summary>
		private string DetectString(int major, int minor, int revision, string AltText) {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("<script type=\"text/javascript\">");
            builder.Append("var requiredMajorVersion = " + major.ToString() + ";");
            builder.Append("var requiredMinorVersion = " + minor.ToString() + ";");
            builder.Append("var requiredRevision = " + revision.ToString() + ";");
            builder.Append("var jsVersion = 1.0;");
            builder.Append("</script>");
            
            // Ensure that all strings are on one line
            builder.Append("<script type=\"text/vbscript\">");
            builder.Append("Function VBGetSwfVer(i) : ");
            builder.Append("  on error resume next : ");
            builder.Append("  Dim swControl, swVersion : ");
            builder.Append("  swVersion = 0 : ");
            builder.Append("  set swControl = CreateObject(\"ShockwaveFlash.ShockwaveFlash.\" + CStr(i)) : ");
            builder.Append("  if (IsObject(swControl)) then : ");
            builder.Append("    swVersion = swControl.GetVariable(\"$version\") : ");
            builder.Append("  end if : ");
            builder.Append("  VBGetSwfVer = swVersion : ");
            builder.Append("End Function : ");
            builder.Append("</script>");

            // Ensure that all strings are on one line
            builder.Append("<script type=\"text/javascript\">");
            builder.Append("var isIE  = (navigator.appVersion.indexOf(\"MSIE\") != -1) ? true : false;");
            builder.Append("var isWin = (navigator.appVersion.toLowerCase().indexOf(\"win\") != -1) ? true : false;");
            builder.Append("var isOpera = (navigator.userAgent.indexOf(\"Opera\") != -1) ? true : false;");
            builder.Append("jsVersion = 1.1;");
            
            // Parses the plugin description by splitting on spaces, then splits the version part
            // on "." and the revision part on "r". It returns "major.minor.revision", or -1 when
            // no plugin or known browser string is found.
            builder.Append("function JSGetSwfVer(i){");
            builder.Append("if (navigator.plugins != null && navigator.plugins.length > 0) {");
            builder.Append("if (navigator.plugins[\"Shockwave Flash 2.0\"] || navigator.plugins[\"Shockwave Flash\"]) {");
            builder.Append("var swVer2 = navigator.plugins[\"Shockwave Flash 2.0\"] ? \" 2.0\" : \"\";");
            builder.Append("var flashDescription = navigator.plugins[\"Shockwave Flash\" + swVer2].description;");
            builder.Append("descArray = flashDescription.split(\" \");");
            builder.Append("tempArrayMajor = descArray[2].split(\".\");");
            builder.Append("versionMajor = tempArrayMajor[0];");
            builder.Append("versionMinor = tempArrayMajor[1];");
            builder.Append("if ( descArray[3] != \"\" ) {");
            builder.Append("tempArrayMinor = descArray[3].split(\"r\");");
            builder.Append("} else {");
            builder.Append("tempArrayMinor = descArray[4].split(\"r\");");
            builder.Append("}");
            builder.Append("versionRevision = tempArrayMinor[1] > 0 ? tempArrayMinor[1] : 0;");
            builder.Append("flashVer = versionMajor + \".\" + versionMinor + \".\" + versionRevision;");
            builder.Append("} else {");
            builder.Append("flashVer = -1;");
            builder.Append("}");
            builder.Append("}");
            // These branches return fixed versions for browsers whose user agent matches the
            // listed strings and that expose no plugin list.
            builder.Append("else if (navigator.userAgent.toLowerCase().indexOf(\"webtv/2.6\") != -1) flashVer = 4;");
            builder.Append("else if (navigator.userAgent.toLowerCase().indexOf(\"webtv/2.5\") != -1) flashVer = 3;");
            builder.Append("else if (navigator.userAgent.toLowerCase().indexOf(\"webtv\") != -1) flashVer = 2;");
            builder.Append("	else {");
            builder.Append("	flashVer = -1;");
            builder.Append("}");
            builder.Append("return flashVer;");
            builder.Append("}");
            
            // Counts i down from 25 and returns on the first probe that answers. JSGetSwfVer
            // ignores i, so outside IE on Windows the first call decides. If every probe returns
            // 0, the function ends with no return value, which the caller's negation treats as
            // failure.
            builder.Append("function DetectFlashVer(reqMajorVer, reqMinorVer, reqRevision) ");
            builder.Append("{");
            // Major and revision are joined as a decimal. With 7 and 19, reqVer is
            // parseFloat("7.19") = 7.19.
            builder.Append("  reqVer = parseFloat(reqMajorVer + \".\" + reqRevision);");
            builder.Append("  for (i=25;i>0;i--) {	");
            builder.Append("  if (isIE && isWin && !isOpera) {");
            builder.Append("    versionStr = VBGetSwfVer(i);");
            builder.Append("  } else {");
            builder.Append("    versionStr = JSGetSwfVer(i);");
            builder.Append("  }");
            builder.Append("  if (versionStr == -1 ) {");
            builder.Append("    return false;");
            builder.Append("  } else if (versionStr != 0) {");
            builder.Append("      if(isIE && isWin && !isOpera) {");
            // An ActiveX version such as "WIN 9,0,45,0" is split on the space and then on commas,
            // giving major 9, minor 0 and revision 45. That makes versionNum 9.45, and since 9 > 7
            // and 9.45 >= 7.19 the check returns true.
            builder.Append("        tempArray         = versionStr.split(\" \");");
            builder.Append("        tempString        = tempArray[1];");
            builder.Append("        versionArray      = tempString .split(\",\");");
            builder.Append("      } else {");
            builder.Append("        versionArray      = versionStr.split(\".\");");
            builder.Append("      }");
            builder.Append("      versionMajor      = versionArray[0];");
            builder.Append("      versionMinor      = versionArray[1];");
            builder.Append("      versionRevision   = versionArray[2];");
            builder.Append("      versionString     = versionMajor + \".\" + versionRevision;");
            builder.Append("      versionNum        = parseFloat(versionString);");
            builder.Append("      if ( (versionMajor > reqMajorVer) && (versionNum >= reqVer) ) {");
            builder.Append("        return true;");
            builder.Append("      } else {");
            builder.Append("        return ((versionNum >= reqVer && versionMinor >= reqMinorVer) ? true : false );");
            builder.Append("      }");
            builder.Append("  }");
            builder.Append(" }");
            builder.Append("}");
            builder.Append("var hasReqestedVersion = DetectFlashVer(requiredMajorVersion, requiredMinorVersion, requiredRevision);");
            builder.Append("if (!hasReqestedVersion) {");
            // AltText is HTML-encoded first and then JS-escaped, so it sits safely inside the
            // double-quoted script string and is shown as text through innerHTML.
            builder.Append(" document.getElementById('" + ClientID + "_alt_text').innerHTML = \"" + JsStringEncode(System.Web.HttpUtility.HtmlEncode(AltText)) + "\";");
            builder.Append(" document.getElementById('" + ClientID + "_seltevan').style.display = \"none\";");
            builder.Append("}");
            builder.Append("</script>");
            
            return builder.ToString();
        }		

		/// <summary>
		/// Wraps the text in a hidden div with id ClientID + "_text", without any encoding.
		/// </summary>
		private string WriteText(string text) {
			StringBuilder builder = new StringBuilder();
			builder.Append("<div id=\"" + ClientID + "_text\" style=\"display:none;\">");
			builder.Append(text);
			builder.Append("</div>");
			return builder.ToString();
		}

		/// <summary>
		/// Escapes a value for use inside a quoted script string. Quotes, backslashes and line
		/// breaks get backslash escapes, and "&lt;", "&gt;" and "&amp;" become hex escapes, so a
		/// "&lt;/script&gt;" inside the value cannot close the enclosing script element. For
		/// example, a'b becomes a\'b, and null returns an empty string.
		/// </summary>
		private static string JsStringEncode(string s) {
			if (s == null) return "";
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s) {
				switch (c) {
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '<': sb.Append("\\x3c"); break;
					case '>': sb.Append("\\x3e"); break;
					case '&': sb.Append("\\x26"); break;
					// U+2028 and U+2029 count as line terminators in older JavaScript and would
					// break a string literal if left unescaped.
					case '\u2028': sb.Append("\\u2028"); break;
					case '\u2029': sb.Append("\\u2029"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
		#endregion
	}
}
