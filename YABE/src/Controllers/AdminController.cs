using System.Web.Mvc;
using System.Web.Security;
using YABE.Filters;
using YABE.Models;
using YABE.Modules;

namespace YABE.Controllers
{
    /// <summary>
    /// The administration: login and the list of posts by month, under the admin master page.
    /// </summary>
    [HandleError]
    public class AdminController : Controller
    {
        private IPostDL pd;

        public AdminController()
        {
            this.pd = new PostDL();
        }

        public AdminController(IPostDL pd)
        {
            this.pd = pd;
        }

        [RequiresAuthentication]
        public ActionResult Index()
        {
            return RedirectToAction("List");
        }

        [RequiresAuthentication]
        public ActionResult About()
        {
            return View("~/Views/Home/About.aspx", ThemeEngine.AdminMasterPage);
        }

        /// <summary>
        /// The months that have posts; the page's script reads their posts from JsonController.
        /// </summary>
        [RequiresAuthentication]
        public ActionResult List()
        {
            return View("List", ThemeEngine.AdminMasterPage, pd.GetPostMonths());
        }

        public ActionResult Login(string returnUrl)
        {
            ViewData["returnUrl"] = returnUrl;
            return View("Login", ThemeEngine.AdminMasterPage);
        }

        /// <summary>
        /// Checks the user against Web.config's credentials; on success sets the cookie and goes
        /// to the return address or the admin list, else shows the form again.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult ValidateLogin(string userName, string password, string returnUrl)
        {
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password) && FormsAuthentication.Authenticate(userName, password))
            {
                FormsAuthentication.SetAuthCookie(userName, false);
                return Redirect(string.IsNullOrEmpty(returnUrl) ? "~/Admin" : returnUrl);
            }
            ViewData["message"] = "The user name or password is wrong.";
            return Login(returnUrl);
        }
    }
}
