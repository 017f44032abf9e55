using System;
using System.Linq;
using System.Web;
using System.Web.Routing;
using System.Collections.Generic;
using System.Data.Linq;
using System.Web.Mvc; 

namespace YABE.Models
{
    /// <summary>
    /// Builds the application's URL routes from MVCRoute rows stored in the database.
    /// </summary>
    public class Routing
    {
        public static RouteCollection Routes
        {
            get
            {
                return RouteTable.Routes;
            }
        }

        /// <summary>
        /// Gets the list of routes defined by the users.  This is represented by a LINQ object so only takes 1 trip to the database.  
        /// </summary>
        public static List<MVCRoute> GetConfiguredRoutes()
        {
            // ToList materializes the results before disposal, and each route's MVCRouteParams,
            // read afterwards in SetAppRoutes, are loaded with it.
            using (YabeDataContext context = YabeDataManager.Instance.DataContext)
            {
                DataLoadOptions dlo = new DataLoadOptions();
                dlo.LoadWith<MVCRoute>(r => r.MVCRouteParams);
                context.LoadOptions = dlo;
                // Only active routes are loaded, in ascending routeOrder, because routing matches
                // the first route that fits.
                var routes = (from b in context.MVCRoutes where b.routeIsActive == true orderby b.routeOrder select b).ToList();
                return routes;
            }  //{} disposes of the connection no matter what happens! 
        }

        /// <summary>
        /// Chear the application routes and then calls the SetAppRoutes method
        /// </summary>
        public static void ResetAppRoutes()
        {
            // Clearing first keeps a reload from adding every route a second time.
            Routes.Clear();
            SetAppRoutes();
        }

        /// <summary>
        /// Grap the configured routes and then calls another SetAppRoute's overload passing in the List<> objects
        /// </summary>
        public static void SetAppRoutes()
        {
            List<MVCRoute> configuredRoutes = GetConfiguredRoutes();
            SetAppRoutes(configuredRoutes);
        }

        /// <summary>
        /// This is the main underbelly of the routing system.  It basically sets the various routes. 
        /// </summary>
        public static void SetAppRoutes(List<MVCRoute> configuredRoutes)
        {
            // Routes are added in list order, so routeOrder decides matching precedence.
            foreach(MVCRoute objRoute in configuredRoutes)
            {
                RouteValueDictionary constraints = new RouteValueDictionary();
                RouteValueDictionary routerValue = new RouteValueDictionary();

                foreach (MVCRouteParam objParam in objRoute.MVCRouteParams)
                {
                    // Each parameter becomes a default; Add throws if two parameters share a
                    // paramKey within one route.
                    routerValue.Add(objParam.paramKey, objParam.paramValue);
                    // A constraint is added only when paramConstraint is non-empty, so a missing
                    // constraint leaves that key unrestricted.
                    if (!String.IsNullOrEmpty(objParam.paramConstraint))
                    {
                        constraints.Add(objParam.paramKey, objParam.paramConstraint);
                    }
                }
                // Every configured route is handled by the MVC route handler.
                RouteTable.Routes.Add(new Route(objRoute.routePattern, new MvcRouteHandler()) { Defaults = routerValue, Constraints = constraints });
            }
        }

    }
}
