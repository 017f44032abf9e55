<%@ Page Language="C#" AutoEventWireup="true" Inherits="YABE.Views.Shared.Error" %>
<!DOCTYPE html>
<html>
<head>
    <title>Error</title>
</head>
<body>
    <h2>Sorry, an error occurred while processing your request.</h2>
    <p><a href="<%= Url.Content("~/") %>">Back to the posts</a></p>
</body>
</html>
