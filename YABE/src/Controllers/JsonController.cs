/*
 * Serves blog post data as JSON for client-side callers. Each list action asks the IPostDL for
 * posts (all, by year, or by year and month) and hands them to BuildPostJson, which wraps each
 * post with its own, edit and delete links. Titles returns id and title pairs, Months the archive
 * months, and Delete removes one post. The parameterless constructor builds a PostDL, while the
 * other accepts any IPostDL in its place.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.Profile;
using YABE.Models;
using YABE.Modules.Helpers;

namespace YABE.Controllers
{
    [HandleError]
    public class JsonController : Controller
    {
        /// <summary>
        /// Data layer used by every action; set by whichever constructor runs.
        /// </summary>
        private IPostDL pd;

        public JsonController()
        {
            this.pd = new PostDL();
        }

        public JsonController(IPostDL pd)
        {
            this.pd = pd;
        }

        public JsonResult Titles()
        {
            List<Post> posts = pd.GetPosts();
            List<dynamic> result = new List<dynamic>();
            foreach (Post post in posts)
            {
                // The post id goes out as text under "display" and the title under "value": post
                // 42 titled "Hello" becomes { display: "42", value: "Hello" }.
                result.Add(new { display = post.PostID.ToString(), value = post.Title });
            }
            return Json(result);
        }

        public JsonResult Posts()
        {
            List<Post> posts = pd.GetPosts();

            return BuildPostJson(posts);
        }

        public JsonResult PostsYear(int year)
        {
            List<Post> posts = pd.GetPosts(year);
            
            return BuildPostJson(posts);
        }

        public JsonResult PostsMonth(int year, int month)
        {
            List<Post> posts = pd.GetPosts(year, month);

            return BuildPostJson(posts);
        }
        
        public JsonResult Months()
        {
            return Json(pd.GetPostMonths());
        }


        /// <summary>
        /// Only authenticated users reach this action; the deleted id is echoed back as the JSON
        /// body.
        /// </summary>
        [Authorize]
        public JsonResult Delete(int id)
        {
            pd.DeletePost(id);

            return Json(id);
        }

        private JsonResult BuildPostJson(List<Post> posts)
        {
            //We send some extra information back that the callers needs to build some links
            List<Models.Json.Post> jsonPosts = new List<Models.Json.Post>();
            // With a SiteRoot of "/blog" and post 42, EditUrl becomes "/blog/Posts/Edit/42" and
            // DeleteUrl "/blog/Json/Delete/42", which routes to Delete above.
            foreach (Post p in posts)
            {
                // Url is the post's own address, month and day in two digits as the routes
                // require: a post created on the 7th of March 2009 gets SiteRoot/2009/03/07/
                // followed by the urlified title.
                jsonPosts.Add(new Models.Json.Post(p)
                                {
                                    Url = p.Url,
                                    EditUrl = string.Format("{0}/Posts/Edit/{1}", WebHelper.SiteRoot, p.PostID),
                                    DeleteUrl = string.Format("{0}/Json/Delete/{1}", WebHelper.SiteRoot, p.PostID)
                                });  
            }

            return Json(jsonPosts);
        }
    }
}
