/*
 * Reads and writes blog posts and their comments through LINQ to SQL. Each method takes a data
 * context from YabeDataManager.Instance.DataContext and disposes it at the end of its using block,
 * so no state is kept in the class between calls. The read methods that return posts turn off
 * deferred loading and set load options that fetch comments, post-tag links and their tags in the
 * same query, so the returned objects still carry that data after the context is gone. The write
 * methods stage inserts, updates or deletes, then submit them with ContinueOnConflict and retry
 * once after resolving conflicts in favour of this context's values.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace YABE.Models
{
    public class PostDL : IPostDL
    {
        /// <summary>
        /// Groups posts by the first day of their creation month and returns one DateTime per
        /// group, so a post created on day 3 and another on day 20 of the same month give a single
        /// entry dated day 1 of that month. The query sets no order.
        /// </summary>
        public List<DateTime> GetPostMonths()
        {
            List<DateTime> items;
            using (var dc = YabeDataManager.Instance.DataContext)
            {

                var q = dc.Posts.GroupBy(p => new
                    {
                        PostMonth = new DateTime(
                        p.Created.Year,
                        p.Created.Month, 1)
                    }).Select(g => g.Key.PostMonth);
                // ToList runs the query here, inside the using block, because the context is
                // disposed once the block ends.
                items = q.ToList();
            }

            return items;

        }

        /// <summary>
        /// Returns at most numberPosts posts, newest Created first, each with approved comments and
        /// tags loaded.
        /// </summary>
        public List<Post> GetRecentPosts(int numberPosts)
        {
            List<Post> items;
            using (var dc = YabeDataManager.Instance.DataContext)
            { 
                // With deferred loading off, only the associations named in the load options are
                // filled, and nothing is fetched lazily after the context is disposed.
                dc.DeferredLoadingEnabled = false;
                DataLoadOptions dlo = new DataLoadOptions();
                dlo.LoadWith<Post>(p => p.Comments);
                // AssociateWith narrows the loaded Comments collection to approved comments. The
                // post itself is still returned when it has none.
                dlo.AssociateWith<Post>(p => p.Comments.Where(c => c.IsApproved == true));
                dlo.LoadWith<Post>(p => p.PostTags);
                // Loading Tag through each PostTag lets callers read tag names without another
                // query.
                dlo.LoadWith<PostTag>(pt => pt.Tag);
                dc.LoadOptions = dlo;

                var q = dc.Posts.OrderByDescending(p => p.Created).Take(numberPosts);

                items = q.ToList();
            }
            return items;

        }

        /// <summary>
        /// Returns every post in no set order, with the same eager loading as GetRecentPosts.
        /// </summary>
        public List<Post> GetPosts()
        {

            List<Post> posts;
            using (var dc = YabeDataManager.Instance.DataContext)
            {
                dc.DeferredLoadingEnabled = false;
                DataLoadOptions dlo = new DataLoadOptions();
                dlo.LoadWith<Post>(p => p.Comments);
                dlo.AssociateWith<Post>(p => p.Comments.Where(c => c.IsApproved == true));
                dlo.LoadWith<Post>(p => p.PostTags);
                dlo.LoadWith<PostTag>(pt => pt.Tag);
                dc.LoadOptions = dlo;

                posts = dc.Posts.ToList();
            }

            return posts;
        }

        /// <summary>
        /// Filters on the year part of Created only, so every month of that year is included.
        /// </summary>
        public List<Post> GetPosts(int year)
        {

            List<Post> items;
            using (var dc = YabeDataManager.Instance.DataContext)
            {
                dc.DeferredLoadingEnabled = false;
                DataLoadOptions dlo = new DataLoadOptions();
                dlo.LoadWith<Post>(p => p.Comments);
                dlo.AssociateWith<Post>(p => p.Comments.Where(c => c.IsApproved == true));
                dlo.LoadWith<Post>(p => p.PostTags);
                dlo.LoadWith<PostTag>(pt => pt.Tag);
                dc.LoadOptions = dlo;

                var q = dc.Posts.Where(s => s.Created.Year == year);
                items = q.ToList();
            }

            return items;
        }

        /// <summary>
        /// Year and month must both match, so for example month 2 alone would otherwise mix several
        /// years.
        /// </summary>
        public List<Post> GetPosts(int year, int month)
        {
            List<Post> items;
            using (var dc = YabeDataManager.Instance.DataContext)
            {
                dc.DeferredLoadingEnabled = false;
                DataLoadOptions dlo = new DataLoadOptions();
                dlo.LoadWith<Post>(p => p.Comments);
                dlo.AssociateWith<Post>(p => p.Comments.Where(c => c.IsApproved == true));
                dlo.LoadWith<Post>(p => p.PostTags);
                dlo.LoadWith<PostTag>(pt => pt.Tag);
                dc.LoadOptions = dlo;

                var q = dc.Posts.Where(s => s.Created.Year == year && s.Created.Month == month);
                items = q.ToList();
            }

            return items;
        }

        /// <summary>
        /// Matches posts created on one calendar day, whatever their time of day.
        /// </summary>
        public List<Post> GetPosts(int year, int month, int day)
        {

            List<Post> items;
            using (var dc = YabeDataManager.Instance.DataContext)
            {
                dc.DeferredLoadingEnabled = false;
                DataLoadOptions dlo = new DataLoadOptions();
                dlo.LoadWith<Post>(p => p.Comments);
                dlo.AssociateWith<Post>(p => p.Comments.Where(c => c.IsApproved == true));
                dlo.LoadWith<Post>(p => p.PostTags);
                dlo.LoadWith<PostTag>(pt => pt.Tag);
                dc.LoadOptions = dlo;

                var q = dc.Posts.Where(s => s.Created.Year == year && s.Created.Month == month && s.Created.Day == day);
                items = q.ToList();
            }

            return items;

        }

        /// <summary>
        /// Finds a post by its creation date and a title slug. The stored title has spaces replaced
        /// by hyphens and both sides are lowercased, so a title "My First Post" matches
        /// "my-first-post". Single throws when no post matches or when more than one matches.
        /// </summary>
        public Post GetPost(int year, int month, int day, string title)
        {
            Post post;
            using (YabeDataContext dc = YabeDataManager.Instance.DataContext)
            {
                dc.DeferredLoadingEnabled = false;
                DataLoadOptions dlo = new DataLoadOptions();
                dlo.LoadWith<Post>(p => p.Comments);
                dlo.AssociateWith<Post>(p => p.Comments.Where(c => c.IsApproved == true));
                dlo.LoadWith<Post>(p => p.PostTags);
                dlo.LoadWith<PostTag>(pt => pt.Tag);
                dc.LoadOptions = dlo;

                var q = dc.Posts.Where(s => s.Created.Year == year && s.Created.Month == month && s.Created.Day == day && s.Title.Replace(' ', '-').ToLower() == title.ToLower());
                post = q.Single<Post>();

            }
            return post;

        }
        /// <summary>
        /// Single throws InvalidOperationException when no post has this id.
        /// </summary>
        public Post GetPostById(int id)
        {
            Post post;
            using (var dc = YabeDataManager.Instance.DataContext)
            {
                dc.DeferredLoadingEnabled = false;
                DataLoadOptions dlo = new DataLoadOptions();
                dlo.LoadWith<Post>(p => p.Comments);
                dlo.AssociateWith<Post>(p => p.Comments.Where(c => c.IsApproved == true));
                dlo.LoadWith<Post>(p => p.PostTags);
                dlo.LoadWith<PostTag>(pt => pt.Tag);
                dc.LoadOptions = dlo;

                var q = dc.Posts.Where(s => s.PostID == id);
                post = q.Single<Post>();
            }
            return post;
        }
        /// <summary>
        /// Same as GetPostById but without the AssociateWith filter, so every comment of the post
        /// is loaded, approved or not.
        /// </summary>
        public Post GetPostByIdWithUnApprovedComments(int id)
        {
            Post post;
            using (var dc = YabeDataManager.Instance.DataContext)
            {
                dc.DeferredLoadingEnabled = false;
                DataLoadOptions dlo = new DataLoadOptions();
                dlo.LoadWith<Post>(p => p.Comments);
                dlo.LoadWith<Post>(p => p.PostTags);
                dlo.LoadWith<PostTag>(pt => pt.Tag);
                dc.LoadOptions = dlo;

                var q = dc.Posts.Where(s => s.PostID == id);
                post = q.Single<Post>();

            }
            return post;
        }

        public List<Post> GetPostsByTag(string tag)
        {
            List<Post> items;
            // A null tag selects posts that have no tag links at all, not posts with every tag.
            if (tag == null)
            {
                using (var dc = YabeDataManager.Instance.DataContext)
                {
                    dc.DeferredLoadingEnabled = false;
                    DataLoadOptions dlo = new DataLoadOptions();
                    dlo.LoadWith<Post>(p => p.Comments);
                    dlo.AssociateWith<Post>(p => p.Comments.Where(c => c.IsApproved == true));
                    dlo.LoadWith<Post>(p => p.PostTags);
                    dlo.LoadWith<PostTag>(pt => pt.Tag);
                    dc.LoadOptions = dlo;

                    var q = dc.Posts.Where(s => s.PostTags == null || s.PostTags.Count == 0);
                    items = q.ToList();
                }

            }
            else
            {
                using (var dc = YabeDataManager.Instance.DataContext)
                {
                    dc.DeferredLoadingEnabled = false;
                    DataLoadOptions dlo = new DataLoadOptions();
                    dlo.LoadWith<Post>(p => p.Comments);
                    dlo.AssociateWith<Post>(p => p.Comments.Where(c => c.IsApproved == true));
                    dlo.LoadWith<Post>(p => p.PostTags);
                    dlo.LoadWith<PostTag>(pt => pt.Tag);
                    dc.LoadOptions = dlo;

                    // Tag names are compared trimmed and case-insensitively on the search side
                    // only.
                    var q = dc.Posts.Where(s => s.PostTags.Any(pt => pt.Tag.TagName.ToLower() == tag.Trim().ToLower()));

                    items = q.ToList();
                }
            }

            return items;
        }


        /// <summary>
        /// Inserts or updates each given post by PostID, then submits all staged changes in one
        /// call after the loop. New posts copy Created and Modified from the input. Existing posts
        /// keep their stored Created and get Modified set to the current time. Both paths force
        /// IsPublic, ShowOnFrontPage and AllowComments to true. Tags are not touched.
        /// </summary>
        public void SavePosts(IList<Post> posts)
        {
            using (YabeDataContext context = YabeDataManager.Instance.DataContext)
            {
                Post post;
                foreach (Post postItem in posts)
                {
                    // One lookup per item. SingleOrDefault returns null for an unknown id, which
                    // sends the item down the insert path.
                    post = context.Posts.SingleOrDefault(c => c.PostID == postItem.PostID);
                    if (post == null)
                    {
                        post = new Post
                        {
                            Author = postItem.Author,
                            Title = postItem.Title,
                            Description = postItem.Description,
                            Body = postItem.Body,
                            Created = postItem.Created,
                            Modified = postItem.Modified,
                            IsPublic = true,
                            ShowOnFrontPage = true,
                            AllowComments = true

                        };
                        context.Posts.InsertOnSubmit(post);
                    }
                    else
                    {
                        post.Author = postItem.Author;
                        post.Title = postItem.Title;
                        post.Description = postItem.Description;
                        post.Body = postItem.Body;
                        post.Modified = DateTime.Now;
                        post.IsPublic = true;
                        post.ShowOnFrontPage = true;
                        post.AllowComments = true;

                    }
                }
                try
                {
                    // ContinueOnConflict attempts every change and reports all conflicts together
                    // instead of stopping at the first.
                    context.SubmitChanges(ConflictMode.ContinueOnConflict);
                }
                catch (ChangeConflictException)
                {
                    // Conflicts are resolved keeping this context's values, which are then
                    // submitted again.
                    context.ChangeConflicts.ResolveAll(RefreshMode.KeepCurrentValues);
                    // This second submit uses the default conflict mode. If it conflicts again,
                    // the exception propagates to the caller.
                    context.SubmitChanges();
                }

                return;
            }

        }

        /// <summary>
        /// Copies every editable field from post onto the stored row and replaces its tag links
        /// with one link per entry in tags. An empty tags list leaves the post with no tags.
        /// </summary>
        public void UpdatePost(Post post, IList<Tag> tags)
        {
            using (YabeDataContext context = YabeDataManager.Instance.DataContext)
            {
                // The stored PostTags must load for Clear below to remove them.
                context.DeferredLoadingEnabled = true;
                // If no row has this id, p is null and the assignments below throw
                // NullReferenceException.
                Post p = context.Posts.SingleOrDefault(c => c.PostID == post.PostID);
                p.AllowComments = post.AllowComments;
                p.Author = post.Author;
                p.Body = post.Body;
                p.Categories = post.Categories;
                p.Created = post.Created;
                p.Description = post.Description;
                p.IsPublic = post.IsPublic;
                p.Modified = post.Modified;
                // Removing the existing links before adding the new ones means tags that are no
                // longer listed are dropped, not kept alongside the new ones.
                p.PostTags.Clear();
                p.ShowOnFrontPage = post.ShowOnFrontPage;
                p.Syndicated = post.Syndicated;
                p.Title = post.Title;
                foreach (Tag t in tags)
                {
                    // Only TagID is set here. The post side of the link comes from adding it to
                    // p.PostTags.
                    PostTag postTag = new PostTag();
                    postTag.TagID = t.TagID;
                    p.PostTags.Add(postTag);
                }

                try
                {
                    context.SubmitChanges(ConflictMode.ContinueOnConflict);
                }
                catch (ChangeConflictException)
                {
                    context.ChangeConflicts.ResolveAll(RefreshMode.KeepCurrentValues);
                    context.SubmitChanges();
                }

                return;
            }
        }

        /// <summary>
        /// When no post has this PostID, the given object itself is inserted together with a link
        /// for each tag. Otherwise the stored post is updated in the same way as in SavePosts, and
        /// tags is ignored.
        /// </summary>
        public void AddPost(Post post, IList<Tag> tags)
        {

            using (YabeDataContext context = YabeDataManager.Instance.DataContext)
            {
                Post p = context.Posts.SingleOrDefault(c => c.PostID == post.PostID);
                if (p == null)
                {
                    // The caller's instance becomes the inserted entity, so it is now tracked by
                    // this context.
                    p = post;
                    foreach (Tag t in tags)
                    {
                        PostTag postTag = new PostTag();
                        postTag.TagID = t.TagID;
                        p.PostTags.Add(postTag);

                    }
                    context.Posts.InsertOnSubmit(p);

                }
                else
                {
                    // Existing post: its tags and Created stay as they are, Modified becomes the
                    // current time, and the three flags are forced to true.
                    p.Author = post.Author;
                    p.Title = post.Title;
                    p.Description = post.Description;
                    p.Body = post.Body;
                    p.Modified = DateTime.Now;
                    p.IsPublic = true;
                    p.ShowOnFrontPage = true;
                    p.AllowComments = true;
                }

                try
                {
                    context.SubmitChanges(ConflictMode.ContinueOnConflict);
                }
                catch (ChangeConflictException)
                {
                    context.ChangeConflicts.ResolveAll(RefreshMode.KeepCurrentValues);
                    context.SubmitChanges();
                }

                return;
            }
        }


        /// <summary>
        /// Deletes the post with this id. An unknown id stages nothing, so the submit below has no
        /// changes to send.
        /// </summary>
        public void DeletePost(int id)
        {

            using (YabeDataContext context = YabeDataManager.Instance.DataContext)
            {
                Post post = context.Posts.SingleOrDefault(c => c.PostID == id);
                if (post != null)
                {
                    context.Posts.DeleteOnSubmit(post);
                }
                try
                {
                    context.SubmitChanges(ConflictMode.ContinueOnConflict);
                }
                catch (ChangeConflictException)
                {
                    context.ChangeConflicts.ResolveAll(RefreshMode.KeepCurrentValues);
                    context.SubmitChanges();
                }

                return;
            }
        }
        /// <summary>
        /// Inserts one comment for PostID from the given values. IsApproved is stored as passed.
        /// Most post readers here load only approved comments, so an unapproved comment shows up
        /// only through GetPostByIdWithUnApprovedComments.
        /// </summary>
        public void AddComment(int PostID, string Author, string Email, string Url, string Comments, DateTime Created, bool IsApproved, string ClientIP, DateTime Modified)
        {
            using (YabeDataContext context = YabeDataManager.Instance.DataContext)
            {
                Comment comment = new Comment();
                comment.PostID = PostID;
                comment.Author = Author;
                comment.Email = Email;
                comment.Url = Url;
                comment.Comments = Comments;
                comment.IsApproved = IsApproved;
                comment.ClientIP = ClientIP;
                comment.Modified = Modified;
                comment.Created = Created;
                // The insert is only staged here. It reaches the database at SubmitChanges below.
                context.Comments.InsertOnSubmit(comment);
                try
                {
                    context.SubmitChanges(ConflictMode.ContinueOnConflict);
                }
                catch (ChangeConflictException)
                {
                    context.ChangeConflicts.ResolveAll(RefreshMode.KeepCurrentValues);
                    context.SubmitChanges();
                }
            }
        }
    }
}
