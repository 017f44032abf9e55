<%@ Control Language="C#" Inherits="YABE.UserControls.Themes.Wordpress.Posts.List" %>
<% foreach (Post post in Model) { %>
<div class="entry">
    <h2><a href="<%= Html.Encode(post.Url) %>" rel="bookmark"><%= Html.Encode(post.Title) %></a></h2>
    <small><%= post.Created.ToString("MMMM d, yyyy") %> by <%= Html.Encode(post.Author) %></small>
    <%= post.Body %>
    <p class="postmetadata">Tags:
    <% foreach (PostTag postTag in post.PostTags) { %>
        <a href="<%= Url.Content("~/tag/" + Uri.EscapeDataString(postTag.Tag.TagName)) %>" rel="tag"><%= Html.Encode(postTag.Tag.TagName) %></a>
    <% } %>
    | <%= post.Comments.Count %> comments</p>
    <% foreach (Comment comment in post.Comments) { %>
    <blockquote><cite><%= Html.Encode(comment.Author) %></cite> <%= Html.Encode(comment.Comments) %></blockquote>
    <% } %>
</div>
<% } %>
