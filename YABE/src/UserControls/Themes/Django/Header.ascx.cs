using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using YABE.Models;

namespace YABE.UserControls.Themes.Django
{
    public partial class Header : System.Web.Mvc.ViewUserControl
    {
    }
}
