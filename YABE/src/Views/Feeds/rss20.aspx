<%@ Page Language="C#" AutoEventWireup="true" Inherits="YABE.Views.Feeds.rss20" %>
