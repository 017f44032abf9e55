<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<YABE.Models.Post>" %>
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <% Html.RenderPartial(ThemeEngine.UserControlPath + "Posts/Single.ascx", Model); %>
    <h3>Leave a comment</h3>
    <%= Html.ValidationSummary() %>
    <% using (Html.BeginForm("AddComment", "Posts", new { id = Model.PostID })) { %>
        <p><label for="author">Name</label> <%= Html.TextBox("author", "") %></p>
        <p><label for="email">E-mail</label> <%= Html.TextBox("email", "") %></p>
        <p><label for="url">Web site</label> <%= Html.TextBox("url", "") %></p>
        <p><%= Html.TextArea("comments", "") %></p>
        <p><input type="submit" value="Post comment" /></p>
    <% } %>
</asp:Content>
