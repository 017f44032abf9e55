<%@ Control Language="C#" AutoEventWireup="true" Inherits="YABE.UserControls.Themes.Django.RightContent" %>
<h3>Links</h3>
<asp:Repeater ID="rptRecentLinks" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate><li><a href="<%# Html.Encode(Eval("Url")) %>"><%# Html.Encode(Eval("Title")) %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<h3>Recent posts</h3>
<asp:Repeater ID="rptRecentPosts" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate><li><a href="<%# Html.Encode(Eval("Url")) %>"><%# Html.Encode(Eval("Title")) %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<h3>Blogroll</h3>
<asp:Repeater ID="rptBlogRoll" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate><li><a href="<%# Html.Encode(Eval("Url")) %>"><%# Html.Encode(Eval("Title")) %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<h3>Archives</h3>
<asp:Repeater ID="rptArchives" runat="server">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate><li><a href="<%# Url.Content("~/" + ((DateTime)Container.DataItem).ToString("yyyy/MM")) %>"><%# ((DateTime)Container.DataItem).ToString("MMMM yyyy") %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
