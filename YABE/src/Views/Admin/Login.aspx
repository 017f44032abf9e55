<%@ Page Language="C#" AutoEventWireup="true" Inherits="YABE.Views.Admin.Login" %>
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <h2>Log in</h2>
    <p class="error"><%= Html.Encode(ViewData["message"]) %></p>
    <% using (Html.BeginForm("ValidateLogin", "Admin")) { %>
        <%= Html.Hidden("returnUrl") %>
        <p><label for="userName">User name</label> <%= Html.TextBox("userName") %></p>
        <p><label for="password">Password</label> <%= Html.Password("password") %></p>
        <p><input type="submit" value="Log in" /></p>
    <% } %>
</asp:Content>
