<%@ Control Language="C#" AutoEventWireup="true" Inherits="YABE.UserControls.Themes.Django.Header" %>
<div id="header">
    <h1><a href="<%= Url.Content("~/") %>"><%= Html.Encode(System.Configuration.ConfigurationManager.AppSettings["BlogTitle"]) %></a></h1>
    <p><%= Html.Encode(System.Configuration.ConfigurationManager.AppSettings["BlogDescription"]) %></p>
</div>
