<%@ Page Language="C#" AutoEventWireup="true" Inherits="YABE.Views.Home.About" %>
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <h2>About</h2>
    <p><%= Html.Encode(System.Configuration.ConfigurationManager.AppSettings["BlogDescription"]) %></p>
</asp:Content>
