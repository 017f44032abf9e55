/*
 * User control that fills its tag cloud repeater with tag counts from TagDL each time the page
 * loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;


using YABE.Models;

namespace YABE.UserControls.Themes.Django
{
    public class TagCloud : System.Web.UI.UserControl
    {
        protected Repeater rptTagCloud;

        protected void Page_Load(object sender, EventArgs e)
        {
            List<vwTagCount> tagList = TagDL.GetTagCounts();
            rptTagCloud.DataSource = tagList;
            // This also runs on postbacks, so the counts are fetched and bound on every request.
            rptTagCloud.DataBind();
        }
    }
}
