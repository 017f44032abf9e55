/*
 * Contract for comment data access: reading comments by post, commenter IP or email, adding them
 * to a post, and approving, unapproving or deleting them.
 */
using System;
using System.Data.Linq;

using System.Collections.Generic;

using YABE.Models;

namespace YABE.Models
{
    public interface ICommentDL
    {
        List<Comment> GetCommentsByPostID(Int32 PostID);
        List<Comment> GetCommentsByPost(Post post);
        void AddCommentToPost(Post post, Comment comment);
        void ApproveComment(Comment comment);
        void UnApproveComment(Comment comment);
        void DeleteComment(Comment comment);

        List<Comment> GetCommentsByUserIP(string UserIP);
        List<Comment> GetCommentsByUserEmail(string UserEmail);

        /// <summary>
        /// Takes the commenter's IP address as its lookup key.
        /// </summary>
        Comment GetLatestCommentByCommentor(string UserIP);

    }
}
