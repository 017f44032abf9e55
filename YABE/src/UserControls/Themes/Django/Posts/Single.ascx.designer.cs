namespace YABE.UserControls.Themes.Django.Posts
{
    public partial class Single
    {
        protected global::System.Web.UI.WebControls.ListView commentsList;
    }
}
