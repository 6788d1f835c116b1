// Runs src/epic.js as a page would, with a stand-in document that collects what document.write gets.
const test = require("node:test");
const assert = require("node:assert");
const fs = require("node:fs");
const path = require("node:path");
const vm = require("node:vm");

test("AC_FL_RunContent writes the object and embed that Render's call asks for", () => {
	const written = [];
	const page = { document: { write: (html) => written.push(html) } };
	vm.runInNewContext(fs.readFileSync(path.join(__dirname, "..", "src", "epic.js"), "utf8"), page);
	page.AC_FL_RunContent("codebase", "http://example.test/swflash.cab#version=7,0,19,0", "width", "350", "height", "250",
		"src", "/movies/intro", "name", "/movies/intro", "quality", "High",
		"flashvars", "fc_text=Enter+Text&fc_indent=0", "wmode", "Window", "menu", "False");
	assert.strictEqual(written.length, 1);
	const html = written[0];
	assert.match(html, /^<object classid="clsid:D27CDB6E-AE6D-11cf-96B8-444553540000" codebase="http:\/\/example.test\/swflash.cab#version=7,0,19,0" width="350" height="250" id="\/movies\/intro">/);
	assert.match(html, /<param name="movie" value="\/movies\/intro.swf">/);
	assert.match(html, /<param name="flashvars" value="fc_text=Enter\+Text&amp;fc_indent=0">/);
	assert.match(html, /<embed src="\/movies\/intro.swf" width="350" height="250" name="\/movies\/intro" quality="High" flashvars="fc_text=Enter\+Text&amp;fc_indent=0" wmode="Window" menu="False" type="application\/x-shockwave-flash"><\/embed><\/object>$/);
});
