/*
 * Master page type exposing only head and main placeholders, which ASP.NET fills from same-ID
 * markup controls.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Mvc;

namespace YABE.Views.Shared.Themes
{
    public class Wordpress : System.Web.Mvc.ViewMasterPage
    {
        protected ContentPlaceHolder HeadContentPlaceHolder;
        protected ContentPlaceHolder MainContentPlaceHolder;
    }
}
