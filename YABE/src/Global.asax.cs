/*
 * Builds the MVC route table when the application starts. Routes match in the order they are
 * added. The literal prefixes (Json, Login, tag, Posts, Admin, Feeds, Feed) therefore come before
 * the numeric date patterns, and a final catch-all sends any other path to Posts/Index.
 * Application_Start runs Routing.SetAppRoutes before RegisterRoutes.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Routing;
using System.Web.Mvc;

namespace YABE
{
    // Note: For instructions on enabling IIS6 or IIS7 classic mode, 
    // visit http://go.microsoft.com/?LinkId=9394801

    public class GlobalApplication : System.Web.HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers skip MVC so their own handlers serve them.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.Add(new Route("Json/Posts", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Json", action = "Posts" }) });

            // This must stay above Json/{action}/{id}. Otherwise /Json/Posts/2009 would match that
            // route with action Posts and id 2009, instead of going to PostsYear.
            routes.Add(new Route("Json/Posts/{year}", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Json", action = "PostsYear", year="" }) });

            routes.Add(new Route("Json/Posts/{year}/{month}", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Json", action = "PostsMonth", year = "", month = "" }) });

            routes.Add(new Route("Json/{action}/{id}", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Json", action = "", id = "" }) });

            routes.Add(new Route("Login", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Admin", action = "Login" }) });

            // A bare /tag gives tag "uncategorized".
            routes.Add(new Route("tag/{tag}", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Posts", action = "ListByTag", tag = "uncategorized" }) });

            routes.Add(new Route("Posts/{action}/{id}", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Posts", action = "List", id = "" }) });

            routes.Add(new Route("Admin/{action}/{id}", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Admin", action = "List", id = "" }) });

            // Both /Feeds and /Feed go to FeedsController. With no action segment, rss20 is
            // served.
            routes.Add(new Route("Feeds/{action}", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Feeds", action = "rss20" }) });

            routes.Add(new Route("Feed/{action}", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Feeds", action = "rss20" }) });

            // Routing anchors each constraint to the whole segment, so /2009 gives ListYear and
            // /09 does not match. Literal first segments such as Posts cannot match four digits,
            // so the earlier routes are not shadowed.
            routes.Add(new Route("{year}", new MvcRouteHandler())
            { Constraints = new RouteValueDictionary(new { year = @"\d{4}" }), Defaults = new RouteValueDictionary(new { controller = "Posts", action = "ListYear", year = "" }) });

            // The month must be two digits from 01 to 12. /2009/05 goes to ListMonth, while
            // /2009/5 and /2009/13 fail here and end at the catch-all.
            routes.Add(new Route("{year}/{month}", new MvcRouteHandler())
            { Constraints = new RouteValueDictionary(new { year = @"\d{4}", month = @"0[1-9]|1[012]" }), Defaults = new RouteValueDictionary(new { controller = "Posts", action = "ListMonth", year = "", month = "" }) });

            routes.Add(new Route("{year}/{month}/{day}", new MvcRouteHandler())
            { Constraints = new RouteValueDictionary(new { year = @"\d{4}", month = @"0[1-9]|1[012]", day = @"0[1-9]|[12][0-9]|3[01]" }), Defaults = new RouteValueDictionary(new { controller = "Posts", action = "ListDay", year = "", month = "", day = "" }) });

            // Used for a single post, e.g. /2009/05/14/my-title goes to Single with those four
            // values.
            routes.Add(new Route("{year}/{month}/{day}/{title}", new MvcRouteHandler())
            { Constraints = new RouteValueDictionary(new { year = @"\d{4}", month = @"0[1-9]|1[012]", day = @"0[1-9]|[12][0-9]|3[01]" }), Defaults = new RouteValueDictionary(new { controller = "Posts", action = "Single", year = "", month = "", day = "", title = "" }) });

            routes.Add(new Route("Default.aspx", new MvcRouteHandler())
            { Defaults = new RouteValueDictionary(new { controller = "Posts", action = "List" }) });

            // {*values} matches any path, including the empty one, so this route must stay last or
            // it would hide every route after it.
            routes.MapRoute("UnknownController",
                "{*values}",
            new { controller = "Posts", action = "Index" });

        }

        protected void Application_Start(object sender, EventArgs e)
        {
            // The routes configured in the MVCRoute table come ahead of the built-in ones.
            YABE.Models.Routing.SetAppRoutes();
            // These routes are added after those from SetAppRoutes, so they apply only to paths
            // those earlier routes do not take.
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
