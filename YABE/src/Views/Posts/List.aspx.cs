/*
 * Code-behind for a view page whose model is a list of posts; its load handler does nothing.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using YABE.Models;

namespace YABE.Views.Posts
{
    public partial class List : System.Web.Mvc.ViewPage<System.Collections.Generic.List<YABE.Models.Post>>
    {
        public void Page_Load()
        {
        }
    }
}
