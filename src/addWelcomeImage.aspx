<%@ Page Language="C#" Inherits="WelcomeImage_addWelcomeImage" %>
<!DOCTYPE html>
<html>
<head><title>Welcome Image</title></head>
<body>
<form id="frmAddWelcomeImage" runat="server" enctype="multipart/form-data">
<div id="previousPage" runat="server"></div>
<table>
<tr><td><asp:Label ID="Label1" runat="server" /></td><td><asp:TextBox ID="txtWelcomeImageID" runat="server" ReadOnly="true" /></td></tr>
<tr id="trShowPic" runat="server"><td runat="server"><asp:Label ID="Label2" runat="server" /></td><td runat="server"><div id="picture1" runat="server"></div></td></tr>
<tr id="trShowPicName" runat="server"><td runat="server"></td><td runat="server"><span id="showImageName" runat="server"></span></td></tr>
<tr><td><asp:Label ID="Label3" runat="server" /></td><td><asp:FileUpload ID="txtImageLink1" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label5" runat="server" /></td><td><asp:Panel ID="panel1" runat="server"><asp:CheckBoxList ID="chkListMenu" runat="server" /></asp:Panel></td></tr>
<tr><td><asp:Label ID="Label4" runat="server" /></td><td><asp:TextBox ID="txtItemOrder" runat="server" /></td></tr>
</table>
<asp:Button ID="btnSubmit" runat="server" OnClick="btnSubmit_Click" />
<input id="btnCancel" type="button" runat="server" onclick="history.back()" />
</form>
</body>
</html>
