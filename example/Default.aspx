<%@ Page Language="C#" %>
<%@ Register Assembly="elsaVia" Namespace="elsaVia" TagPrefix="ev" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>elsaVia example</title>
</head>
<body>
	<form id="page" runat="server">
		<ev:selteVan ID="intro" runat="server" SWFName="intro.swf" Width="400" Height="300" TextString="Welcome to elsaVia" TextColor="336699" />
	</form>
</body>
</html>
