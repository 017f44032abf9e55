using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using YABE.Models;

namespace YABE.Views.Posts
{
    public partial class Add : System.Web.Mvc.ViewPage
    {
    }
}
