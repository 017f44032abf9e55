<%@ Control Language="C#" AutoEventWireup="true" Inherits="YABE.UserControls.Themes.Django.Posts.Single" %>
<div class="post">
    <h2><%= Html.Encode(Model.Title) %></h2>
    <p class="date"><%= Model.Created.ToString("d MMMM yyyy") %>, <%= Html.Encode(Model.Author) %></p>
    <div class="body"><%= Model.Body %></div>
    <p class="tags">
    <% foreach (PostTag postTag in Model.PostTags) { %>
        <a href="<%= Url.Content("~/tag/" + Uri.EscapeDataString(postTag.Tag.TagName)) %>"><%= Html.Encode(postTag.Tag.TagName) %></a>
    <% } %>
    </p>
</div>
<h3>Comments</h3>
<asp:ListView ID="commentsList" runat="server">
    <LayoutTemplate><ol><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ol></LayoutTemplate>
    <ItemTemplate><li><a href="<%# Html.Encode(Eval("Url")) %>"><%# Html.Encode(Eval("Author")) %></a>: <%# Html.Encode(Eval("Comments")) %></li></ItemTemplate>
    <EmptyDataTemplate><p>No comments yet.</p></EmptyDataTemplate>
</asp:ListView>
