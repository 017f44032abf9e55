/*
 * Code-behind type for an MVC master page; ASP.NET fills each protected field from the markup
 * control with the same ID.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Mvc;

namespace YABE.Views.Shared
{
    public class Site : System.Web.Mvc.ViewMasterPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContentPlaceHolder;
        /// <summary>
        /// LoginView picks its template by whether the user is logged in.
        /// </summary>
        protected global::System.Web.UI.WebControls.LoginView headerLoginView;
        protected global::System.Web.UI.WebControls.LoginView leftColumn;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContentPlaceHolder;
    }
}
