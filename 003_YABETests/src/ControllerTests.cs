using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using YABE.Controllers;
using YABE.Models;

namespace YABETests
{
    [TestClass]
    public class ControllerTests : DbTest
    {
        private static string Titles(ActionResult result)
        {
            return string.Join(",", ((List<Post>)((ViewResult)result).ViewData.Model).Select(p => p.Title).ToArray());
        }

        [TestMethod]
        public void PagesGetTheirPostsNewestFirst()
        {
            AddPost("Old", new DateTime(2009, 3, 7), "mvc");
            AddPost("New", new DateTime(2009, 3, 8));
            PostsController posts = new PostsController();

            Assert.AreEqual("New,Old", Titles(posts.Index()));
            Assert.AreEqual("New,Old", Titles(posts.ListYear(2009)));
            Assert.AreEqual("New,Old", Titles(posts.ListMonth(2009, 3)));
            Assert.AreEqual("Old", Titles(posts.ListDay(2009, 3, 7)));
            Assert.AreEqual("Old", Titles(posts.ListByTag("MVC ")));
            Assert.AreEqual("New", Titles(posts.ListByTag(null)));
            Assert.AreEqual("Old", ((Post)((ViewResult)posts.Single(2009, 3, 7, "old")).ViewData.Model).Title);
            Assert.ThrowsException<InvalidOperationException>(() => posts.Single(2009, 3, 7, "none"));
        }
    }
}
