/*
 * Sidebar view control that fills four repeaters on load: recent links and the blog roll from
 * SiteDL, and recent posts and archive months from a single PostDL instance.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Mvc;
using YABE.Models;

namespace YABE.Views.Shared.Themes.Self
{
    public class RightContent : System.Web.Mvc.ViewUserControl
    {
        protected Repeater rptRecentLinks;
        protected Repeater rptRecentPosts;
        protected Repeater rptArchives;
        protected Repeater rptBlogRoll;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Grab 10 Most Recent Links
            rptRecentLinks.DataSource = SiteDL.GetLinks(10);
            // The data-layer calls return lists, so rows are already loaded before each DataBind.
            rptRecentLinks.DataBind();

            PostDL postDL = new PostDL();

            // Grab 5 Most Recent Posts
            rptRecentPosts.DataSource = postDL.GetRecentPosts(5);
            rptRecentPosts.DataBind();

            // Grab all the BlogRoll links
            rptBlogRoll.DataSource = SiteDL.GetBlogRoll();
            rptBlogRoll.DataBind();

            // Grab the months with blog posts
            rptArchives.DataSource = postDL.GetPostMonths();
            // These items are DateTime values rather than posts, so the repeater template receives
            // dates.
            rptArchives.DataBind();
        }
    }
}
