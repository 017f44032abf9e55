/*
 * Checks the URL routing table that YABE registers. Each test builds a new RouteCollection, fills
 * it through YABE.GlobalApplication.RegisterRoutes, and asks it to match a faked request for one
 * path. A Rhino Mocks extension builds that fake HttpContextBase. Its request reports the path as
 * an app-relative "~/..." string, which is the property System.Web.Routing reads when matching.
 * Every test follows the same order: create a MockRepository, register routes, record the stub
 * inside a Record block, then call GetRouteData and assert on controller, action and other values.
 * No state is shared between tests.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Web.Routing;
using System.Web;

using System.Web.Hosting;
using System.Web.Mvc;
using Rhino.Mocks;

namespace YABETests
{
    /// <summary>
    /// Extension methods on MockRepository that build fake HTTP contexts, so route matching can run
    /// without a web server.
    /// </summary>
    public static class MockRepositoryExtension
    {
        /// <summary>
        /// Builds partial mocks of the context and of its request, response, session and server,
        /// and wires each context property to return its matching fake. The context is then put
        /// into replay so those property results are live when the caller gets it.
        /// </summary>
        public static HttpContextBase FakeHttpContext(this MockRepository mocks)
        {
            // A partial mock of an abstract class mocks only the abstract members; non-abstract
            // members keep the base class behaviour.
            var context = mocks.PartialMock<HttpContextBase>();

            var request = mocks.PartialMock<HttpRequestBase>();
            var response = mocks.PartialMock<HttpResponseBase>();
            var session = mocks.PartialMock<HttpSessionStateBase>();
            var server = mocks.PartialMock<HttpServerUtilityBase>();

            // SetupResult gives a result that repeats on every read, unlike an expectation, so
            // routing code may read the property any number of times.
            SetupResult.For(context.Request).Return(request);
            SetupResult.For(context.Response).Return(response);
            SetupResult.For(context.Session).Return(session);
            SetupResult.For(context.Server).Return(server);
            mocks.Replay(context);

            return context;
        }

        /// <summary>
        /// Returns a stubbed context whose request reports the given path. The url is expected to
        /// start with "/", because "~" is prepended to it: "/Json/Get" becomes "~/Json/Get". The
        /// call must be made while the repository is recording. The tests ensure this by calling it
        /// inside mockery.Record(), which switches the stubs to replay when the block ends.
        /// </summary>
        public static HttpContextBase HttpContextFactory(this MockRepository mockery, string url)
        {
            // Stubs hold canned values and verify nothing, which is all route matching needs.
            var httpContext = mockery.Stub< HttpContextBase>();
            var request = mockery.Stub< HttpRequestBase>();
            
            // Routing drops the leading "~/" and matches the rest against the route patterns, so
            // "~/2008/09" is matched as "2008/09".
            SetupResult.For(request.AppRelativeCurrentExecutionFilePath ).Return("~" + url);
            // the rest of the setup refers to request as the object (specifically the Path on the Request)
            SetupResult.For(httpContext.Request).Return(request);
            // Returned still in record state; the caller's Record block must end before
            // GetRouteData is called, or the recorded results are not yet in effect.
            return httpContext;
        }
    }

   
    /// <summary>
    /// Each test method pairs one URL with the controller, action and parameter values the
    /// registered routes must yield for it.
    /// </summary>
    [TestClass]
    public class RoutingTableTest
    {
        /// <summary>
        /// Backing field for the context MSTest assigns through the TestContext property before
        /// each test runs.
        /// </summary>
        private TestContext testContextInstance;

        public RoutingTableTest() { }

        public TestContext TestContext { get {return testContextInstance;} set {testContextInstance = value;}}

 
        /// <summary>
        /// "/Json/" must resolve to the Json controller with empty action and id. The asserts call
        /// ToString on each value, so the route must supply a value for every key, even an empty
        /// one. A missing key gives null, and the test then fails with an exception instead of an
        /// assertion message.
        /// </summary>
        [TestMethod]
        public void JsonControllerRoutingTestShouldRoute_Json() 
        {
            var mockery =  new MockRepository();
            
            var routes = new RouteCollection();
            YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            // The stub is set up inside the Record block. Disposing the block switches it to
            // replay, so the values are live on the next line.
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Json/"); }
            // GetRouteData tries routes in the order they were registered and returns the first
            // match, or null when none matches. The first assert checks for that null.
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.IsTrue(string.IsNullOrEmpty(data.Values["action"].ToString()));
            Assert.IsTrue(string.IsNullOrEmpty(data.Values["id"].ToString()));
            Assert.AreEqual("Json", data.Values["controller"].ToString());
        }

        /// <summary>
        /// "/Json/Get" fills the action segment while id still falls back to an empty default.
        /// </summary>
        [TestMethod]
        public void JsonControllerRoutingTestShouldRoute_Json_Get()
        {
            var mockery = new MockRepository();

            var routes = new RouteCollection();
            YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Json/Get"); }

            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Get", data.Values["action"].ToString());
            Assert.AreEqual("Json", data.Values["controller"].ToString());
            Assert.IsTrue(string.IsNullOrEmpty(data.Values["id"].ToString()));
        }

        /// <summary>
        /// All three segments are given, so id comes from the URL as the string "5", not a number.
        /// </summary>
        [TestMethod]
        public void JsonControllerRoutingShouldRoute_Json_Get_5()
        {
            var mockery = new MockRepository();

            var routes = new RouteCollection();
            YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Json/Get/5"); }

            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Get", data.Values["action"].ToString());
            Assert.AreEqual("5", data.Values["id"].ToString());
            Assert.AreEqual("Json", data.Values["controller"].ToString());
        }

        /// <summary>
        /// The first segment is "Login", yet the expected controller is Admin. The match must
        /// therefore come from a route that fixes both controller and action for this path, tried
        /// before any pattern that would read "Login" as a controller name.
        /// </summary>
        [TestMethod]
        public void AdminControllerActionShouldRoute_Login()
        {
            var mockery = new MockRepository();

            var routes = new RouteCollection();
            YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Login/"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Admin", data.Values["controller"].ToString());
            Assert.AreEqual("Login", data.Values["action"].ToString());
        }

        
        /// <summary>
        /// "/tag/" has no tag segment, so the tag value must come from a route default,
        /// "uncategorized", with Posts.ListByTag as the target.
        /// </summary>
        [TestMethod]
        public void PostControllerActionShouldRoute_Tag_uncategorized()
        {
            var mockery = new MockRepository();

             var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/tag/"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("ListByTag", data.Values["action"].ToString());
            Assert.AreEqual("uncategorized", data.Values["tag"].ToString());
        }

        /// <summary>
        /// Same route as the previous test, but the tag segment "mvc" is taken from the URL instead
        /// of the default.
        /// </summary>
        [TestMethod]
        public void PostControllerActionShouldRoute_tag_mvc()
        {
            var mockery = new MockRepository();

            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/tag/mvc"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("ListByTag", data.Values["action"].ToString());
            Assert.AreEqual("mvc", data.Values["tag"].ToString());
        }

        /// <summary>
        /// "/Posts/" with no action must default to List, not Index, and id must default to an
        /// empty value.
        /// </summary>
        [TestMethod]
        public void PostControllerShouldRoute_Posts_List()
        {
            var mockery = new MockRepository();

             var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Posts/"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("List", data.Values["action"].ToString());
            Assert.IsTrue(string.IsNullOrEmpty(data.Values["id"].ToString()));
        }

        /// <summary>
        /// Explicit action and id segments; "5" stays a string in the route values.
        /// </summary>
        [TestMethod]
        public void PostControllerShouldRoute_Posts_List_5()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Posts/List/5"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("List", data.Values["action"].ToString());
            Assert.AreEqual("5", data.Values["id"].ToString());
        }

     
        /// <summary>
        /// Trailing slash after the action: the empty last segment still yields an empty id, not a
        /// failed match.
        /// </summary>
        [TestMethod]
        public void PostControllerShouldRoute_Posts_Get()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Posts/Get/"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("Get", data.Values["action"].ToString());
            Assert.IsTrue(string.IsNullOrEmpty(data.Values["id"].ToString()));
        }

        /// <summary>
        /// Same shape as the earlier Json and Posts tests, checking that a Get action with an id
        /// resolves for Posts too.
        /// </summary>
        [TestMethod]
        public void PostControllerShouldRoute_Posts_Get_5()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Posts/Get/5"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("Get", data.Values["action"].ToString());
            Assert.AreEqual("5", data.Values["id"].ToString());
        }


        /// <summary>
        /// "/Admin/" must default to the List action with an empty id, like the Posts controller.
        /// </summary>
        [TestMethod]
        public void AdminControllerShouldRoute_Admin_List()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Admin/"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Admin", data.Values["controller"].ToString());
            Assert.AreEqual("List", data.Values["action"].ToString());
            Assert.IsTrue(string.IsNullOrEmpty(data.Values["id"].ToString()));
        }

        /// <summary>
        /// Admin with explicit action and id; expected values mirror the Posts List test.
        /// </summary>
        [TestMethod]
        public void AdminControllerShouldRoute_Admin_List_5()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Admin/List/5"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Admin", data.Values["controller"].ToString());
            Assert.AreEqual("List", data.Values["action"].ToString());
            Assert.AreEqual("5", data.Values["id"].ToString());
        }

        /// <summary>
        /// No trailing slash and no id segment; id must still be present and empty.
        /// </summary>
        [TestMethod]
        public void AdminControllerShouldRoute_Admin_Get()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Admin/Get"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Admin", data.Values["controller"].ToString());
            Assert.AreEqual("Get", data.Values["action"].ToString());
            Assert.IsTrue(string.IsNullOrEmpty(data.Values["id"].ToString()));
        }


        /// <summary>
        /// Full controller/action/id form for Admin, with id "5" kept as text.
        /// </summary>
        [TestMethod]
        public void AdminControllerShouldRoute_Admin_Get_5()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Admin/Get/5"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Admin", data.Values["controller"].ToString());
            Assert.AreEqual("Get", data.Values["action"].ToString());
            Assert.AreEqual("5", data.Values["id"].ToString());
        }

        
        /// <summary>
        /// "/Feeds/" with no action must default to the rss20 action.
        /// </summary>
        [TestMethod]
        public void FeedsControllerShouldRoute_Feeds()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Feeds/"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Feeds", data.Values["controller"].ToString());
            Assert.AreEqual("rss20", data.Values["action"].ToString());
        }

        /// <summary>
        /// An explicit action segment replaces the rss20 default.
        /// </summary>
        [TestMethod]
        public void FeedsControllerShouldRoute_Atom()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Feeds/Atom"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Feeds", data.Values["controller"].ToString());
            Assert.AreEqual("Atom", data.Values["action"].ToString());
        }

        /// <summary>
        /// The singular path "/Feed/" must reach the same Feeds controller and rss20 default, so a
        /// route must map "Feed" onto the Feeds controller.
        /// </summary>
        [TestMethod]
        public void FeedShouldRoute_Feeds()
        {
            var mockery = new MockRepository();

            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);


            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Feed/"); }

            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Feeds", data.Values["controller"].ToString());
            Assert.AreEqual("rss20", data.Values["action"].ToString());
        }

        /// <summary>
        /// Singular "Feed" with an explicit action; the controller value must still be Feeds.
        /// </summary>
        [TestMethod]
        public void FeedShouldRoute_Atom()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/Feed/Atom"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Feeds", data.Values["controller"].ToString());
            Assert.AreEqual("Atom", data.Values["action"].ToString());
        }

        /// <summary>
        /// A path that starts with a year must reach Posts.ListYear, with the year captured as the
        /// string "2008".
        /// </summary>
        [TestMethod]
        public void PostControllerShouldRoute2_ListYear()
        {
            var mockery = new MockRepository();

            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);


            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/2008/"); }

            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("ListYear", data.Values["action"].ToString());
            Assert.AreEqual("2008", data.Values["year"].ToString());
        }

        /// <summary>
        /// Two date segments select ListMonth. Route values are strings, so "09" keeps its leading
        /// zero, and the assert compares against "09", not "9".
        /// </summary>
        [TestMethod]
        public void PostControllerShouldRoute2_ListYearMonth()
        {
            var mockery = new MockRepository();
            var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/2008/09"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("ListMonth", data.Values["action"].ToString());
            Assert.AreEqual("2008", data.Values["year"].ToString());
            Assert.AreEqual("09", data.Values["month"].ToString());
        }

        /// <summary>
        /// Three date segments select ListDay; month "12" and day "05" are compared as text,
        /// leading zero included.
        /// </summary>
        [TestMethod]
        public void PostControllerShouldRoute2_ListYearMonthDay()
        {
            var mockery = new MockRepository();
             var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/2008/12/05"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("ListDay", data.Values["action"].ToString());
            Assert.AreEqual("2008", data.Values["year"].ToString());
            Assert.AreEqual("12", data.Values["month"].ToString());
            Assert.AreEqual("05", data.Values["day"].ToString());
        }

         /// <summary>
         /// A fourth segment after the date selects the Single action with it as title. The path is
         /// passed to the stub unencoded, so the title "MVC Preview 5" reaches routing with its
         /// spaces as is.
         /// </summary>
         [TestMethod]
        public void PostControllerShouldRoute2_ListYearMonthDayTitle()
        {
            var mockery = new MockRepository();
             var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/2008/12/05/MVC Preview 5"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("Single", data.Values["action"].ToString());
            Assert.AreEqual("2008", data.Values["year"].ToString());
            Assert.AreEqual("12", data.Values["month"].ToString());
            Assert.AreEqual("05", data.Values["day"].ToString());
            Assert.AreEqual("MVC Preview 5", data.Values["title"].ToString());
        }

        /// <summary>
        /// A first segment that names no known controller, such as "/xyzaaa/", must still match and
        /// fall back to Posts.Index. Only controller and action are asserted here; no id or other
        /// value is checked.
        /// </summary>
        [TestMethod]
        public void UnknownControllerShouldRoute2_PostsList()
        {
            var mockery = new MockRepository();
             var routes = new RouteCollection();
             YABE.GlobalApplication.RegisterRoutes(routes);

            HttpContextBase httpContext;
            using (mockery.Record()) { httpContext = mockery.HttpContextFactory("/xyzaaa/"); }
            var data = routes.GetRouteData(httpContext);

            Assert.IsNotNull(data, "No route is found");
            Assert.AreEqual("Posts", data.Values["controller"].ToString());
            Assert.AreEqual("Index", data.Values["action"].ToString());
            
        }
    }
}
