/*
 * On load, fetches the tag counts from TagDL and binds them to the rptTagCloud repeater.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using YABE.Models;

namespace YABE.Views.Shared.Themes.Self
{
    public partial class TagCloud : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            List<vwTagCount> tags = TagDL.GetTagCounts();

            // An empty list still binds and leaves the repeater with no items.
            this.rptTagCloud.DataSource = tags;
            this.rptTagCloud.DataBind();
        }
    }
}
