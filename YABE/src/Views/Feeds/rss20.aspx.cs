/*
 * Writes the RSS 2.0 formatter passed in as the model straight to the response when the page
 * loads.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ServiceModel.Syndication;
using System.Xml;

namespace YABE.Views.Feeds
{
    public partial class rss20 : System.Web.Mvc.ViewPage<Rss20FeedFormatter>
    {
        public void Page_Load()
        {
            // Set before anything is written so the client reads the body as XML.
            Response.ContentType = "text/xml";

            XmlTextWriter writer = new XmlTextWriter(Response.Output);
            // The formatter writes its feed through the XML writer onto Response.Output.
            ViewData.Model.WriteTo(writer);
        }
    }
}
