/*
 * Contract for post data access: listing posts overall, recently, by date or by tag, fetching
 * single posts, saving, adding, updating or deleting them, and adding a comment by post ID.
 */
using System;

using System.Data.Linq;

using System.Collections.Generic;

using YABE.Models;

namespace YABE.Models
{
    public interface IPostDL
    {
        List<DateTime> GetPostMonths();
        List<Post> GetRecentPosts(int numberPosts);

        List<Post> GetPosts();
        /// <summary>
        /// The date overloads narrow the listing from year to month to day.
        /// </summary>
        List<Post> GetPosts(int year);
        List<Post> GetPosts(int year, int month);
        List<Post> GetPosts(int year, int month, int day);


        /// <summary>
        /// Retrieves a single post.
        /// </summary>
        Post GetPost(int year, int month, int day, string title);
        Post GetPostById(int id);
        Post GetPostByIdWithUnApprovedComments(int id);

        List<Post> GetPostsByTag(string tag);

        void SavePosts(IList<Post> posts);
        /// <summary>
        /// Tags travel alongside the post for both adding and updating.
        /// </summary>
        void AddPost(Post post, IList<Tag> tags);
        void UpdatePost(Post post, IList<Tag> tags);
        void DeletePost(int id);

        void AddComment(Int32 PostID, string Author, string Email, string Url, string Comments, DateTime Created, Boolean IsApproved, string ClientIP, DateTime Modified);
    }
}
