using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using YABE.Filters;
using YABE.Models;
using YABE.Modules;
using YABE.Validators;

namespace YABE.Controllers
{
    /// <summary>
    /// The reader's pages, in the configured theme, and the forms that add posts and comments.
    /// </summary>
    [HandleError]
    public class PostsController : Controller
    {
        private IPostDL pd;

        public PostsController()
        {
            this.pd = new PostDL();
        }

        public PostsController(IPostDL pd)
        {
            this.pd = pd;
        }

        public ActionResult Index()
        {
            return List();
        }

        public ActionResult List()
        {
            return ShowList(pd.GetPosts());
        }

        public ActionResult ListYear(int year)
        {
            return ShowList(pd.GetPosts(year));
        }

        public ActionResult ListMonth(int year, int month)
        {
            return ShowList(pd.GetPosts(year, month));
        }

        public ActionResult ListDay(int year, int month, int day)
        {
            return ShowList(pd.GetPosts(year, month, day));
        }

        /// <summary>
        /// A missing tag (/Posts/ListByTag) lists the posts that have none.
        /// </summary>
        public ActionResult ListByTag(string tag)
        {
            return ShowList(pd.GetPostsByTag(tag));
        }

        /// <summary>
        /// A title that matches no post throws, which shows the Error page.
        /// </summary>
        public ActionResult Single(int year, int month, int day, string title)
        {
            return View("Single", ThemeEngine.ViewMasterPage, pd.GetPost(year, month, day, title));
        }

        public ActionResult About()
        {
            return View("~/Views/Home/About.aspx", ThemeEngine.ViewMasterPage);
        }

        /// <summary>
        /// Stores a reader's comment, approved, when its rules pass; else shows the post again
        /// with their messages.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult AddComment(int id, string author, string email, string url, string comments)
        {
            Post post = pd.GetPostById(id);
            DateTime now = DateTime.Now;
            try
            {
                // The comment's rules run once, as the save validates it.
                pd.AddComment(id, author, email, url, comments, now, true, Request.UserHostAddress, now);
                return Redirect(post.Url);
            }
            catch (BLValidationException e)
            {
                IsValid(e.issues);
                return View("Single", ThemeEngine.ViewMasterPage, post);
            }
        }

        [RequiresAuthentication]
        public ActionResult Add()
        {
            return View("Add", ThemeEngine.AdminMasterPage);
        }

        /// <summary>
        /// A post's body is HTML written by the signed-in author, shown as it is.
        /// </summary>
        [RequiresAuthentication, AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult Add(string title, string description, string body, string author, string tags)
        {
            Post post = new Post { Created = DateTime.Now, IsPublic = true, Syndicated = true, ShowOnFrontPage = true, AllowComments = true };
            return Save(post, title, description, body, author, tags, pd.AddPost);
        }

        [RequiresAuthentication]
        public ActionResult Edit(int id)
        {
            Post post = pd.GetPostById(id);
            ViewData["tags"] = string.Join(", ", post.PostTags.Select(pt => pt.Tag.TagName).ToArray());
            return View("Add", ThemeEngine.AdminMasterPage, post);
        }

        [RequiresAuthentication, AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult Edit(int id, string title, string description, string body, string author, string tags)
        {
            return Save(pd.GetPostById(id), title, description, body, author, tags, pd.UpdatePost);
        }

        /// <summary>
        /// Fills the post from the form and saves it with its tags (comma-separated) when its rules
        /// pass; else shows the form again with their messages.
        /// </summary>
        private ActionResult Save(Post post, string title, string description, string body, string author, string tags, Action<Post, IList<Tag>> save)
        {
            post.Title = title;
            post.Description = description;
            post.Body = body;
            post.Author = author;
            post.Modified = DateTime.Now;
            ViewData["tags"] = tags;
            if (IsValid(post.GetRuleViolations()))
            {
                string[] names = (tags ?? "").Split(',').Where(t => t.Trim().Length > 0).ToArray();
                save(post, TagDL.AddTags(names));
                return RedirectToAction("List", "Admin");
            }
            return View("Add", ThemeEngine.AdminMasterPage, post);
        }

        /// <summary>
        /// Puts each rule's message in the model state, for the view to show.
        /// </summary>
        private bool IsValid(List<RuleViolation> violations)
        {
            foreach (RuleViolation violation in violations)
            {
                ModelState.AddModelError(violation.PropertyName, violation.ErrorMessage);
            }
            return violations.Count == 0;
        }

        /// <summary>
        /// The "List" view in the theme, posts newest first (the data layer gives them oldest first).
        /// </summary>
        private ActionResult ShowList(List<Post> posts)
        {
            posts.Reverse();
            return View("List", ThemeEngine.ViewMasterPage, posts);
        }
    }
}
