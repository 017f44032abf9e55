<%@ Page Language="C#" AutoEventWireup="true" Inherits="YABE.Views.Posts.List" %>
<asp:Content ContentPlaceHolderID="MainContentPlaceHolder" runat="server">
    <% Html.RenderPartial(ThemeEngine.UserControlPath + "Posts/List.ascx", Model); %>
</asp:Content>
