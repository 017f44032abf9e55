<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<System.ServiceModel.Syndication.Atom10FeedFormatter>" %>
<%
    // Written as rss20.aspx.cs writes its formatter: straight into the response.
    Response.ContentType = "text/xml";
    Model.WriteTo(new System.Xml.XmlTextWriter(Response.Output));
%>
