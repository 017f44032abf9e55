/*
 * Sends every request for the default page to the posts listing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using YABE.Models;

namespace YABE
{
    public partial class _Default : System.Web.UI.Page
    {
        public void Page_Load(object sender, EventArgs e)
        {
            // The ~ resolves against the application root.
            Response.Redirect("~/Posts");
        }
    }
}
