/*
 * Builds a syndication feed of the 20 most recent posts and hands it to an RSS 2.0 or Atom 1.0
 * formatter, which becomes the view model. GetFeed takes the feed title, description, link,
 * author, category and content from appSettings. Both actions call it, so both formats carry the
 * same items.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.ServiceModel.Syndication;
using System.ServiceModel;
using YABE.Models;

namespace YABE.Controllers
{
    [HandleError]
    public class FeedsController : Controller
    {
        PostDL pd;

        public FeedsController()
        {
            pd = new PostDL();
        }

        // by default show rss20
        public ActionResult rss20()
        {
            Rss20FeedFormatter feedview = new Rss20FeedFormatter(GetFeed());
            return View("rss20", feedview);
        }
        public ActionResult atom()
        {
            Atom10FeedFormatter feedview = new Atom10FeedFormatter(GetFeed());
            return View("atom", feedview);
        }

        private SyndicationFeed GetFeed()
        {
            // Only the 20 most recent posts are included, so older posts never appear in either
            // format.
            List<Post> postlist = pd.GetRecentPosts(20);

            /* Initialize feed*/
            SyndicationFeed sfeed = new SyndicationFeed(ConfigurationManager.AppSettings["BlogTitle"], ConfigurationManager.AppSettings["BlogDescription"], new Uri(ConfigurationManager.AppSettings["SyndicationAlternateUri"]));
            sfeed.Authors.Add(new SyndicationPerson(ConfigurationManager.AppSettings["SyndicationEmail"]));
            sfeed.Categories.Add(new SyndicationCategory(ConfigurationManager.AppSettings["SyndicationCategory"]));
            sfeed.Description = new TextSyndicationContent(ConfigurationManager.AppSettings["SyndicationContent"]);

            List<SyndicationItem> sitems = new List<SyndicationItem>();
            SyndicationItem sitem;
            foreach (Post p in postlist)
            {
                // The item id is PostID as text, and Modified is the last-updated time. new Uri
                // throws if a post's Url is not an absolute URI, and that fails the whole feed.
                sitem = new SyndicationItem(p.Title, p.Body, new Uri(p.Url), p.PostID.ToString(), p.Modified);
                sitems.Add(sitem);
            }
            sfeed.Items = sitems;

            return sfeed;
        }
    }
}
