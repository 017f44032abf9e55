/*
 * Binds the comments of the post passed in as the view model to the commentsList list view when
 * the control loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using YABE.Models;

namespace YABE.UserControls.Themes.Django.Posts
{
    public partial class Single : System.Web.Mvc.ViewUserControl<YABE.Models.Post>
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A null model makes this line throw.
            commentsList.DataSource = this.ViewData.Model.Comments;
            commentsList.DataBind();
        }
    }
}
