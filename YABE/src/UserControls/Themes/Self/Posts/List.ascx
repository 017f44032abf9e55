<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<List<YABE.Models.Post>>" %>
<% foreach (Post post in Model) { %>
<h2><a href="<%= Html.Encode(post.Url) %>"><%= Html.Encode(post.Title) %></a></h2>
<p><em><%= post.Created.ToString("yyyy-MM-dd") %></em> <%= Html.Encode(post.Author) %></p>
<%= post.Body %>
<ul class="tags">
<% foreach (PostTag postTag in post.PostTags) { %>
    <li><a href="<%= Url.Content("~/tag/" + Uri.EscapeDataString(postTag.Tag.TagName)) %>"><%= Html.Encode(postTag.Tag.TagName) %></a></li>
<% } %>
</ul>
<ul class="comments">
<% foreach (Comment comment in post.Comments) { %>
    <li><%= Html.Encode(comment.Author) %>: <%= Html.Encode(comment.Comments) %></li>
<% } %>
</ul>
<% } %>
