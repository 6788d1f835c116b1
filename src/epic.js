// elsaVia client script, served as the web resource elsaVia.epic.js: selteVan's Render calls
// AC_FL_RunContent('name', 'value', ...) and this writes the same object/embed markup as its <noscript> branch.
function AC_FL_RunContent()
{
	var obj = "", params = "", embed = "", src = "";
	for (var i = 0; i + 1 < arguments.length; i += 2)
	{
		var name = arguments[i];
		var value = String(arguments[i + 1]).replace(/&/g, "&amp;").replace(/"/g, "&quot;");
		var pair = " " + name + "=\"" + value + "\"";
		switch (name)
		{
			case "src": src = value + ".swf"; break;
			case "codebase": obj += pair; break;
			case "width": case "height": obj += pair; embed += pair; break;
			case "name": obj += " id=\"" + value + "\""; embed += pair; break;
			default: params += "<param name=\"" + name + "\" value=\"" + value + "\">"; embed += pair; break;
		}
	}
	document.write("<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\"" + obj + "><param name=\"movie\" value=\"" + src + "\">"
		+ params + "<embed src=\"" + src + "\"" + embed + " type=\"application/x-shockwave-flash\"></embed></object>");
}
