<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<YABE.Models.Post>" %>
<h2><%= Html.Encode(Model.Title) %></h2>
<p><em><%= Model.Created.ToString("yyyy-MM-dd") %></em> <%= Html.Encode(Model.Author) %></p>
<%= Model.Body %>
<ul class="tags">
<% foreach (PostTag postTag in Model.PostTags) { %>
    <li><a href="<%= Url.Content("~/tag/" + Uri.EscapeDataString(postTag.Tag.TagName)) %>"><%= Html.Encode(postTag.Tag.TagName) %></a></li>
<% } %>
</ul>
<h3>Comments</h3>
<ul class="comments">
<% foreach (Comment comment in Model.Comments) { %>
    <li><a href="<%= Html.Encode(comment.Url) %>"><%= Html.Encode(comment.Author) %></a>: <%= Html.Encode(comment.Comments) %></li>
<% } %>
</ul>
