<%@ Control Language="C#" AutoEventWireup="true" Inherits="YABE.UserControls.Themes.Django.Footer" %>
<div id="footer">
    <a href="<%= Url.Content("~/Posts/About") %>">About</a> | <a href="<%= Url.Content("~/Feeds") %>">RSS</a> | <a href="<%= Url.Content("~/Feeds/atom") %>">Atom</a>
</div>
