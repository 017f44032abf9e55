<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<List<YABE.Models.Post>>" %>
<% foreach (Post post in Model) { %>
<div class="post">
    <h2><a href="<%= Html.Encode(post.Url) %>"><%= Html.Encode(post.Title) %></a></h2>
    <p class="date"><%= post.Created.ToString("d MMMM yyyy") %>, <%= Html.Encode(post.Author) %></p>
    <div class="body"><%= post.Body %></div>
    <p class="tags">
    <% foreach (PostTag postTag in post.PostTags) { %>
        <a href="<%= Url.Content("~/tag/" + Uri.EscapeDataString(postTag.Tag.TagName)) %>"><%= Html.Encode(postTag.Tag.TagName) %></a>
    <% } %>
    </p>
    <% foreach (Comment comment in post.Comments) { %>
    <p class="comment"><%= Html.Encode(comment.Author) %>: <%= Html.Encode(comment.Comments) %></p>
    <% } %>
</div>
<% } %>
