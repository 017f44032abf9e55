namespace YABE.Views.Shared.Themes.Self
{
    public partial class TagCloud
    {
        protected global::System.Web.UI.WebControls.Repeater rptTagCloud;
    }
}
