<%@ Page Language="C#" AutoEventWireup="true" Inherits="YABE.Views.Posts.Add" %>
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <h2>Post</h2>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm()) { %>
        <p><label for="title">Title</label> <%= Html.TextBox("title") %></p>
        <p><label for="description">Description</label> <%= Html.TextBox("description") %></p>
        <p><label for="body">Body</label> <%= Html.TextArea("body", new { rows = 15, cols = 80 }) %></p>
        <p><label for="author">Author</label> <%= Html.TextBox("author") %></p>
        <p><label for="tags">Tags (comma-separated)</label> <%= Html.TextBox("tags") %></p>
        <p><input type="submit" value="Save" /></p>
    <% } %>
</asp:Content>
