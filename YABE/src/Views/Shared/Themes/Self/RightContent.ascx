<%@ Control Language="C#" AutoEventWireup="true" Inherits="YABE.Views.Shared.Themes.Self.RightContent" %>
<dl>
    <dt>Links</dt>
    <asp:Repeater ID="rptRecentLinks" runat="server">
        <ItemTemplate><dd><a href="<%# Html.Encode(Eval("Url")) %>"><%# Html.Encode(Eval("Title")) %></a></dd></ItemTemplate>
    </asp:Repeater>
    <dt>Recent posts</dt>
    <asp:Repeater ID="rptRecentPosts" runat="server">
        <ItemTemplate><dd><a href="<%# Html.Encode(Eval("Url")) %>"><%# Html.Encode(Eval("Title")) %></a></dd></ItemTemplate>
    </asp:Repeater>
    <dt>Blogroll</dt>
    <asp:Repeater ID="rptBlogRoll" runat="server">
        <ItemTemplate><dd><a href="<%# Html.Encode(Eval("Url")) %>"><%# Html.Encode(Eval("Title")) %></a></dd></ItemTemplate>
    </asp:Repeater>
    <dt>Archives</dt>
    <asp:Repeater ID="rptArchives" runat="server">
        <ItemTemplate><dd><a href="<%# Url.Content("~/" + ((DateTime)Container.DataItem).ToString("yyyy/MM")) %>"><%# ((DateTime)Container.DataItem).ToString("MMMM yyyy") %></a></dd></ItemTemplate>
    </asp:Repeater>
</dl>
