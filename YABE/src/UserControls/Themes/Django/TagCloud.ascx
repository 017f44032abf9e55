<%@ Control Language="C#" AutoEventWireup="true" Inherits="YABE.UserControls.Themes.Django.TagCloud" %>
<h3>Tags</h3>
<div id="tagcloud">
<asp:Repeater ID="rptTagCloud" runat="server">
    <ItemTemplate><a href="<%# Eval("Url") %>" style="font-size: <%# Eval("TagSize") %>%"><%# Server.HtmlEncode((string)Eval("Tag")) %></a> </ItemTemplate>
</asp:Repeater>
</div>
