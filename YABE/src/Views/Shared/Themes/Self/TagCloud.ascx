<%@ Control Language="C#" AutoEventWireup="true" Inherits="YABE.Views.Shared.Themes.Self.TagCloud" %>
<p class="tagcloud">
<asp:Repeater ID="rptTagCloud" runat="server">
    <ItemTemplate><a href="<%# Eval("Url") %>" style="font-size: <%# Eval("TagSize") %>%"><%# Server.HtmlEncode((string)Eval("Tag")) %></a> </ItemTemplate>
</asp:Repeater>
</p>
