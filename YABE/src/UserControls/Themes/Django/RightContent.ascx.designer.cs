namespace YABE.UserControls.Themes.Django
{
    public partial class RightContent
    {
        protected global::System.Web.UI.WebControls.Repeater rptRecentLinks;

        protected global::System.Web.UI.WebControls.Repeater rptRecentPosts;

        protected global::System.Web.UI.WebControls.Repeater rptArchives;

        protected global::System.Web.UI.WebControls.Repeater rptBlogRoll;
    }
}
