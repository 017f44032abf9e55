<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<YABE.Models.Post>" %>
<div class="entry">
    <h2><%= Html.Encode(Model.Title) %></h2>
    <small><%= Model.Created.ToString("MMMM d, yyyy") %> by <%= Html.Encode(Model.Author) %></small>
    <%= Model.Body %>
    <p class="postmetadata">Tags:
    <% foreach (PostTag postTag in Model.PostTags) { %>
        <a href="<%= Url.Content("~/tag/" + Uri.EscapeDataString(postTag.Tag.TagName)) %>" rel="tag"><%= Html.Encode(postTag.Tag.TagName) %></a>
    <% } %>
    </p>
</div>
<h3 id="comments"><%= Model.Comments.Count %> Responses</h3>
<ol class="commentlist">
<% foreach (Comment comment in Model.Comments) { %>
    <li><cite><a href="<%= Html.Encode(comment.Url) %>"><%= Html.Encode(comment.Author) %></a></cite> says: <%= Html.Encode(comment.Comments) %></li>
<% } %>
</ol>
