/*
 * Tests that PostsController's actions return a result, and that List names its view, passes a
 * List<Post> model and reverses the order of posts. Each test that needs data passes a Rhino Mocks
 * stub of IPostDL into the controller's constructor. The stub has only the data-layer call that
 * action needs, set to return a fixed list or post. Setup is closed either by a Record block or by
 * an explicit Replay call, and in both cases before the action runs. Every test that uses the
 * mockRepo field assigns it a fresh repository first, so no stub carries over between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

using YABE.Controllers;
using Rhino.Mocks;
using YABE.Models;
using System.Web.Mvc;

namespace YABETests
{
    /// <summary>
    /// Summary description for PostControllers
    /// </summary>
    [TestClass]
    public class PostsControllerTest
    {
        /// <summary>
        /// Shared only as a field; each test replaces it before creating stubs.
        /// </summary>
        protected MockRepository mockRepo;

        [TestMethod]
        public void PostControllerShouldHave_ListMethod()
        {
            /* Arrange */
            mockRepo = new MockRepository();

            IPostDL postDL = mockRepo.Stub<IPostDL>();

            // Post is stubbed rather than constructed, so PostID acts as a plain stored property
            // the assertions can read back.
            Post postOne = mockRepo.Stub<Post>();
            postOne.PostID = 1;

            Post postTwo = mockRepo.Stub<Post>();
            postTwo.PostID = 2;

            // The data layer hands over posts in ascending PostID order, 1 then 2.
            List<Post> posts = new List<Post>() { postOne, postTwo };

            // Closing the Record block puts the repository into replay, after which GetPosts
            // returns this list.
            using (mockRepo.Record())
            {
                SetupResult.For(postDL.GetPosts())
                    .Return(posts);
            }

            PostsController controller = new PostsController(postDL);

            /* Act */
            ActionResult result = controller.List();

            /* Assert */
            Assert.IsNotNull(result);
        }

        [TestMethod]
        public void PostControllerShouldHave_ListYearMethod()
        {
            /* Arrange */
            mockRepo = new MockRepository();

            IPostDL postDL = mockRepo.Stub<IPostDL>();
            // Recorded outside a Record block; this works because a new repository starts in
            // record mode.
            SetupResult.For(postDL.GetPosts(1))
                .Return(new List<Post>());
            // Replay switches this stub to playback; until then GetPosts(1) would not return the
            // empty list.
            mockRepo.Replay(postDL);

            PostsController controller = new PostsController(postDL);

            /* Act */
            ActionResult result = controller.ListYear(1);

            /* Assert */
            Assert.IsNotNull(result);
        }

        [TestMethod]
        public void PostControllerShouldHave_ListMonthMethod()
        {
            /* Arrange */
            mockRepo = new MockRepository();

            IPostDL postDL = mockRepo.Stub<IPostDL>();
            // Only the argument pair (1, 1) is set up, so ListMonth must forward its year and
            // month unchanged to get the empty list back.
            SetupResult.For(postDL.GetPosts(1, 1))
                .Return(new List<Post>());
            mockRepo.Replay(postDL);

            PostsController controller = new PostsController(postDL);

            /* Act */
            ActionResult result = controller.ListMonth(1, 1);

            /* Assert */
            Assert.IsNotNull(result);
        }

        [TestMethod]
        public void PostControllerShouldHave_ListDayMethod()
        {
            /* Arrange */
            mockRepo = new MockRepository();

            IPostDL postDL = mockRepo.Stub<IPostDL>();
            // ListDay(1, 1, 1) must pass the same three values to GetPosts for this setup to
            // apply.
            SetupResult.For(postDL.GetPosts(1, 1, 1))
                .Return(new List<Post>());
            mockRepo.Replay(postDL);

            PostsController controller = new PostsController(postDL);

            /* Act */
            ActionResult result = controller.ListDay(1, 1, 1);

            /* Assert */
            Assert.IsNotNull(result);
        }

        [TestMethod]
        public void PostControllerShouldHave_SingleMethod()
        {
            /* Arrange */
            mockRepo = new MockRepository();

            IPostDL postDL = mockRepo.Stub<IPostDL>();
            // Single(1, 1, 1, "test") must call GetPost with these exact values to receive the new
            // Post.
            SetupResult.For(postDL.GetPost(1, 1, 1, "test"))
                .Return(new Post());
            mockRepo.Replay(postDL);

            PostsController controller = new PostsController(postDL);

            /* Act */
            ActionResult result = controller.Single(1, 1, 1, "test");

            /* Assert */
            Assert.IsNotNull(result);
        }

        [TestMethod]
        public void PostControllerShouldHave_ListByTagMethod()
        {
            /* Arrange */
            mockRepo = new MockRepository();

            IPostDL postDL = mockRepo.Stub<IPostDL>();
            // ListByTag must pass the tag "test" through to GetPostsByTag for the setup to match.
            SetupResult.For(postDL.GetPostsByTag("test"))
                .Return(new List<Post>());
            mockRepo.Replay(postDL);

            PostsController controller = new PostsController(postDL);

            /* Act */
            ActionResult result = controller.ListByTag("test");

            /* Assert */
            Assert.IsNotNull(result);
        }

        [TestMethod]
        public void PostControllerShouldHave_IndexMethod()
        {
            /* Arrange */
            mockRepo = new MockRepository();

            IPostDL postDL = mockRepo.Stub<IPostDL>();
            Post postOne = mockRepo.Stub<Post>();
            postOne.PostID = 1;

            Post postTwo = mockRepo.Stub<Post>();
            postTwo.PostID = 2;

            List<Post> posts = new List<Post>() { postOne, postTwo };

            using (mockRepo.Record())
            {
                SetupResult.For(postDL.GetPosts())
                    .Return(posts);
            }

            PostsController controller = new PostsController(postDL);

            /* Act */
            ActionResult result = controller.Index();

            /* Assert */
            Assert.IsNotNull(result);
        }

        /// <summary>
        /// About and Add need no data layer, so the parameterless constructor is enough.
        /// </summary>
        [TestMethod]
        public void PostControllerShouldHave_AboutMethod()
        {
            /* Arrange */
            PostsController controller = new PostsController();

            /* Act */
            ActionResult about = controller.About();

            /* Assert */
            Assert.IsNotNull(about);
        }

        [TestMethod]
        public void PostControllerShouldHave_AddMethod()
        {
            /* Arrange */
            PostsController controller = new PostsController();

            /* Act */
            ActionResult add = controller.Add();

            /* Assert */
            Assert.IsNotNull(add);
        }

        [TestMethod]
        public void ListActionShouldReturnListView()
        {
            // MVC leaves ViewResult.ViewName empty when an action calls View() without a name, so
            // this passes only if List names the "List" view explicitly.
            const string viewName = "List";
            mockRepo = new MockRepository();

            /* Arrange */
            IPostDL postDL = mockRepo.Stub<IPostDL>();
            // The controller is created before GetPosts is set up, which works because the stub is
            // only called when List runs, after the Record block has closed.
            PostsController home = new PostsController(postDL);

            var posts = new List<Post>();
            using (mockRepo.Record())
            {
                Rhino.Mocks.SetupResult.For(postDL.GetPosts())
                    .Return(posts);
            }

            /* Act */
            ViewResult result = home.List() as ViewResult;

            /* Assert */
            Assert.IsNotNull(result.ViewName);
            Assert.AreEqual(viewName, result.ViewName);
        }

        [TestMethod]
        public void ListActionShouldSendPostTypeDataToView()
        {
            mockRepo = new MockRepository();

            /* Arrange */
            IPostDL postDL = mockRepo.Stub<IPostDL>();
            PostsController home = new PostsController(postDL);

            var posts = new List<Post>();
            using (mockRepo.Record())
            {
                Rhino.Mocks.SetupResult.For(postDL.GetPosts())
                    .Return(posts);
            }

            // The model must be a List<Post> or a subtype of it; an array or some other
            // IEnumerable would fail the check. It is read from the controller's own ViewData,
            // which View() also hands to the result.
            Type modelType = typeof(List<Post>);

            /* Act */
            ActionResult result = home.List();

            /* Assert */
            Assert.IsInstanceOfType(home.ViewData.Model, modelType);
        }

        [TestMethod]
        public void ListActionShouldSendPostsInReverseOrder()
        {
            mockRepo = new MockRepository();

            /* Arrange */
            IPostDL postDL = mockRepo.Stub<IPostDL>();
            Post postOne = mockRepo.Stub<Post>();
            postOne.PostID = 1;

            Post postTwo = mockRepo.Stub<Post>();
            postTwo.PostID = 2;

            List<Post> posts = new List<Post>() { postOne, postTwo };

            using (mockRepo.Record())
            {
                SetupResult.For(postDL.GetPosts())
                    .Return(posts);
            }

            PostsController home = new PostsController(postDL);

            /* Act */
            ViewResult result = home.List() as ViewResult;

            // The cast expects a ViewResult whose model is a List<Post>; any other type throws
            // here instead of failing an assertion.
            var resultPosts = (List<Post>)result.ViewData.Model;

            /* Assert */
            Assert.AreEqual(postTwo.PostID, resultPosts[0].PostID);
            // The stub supplied PostIDs 1 then 2 and the model must hold 2 then 1, so List has to
            // reverse what GetPosts returns.
            Assert.AreEqual(postOne.PostID, resultPosts[1].PostID);
        }
    }
}
