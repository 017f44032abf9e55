/*
 * Drives the controllers against the fresh database that DbTest builds, checking the model each
 * action hands to its view. Posts are added through the data layer, then read back through the
 * list, tag, single-post, admin add and edit, comment and feed actions. The comment test gives the
 * controller a mocked HTTP context, so Request.UserHostAddress returns a fixed address for the
 * frequency rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Web.Mvc;
using System.Web.Routing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Rhino.Mocks;
using YABE.Controllers;
using YABE.Models;

namespace YABETests
{
    [TestClass]
    public class ControllerTests : DbTest
    {
        private static string Titles(ActionResult result)
        {
            // Casts to ViewResult and List<Post>, so it works only for list actions. Titles are
            // joined with commas, as in "New,Old".
            return string.Join(",", ((List<Post>)((ViewResult)result).ViewData.Model).Select(p => p.Title).ToArray());
        }

        [TestMethod]
        public void PagesGetTheirPostsNewestFirst()
        {
            // "Old" is dated 7 March and tagged "mvc"; "New" is dated 8 March and has no tags.
            AddPost("Old", new DateTime(2009, 3, 7), "mvc");
            AddPost("New", new DateTime(2009, 3, 8));
            PostsController posts = new PostsController();

            // The data layer returns oldest first, and ShowList reverses the list.
            Assert.AreEqual("New,Old", Titles(posts.Index()));
            Assert.AreEqual("New,Old", Titles(posts.ListYear(2009)));
            Assert.AreEqual("New,Old", Titles(posts.ListMonth(2009, 3)));
            Assert.AreEqual("Old", Titles(posts.ListDay(2009, 3, 7)));
            // "MVC " still finds the "mvc" tag, so case and trailing spaces do not matter.
            Assert.AreEqual("Old", Titles(posts.ListByTag("MVC ")));
            // A null tag lists the posts that have no tags.
            Assert.AreEqual("New", Titles(posts.ListByTag(null)));
            // The slug "old" matches the title "Old".
            Assert.AreEqual("Old", ((Post)((ViewResult)posts.Single(2009, 3, 7, "old")).ViewData.Model).Title);
            Assert.ThrowsException<InvalidOperationException>(() => posts.Single(2009, 3, 7, "none"));
        }

        [TestMethod]
        public void AdminAddsAndEditsPostsWithTags()
        {
            PostsController posts = new PostsController();
            // Save drops the empty piece after the last comma, and the stored names come back
            // without spaces.
            posts.Add("Title", "d", "body", "me", "a, b ,");
            Post post = pd.GetPosts().Single();
            CollectionAssert.AreEquivalent(new[] { "a", "b" }, post.PostTags.Select(pt => pt.Tag.TagName).ToList());

            // An empty title fails, and the message is keyed by the rule's PropertyName.
            ViewResult refused = (ViewResult)posts.Add("", "d", "body", "me", "c");
            Assert.AreEqual(ErrorMessages.PostTitleEmpty, refused.ViewData.ModelState["PostTitleEmpty"].Errors.Single().ErrorMessage);

            // Editing replaces the tag set a, b with c.
            posts.Edit(post.PostID, "Edited", "d", "body", "me", "c");
            post = pd.GetPosts().Single();
            Assert.AreEqual("Edited c", post.Title + " " + post.PostTags.Single().Tag.TagName);

            var json = ((List<YABE.Models.Json.Post>)new JsonController().Posts().Data).Single();
            // The same site root appears in the feed test.
            Assert.AreEqual("http://127.0.0.1:8080/Posts/Edit/" + post.PostID, json.EditUrl);
            Assert.AreEqual("http://127.0.0.1:8080/Json/Delete/" + post.PostID, json.DeleteUrl);
        }

        [TestMethod]
        public void CommentsAreStoredOrRefusedWithTheirMessages()
        {
            Post post = AddPost("Post", DateTime.Now);
            MockRepository mocks = new MockRepository();
            PostsController posts = new PostsController();
            using (mocks.Record())
            {
                // Request is reached through this context, so the stub below supplies the client
                // address.
                posts.ControllerContext = new ControllerContext(mocks.HttpContextFactory("/"), new RouteData(), posts);
                // Reading the property inside Record makes it the last call, which SetupResult
                // then answers. Leaving the block replays the mocks.
                SetupResult.For(posts.Request.UserHostAddress).Return("10.0.0.2");
            }

            // An empty author and the e-mail "bad" fail together. Both messages reach the view.
            ModelStateDictionary refused = ((ViewResult)posts.AddComment(post.PostID, "", "bad", "", "text")).ViewData.ModelState;
            Assert.AreEqual(ErrorMessages.AuthorEmpty, refused["AuthorEmpty"].Errors.Single().ErrorMessage);
            Assert.AreEqual(ErrorMessages.EmailPattern, refused["EmailPattern"].Errors.Single().ErrorMessage);
            // Stored as approved, because AddComment passes true for the approval flag.
            posts.AddComment(post.PostID, "a", "a@b.cd", "", "text");
            Assert.AreEqual("a", pd.GetPostById(post.PostID).Comments.Single().Author);
            // The same address writes again within a minute, so FrequentCommentor fails.
            posts.AddComment(post.PostID, "b", "b@c.de", "", "again");
            Assert.IsTrue(posts.ModelState.ContainsKey("FrequentCommentor"));
            // Counting unapproved comments as well shows that the second comment was not stored at
            // all.
            Assert.AreEqual(1, pd.GetPostByIdWithUnApprovedComments(post.PostID).Comments.Count);
        }

        [TestMethod]
        public void FeedsHoldThePostsWithTheirLinks()
        {
            AddPost("My Post", new DateTime(2009, 3, 7));
            SyndicationFeed feed = ((Atom10FeedFormatter)((ViewResult)new FeedsController().atom()).ViewData.Model).Feed;
            // The item link is Post.Url: the title's space becomes a hyphen, and the month and day
            // have two digits.
            Assert.AreEqual("http://127.0.0.1:8080/2009/03/07/My-Post", feed.Items.Single().Links.Single().Uri.ToString());
            Assert.AreEqual("My Post", ((Rss20FeedFormatter)((ViewResult)new FeedsController().rss20()).ViewData.Model).Feed.Items.Single().Title.Text);
        }
    }
}
