/*
 * Fills the sidebar's four repeaters on load: ten links, five recent posts, the blog roll and the
 * archive months. Links and blog roll come from static SiteDL calls, posts and months from a
 * PostDL created for this request, and each repeater binds right after its source is set.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using YABE.Models;

namespace YABE.UserControls.Themes.Django
{
    public partial class RightContent : System.Web.Mvc.ViewUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            PostDL pd = new PostDL();
            
            rptRecentLinks.DataSource = SiteDL.GetLinks(10);
            rptRecentLinks.DataBind();
            
            rptRecentPosts.DataSource = pd.GetRecentPosts(5);
            rptRecentPosts.DataBind();
            
            rptBlogRoll.DataSource = SiteDL.GetBlogRoll();
            rptBlogRoll.DataBind();

            rptArchives.DataSource = pd.GetPostMonths();
            rptArchives.DataBind();

        }
    }
}
