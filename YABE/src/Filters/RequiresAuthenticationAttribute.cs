/*
 * Action filter that sends any unauthenticated request to the login path.
 */
using System.Web;
using System.Web.Mvc;

namespace YABE.Filters
{
    public class RequiresAuthenticationAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
            {
                // Assigning Result here keeps the action itself from running.
                filterContext.Result = new RedirectResult("~/Login");
            }
        }
    }
}
