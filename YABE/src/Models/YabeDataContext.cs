/*
 * Sets up a LINQ to SQL DataContext over the Yabe database with typed tables for posts, tags,
 * comments, links and routes. Query helpers filter the mapped Post and MVCRoute tables. They run
 * immediately through ToList or Single, so callers get materialized results and not deferred
 * queries.
 */
using System.Linq;
using System.Data.Linq;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Configuration;

namespace YABE.Models {
    [Database(Name = "Yabe")]
    public class YabeDataContext : DataContext {
        /// <summary>
        /// One attribute mapping source is shared by all instances, so the attribute metadata is
        /// read once rather than per context.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();

        #region Posts

        public List<Post> GetPosts() {
            return Posts.ToList();
        }

        public List<Post> GetPosts(int year) {
            return Posts.Where(s => s.Created.Year == year).ToList();
        }

        public List<Post> GetPosts(int year, int month) {
            return Posts.Where(s => s.Created.Year == year && s.Created.Month == month).ToList();
        }

        public List<Post> GetPosts(int year, int month, int day) {
            return Posts.Where(s => s.Created.Year == year && s.Created.Month == month && s.Created.Day == day).ToList();
        }

        /// <summary>
        /// Single throws if no post or more than one post matches. Titles are compared with spaces
        /// turned into hyphens and both sides lowercased, so "Hello World" matches the slug
        /// "hello-world".
        /// </summary>
        public Post GetPost(int year, int month, int day, string title) {
            return Posts.Single(s => s.Created.Year == year &&
                                     s.Created.Month == month &&
                                     s.Created.Day == day &&
                                     s.Title.Replace(' ', '-').ToLower() == title.ToLower()
                );
        }

        /// <summary>
        /// SubmitChanges runs at once and sends every pending change tracked by this context, not
        /// only the new post.
        /// </summary>
        public void AddPost(Post p) {
            Posts.InsertOnSubmit(p);
            SubmitChanges();
        }

        #endregion

        #region MVCRoutes

        /// <summary>
        /// Returns the rows whose routeIsActive equals isActive, with the lowest routeOrder first.
        /// </summary>
        public List<MVCRoute> GetMVCRouter(bool isActive) {
            // ToList runs the query at once; the ordering is applied in the database query.
            return MVCRoutes.Where(b => b.routeIsActive == isActive)
                            .OrderBy(b=>b.routeOrder)
                            .ToList();
        }

        #endregion


        #region Constructor & Construction overloads

        /// <summary>
        /// Reads the YabeConnectionString entry; if it is absent the indexer returns null and
        /// reading ConnectionString throws NullReferenceException.
        /// </summary>
        public YabeDataContext()
            : base(ConfigurationManager.ConnectionStrings["YabeConnectionString"].ConnectionString, mappingSource) {
        }

        public YabeDataContext(string connection)
            : base(connection, mappingSource) {
        }

        public YabeDataContext(System.Data.IDbConnection connection)
            : base(connection, mappingSource) {
        }

        /// <summary>
        /// The mappingSource parameter hides the static field, so these two overloads use the
        /// caller's mapping.
        /// </summary>
        public YabeDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource)
            : base(connection, mappingSource) {
        }

        public YabeDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource)
            : base(connection, mappingSource) {
        }

        #endregion


        #region Tables

        /// <summary>
        /// GetTable returns this context's table for the entity type; queries on it go through this
        /// context's connection and change tracking.
        /// </summary>
        public Table<MVCRoute> MVCRoutes {
            get { return this.GetTable<MVCRoute>(); }
        }

        public Table<MVCRouteParam> MVCRouteParams {
            get { return this.GetTable<MVCRouteParam>(); }
        }

        public Table<Post> Posts {
            get { return this.GetTable<Post>(); }
        }

        public Table<Tag> Tags {
            get { return this.GetTable<Tag>(); }
        }

        public Table<PostTag> PostTags {
            get { return this.GetTable<PostTag>(); }
        }

        public Table<vwTagCount> vwTagCounts {
            get { return this.GetTable<vwTagCount>(); }
        }

        public Table<BlogRoll> BlogRolls {
            get { return this.GetTable<BlogRoll>(); }
        }

        public Table<Link> Links {
            get { return this.GetTable<Link>(); }
        }

        public Table<Comment> Comments {
            get { return this.GetTable<Comment>(); }
        }

        #endregion
    }
}
