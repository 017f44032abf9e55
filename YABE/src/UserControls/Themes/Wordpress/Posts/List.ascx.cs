using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using YABE.Models;

namespace YABE.UserControls.Themes.Wordpress.Posts
{
    public partial class List : System.Web.Mvc.ViewUserControl<System.Collections.Generic.List<YABE.Models.Post>>
    {
    }
}
