<%@ Application Codebehind="Global.asax.cs" Inherits="YABE.GlobalApplication" Language="C#" %>
