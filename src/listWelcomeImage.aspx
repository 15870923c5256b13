<%@ Page Language="C#" Inherits="WelcomeImage_listWelcomeImage" %>
<!DOCTYPE html>
<html>
<head><title>Welcome Images</title></head>
<body>
<a id="addLink" runat="server">Add a welcome image</a>
<asp:Repeater ID="rptWelcomeImage" runat="server">
<HeaderTemplate><table><tr><th>ID</th><th>Picture</th><th>Products</th><th>Order</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><a href='addWelcomeImage.aspx?page=edit&amp;productLevelId=<%# Eval("ProductLevelID") %>&amp;id=<%# Eval("WelcomeImageID") %>'><%# Eval("WelcomeImageID") %></a></td><td><%# HttpUtility.HtmlEncode(Eval("ImageFileName")) %></td><td><%# Eval("ProductIDList") %></td><td><%# Eval("Ordering") %></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</body>
</html>
