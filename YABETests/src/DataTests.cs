/*
 * DbTest deletes Test.sdf before each test and runs Yabe.sql against a new SQLite file of that
 * name, so no rows carry over between tests. AddPost stores a post with the given tags through
 * TagDL.AddTags and PostDL.AddPost, the same pair PostsController.Save calls. DataTests then calls
 * the data layer directly: lookups by date, slug and tag, tag replacement on update, comment
 * approval, tag-cloud sizes, sidebar lists, configured routes, and a save refused by a rule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Mono.Data.Sqlite;
using YABE.Models;
using YABE.Validators;

namespace YABETests
{
    /// <summary>
    /// Each test starts on a new database built from Yabe.sql.
    /// </summary>
    public class DbTest
    {
        protected PostDL pd = new PostDL();

        [TestInitialize]
        public void CreateDatabase()
        {
            // File.Delete does not throw when the file is missing, so the first run works too.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            File.Delete(Path.Combine(dir, "Test.sdf"));
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(dir, "Test.sdf")))
            {
                connection.Open();
                // The whole script runs as one command.
                new SqliteCommand(File.ReadAllText(Path.Combine(dir, "Yabe.sql")), connection).ExecuteNonQuery();
            }
        }

        protected Post AddPost(string title, DateTime created, params string[] tags)
        {
            // Body is fixed to "body" so the body rule passes. Modified equals Created.
            Post post = new Post { Title = title, Body = "body", Created = created, Modified = created };
            pd.AddPost(post, TagDL.AddTags(tags));
            return post;
        }
    }

    [TestClass]
    public class DataTests : DbTest
    {
        [TestMethod]
        public void PostsAreStoredAndReadByDateSlugAndTag()
        {
            // Two posts: 7 March with two tags, and 1 April untagged.
            Post post = AddPost("My First Post", new DateTime(2009, 3, 7), "mvc", "C#");
            AddPost("Other", new DateTime(2009, 4, 1));

            Assert.AreEqual(post.PostID, pd.GetPost(2009, 3, 7, "my-first-post").PostID);
            // The slug matches whatever its case, and the post's two tags load with it.
            Assert.AreEqual(2, pd.GetPost(2009, 3, 7, "My-First-Post").PostTags.Count);
            // Example: 2 posts in 2009, 1 in March, 1 on the 7th.
            CollectionAssert.AreEqual(new[] { 2, 1, 1 }, new[] { pd.GetPosts(2009).Count, pd.GetPosts(2009, 3).Count, pd.GetPosts(2009, 3, 7).Count });
            // Each month comes back as its first day (7 March gives 1 March). The order is not
            // relied on, so the list is sorted first.
            CollectionAssert.AreEqual(new[] { new DateTime(2009, 3, 1), new DateTime(2009, 4, 1) }, pd.GetPostMonths().OrderBy(d => d).ToList());
            // " MVC " is trimmed and matched without regard to case.
            Assert.AreEqual("My First Post", pd.GetPostsByTag(" MVC ").Single().Title);
            Assert.AreEqual("Other", pd.GetPostsByTag(null).Single().Title);
            // The single most recent post is the April one.
            Assert.AreEqual("Other", pd.GetRecentPosts(1).Single().Title);
        }

        [TestMethod]
        public void UpdateReplacesTagsAndDeleteRemovesThePost()
        {
            Post post = AddPost("Post", new DateTime(2009, 3, 7), "old");
            post.Body = "new";
            // "Old" matches the existing tag "old", so the stored names are "new" and "old".
            pd.UpdatePost(post, TagDL.AddTags(new[] { "new", "Old" }));

            Post stored = pd.GetPostById(post.PostID);
            Assert.AreEqual("new", stored.Body);
            CollectionAssert.AreEquivalent(new[] { "new", "old" }, stored.PostTags.Select(pt => pt.Tag.TagName).ToList());

            pd.DeletePost(post.PostID);
            Assert.AreEqual(0, pd.GetPosts().Count);
        }

        [TestMethod]
        public void CommentsAreStoredApprovedAndDeleted()
        {
            Post post = AddPost("Post", DateTime.Now);
            // Passes false for the approval flag, so the comment starts unapproved.
            pd.AddComment(post.PostID, "a", "a@b.cd", "", "text", DateTime.Now.AddMinutes(-2), false, "10.0.0.1", DateTime.Now);
            CommentDL commentDL = new CommentDL();
            // The only comment from this address, so it is also the latest.
            Comment comment = commentDL.GetLatestCommentByCommentor("10.0.0.1");

            // GetPostById counts approved comments only, so approval flips this count between 0
            // and 1.
            Assert.AreEqual(0, pd.GetPostById(post.PostID).Comments.Count);
            Assert.AreEqual(1, pd.GetPostByIdWithUnApprovedComments(post.PostID).Comments.Count);
            commentDL.ApproveComment(comment);
            Assert.AreEqual(1, pd.GetPostById(post.PostID).Comments.Count);
            commentDL.UnApproveComment(comment);
            Assert.AreEqual(0, pd.GetPostById(post.PostID).Comments.Count);
            // The e-mail lookup ignores case and the leading space.
            Assert.AreEqual(1, commentDL.GetCommentsByUserEmail(" A@B.cd").Count);
            commentDL.DeleteComment(comment);
            Assert.AreEqual(0, commentDL.GetCommentsByPostID(post.PostID).Count);
        }

        [TestMethod]
        public void TagSizesFollowTheCounts()
        {
            AddPost("Post", DateTime.Now, "a", "b", "c");
            // With equal counts, every tag gets size 120.
            Assert.IsTrue(TagDL.GetTagCounts().All(t => t.TagSize == 120));

            for (int i = 0; i < 3; i++)
            {
                AddPost("Post " + i, DateTime.Now, "c");
            }
            // Sorted by name, counts 1, 1 and 4 give sizes 100, 100 and 160.
            CollectionAssert.AreEqual(new[] { 100, 100, 160 }, TagDL.GetTagCounts().OrderBy(t => t.Tag).Select(t => t.TagSize).ToList());
        }

        [TestMethod]
        public void SiteListsAndConfiguredRoutesAreRead()
        {
            // The context is disposed once the rows are submitted.
            using (YabeDataContext context = YabeDataManager.Instance.DataContext)
            {
                context.Links.InsertOnSubmit(new Link { Title = "l", Url = "u", LinkDate = DateTime.Now });
                context.BlogRolls.InsertOnSubmit(new BlogRoll { Title = "b", Url = "u" });
                MVCRoute route = new MVCRoute { routeName = "r", routePattern = "archive/{id}", routeIsActive = true };
                // paramConstraint becomes the route's constraint for "id".
                route.MVCRouteParams.Add(new MVCRouteParam { paramKey = "id", paramValue = "1", paramConstraint = @"\d+", paramDataType = "int" });
                context.MVCRoutes.InsertOnSubmit(route);
                context.SubmitChanges();
            }
            // One row each of links and blogroll.
            CollectionAssert.AreEqual(new[] { 1, 1 }, new[] { SiteDL.GetLinks(10).Count, SiteDL.GetBlogRoll().Count });

            // Clearing first leaves only the route built from the table.
            YABE.Models.Routing.Routes.Clear();
            YABE.Models.Routing.SetAppRoutes();
            // Single also checks that exactly one route was added for the one active row.
            var added = (System.Web.Routing.Route)YABE.Models.Routing.Routes.Single();
            Assert.AreEqual("archive/{id}", added.Url);
            Assert.AreEqual(@"\d+", added.Constraints["id"]);
        }

        [TestMethod]
        public void ARuleViolationStopsTheSave()
        {
            BLValidationException e = null;
            try
            {
                // Only the title rule fails; body "b" passes.
                pd.AddPost(new Post { Title = "", Body = "b", Created = DateTime.Now, Modified = DateTime.Now }, new List<Tag>());
            }
            catch (BLValidationException ex)
            {
                e = ex;
            }
            Assert.AreEqual("PostTitleEmpty", e.issues.Single().PropertyName);
            // OnValidate threw before the write, so no post was stored.
            Assert.AreEqual(0, pd.GetPosts().Count);
        }
    }
}
