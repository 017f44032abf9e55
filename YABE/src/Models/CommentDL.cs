using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Data.SqlTypes;

namespace YABE.Models
{
    public class CommentDL : ICommentDL
    {

        #region ICommentDL Members
        ///<summary> execute look-up for comments by posting id returns List.</summary>
        public List<Comment> GetCommentsByPostID(int PostID)
        {

            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {
                // ToList runs the query while the data context is still open; a deferred query
                // returned from here would run after the context is disposed.
                List<Comment> comments = datacontext.Comments.Where(c => c.PostID == PostID).ToList();
                return comments;
            }
        }


        ///<summary> execute look-up for comments by Post returns List.</summary>
        public List<Comment> GetCommentsByPost(Post post)
        {

            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {
                // Comparing entities is translated to a comparison of their keys, so the passed
                // Post only needs its key set.
                List<Comment> comments = datacontext.Comments.Where(c => c.Post == post).ToList();
                return comments;
            }
        }


        ///<summary> adds comment to a Post. throws exception if the post does not exist in DB.</summary>
        public void AddCommentToPost(Post post, Comment comment)
        {

            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {

                // Throws if the post is not in the database, before any change is tracked.
                // Only the key is read: a loaded copy of the post would hold its key, and Attach
                // below would then throw DuplicateKeyException.
                var dbpost = datacontext.Posts.Where(p => p == post).Select(p => (int?)p.PostID).SingleOrDefault();
                if (null == dbpost)
                {
                    throw new Exception("This post does not exist");
                }

                datacontext.Posts.Attach(post);
                try
                {
                    post.Comments.Add(comment);
                    // ContinueOnConflict tries every pending change and reports all conflicts
                    // together. They are then resolved keeping this call's values, which are
                    // submitted again.
                    datacontext.SubmitChanges(ConflictMode.ContinueOnConflict);
                }
                catch (ChangeConflictException)
                {
                    datacontext.ChangeConflicts.ResolveAll(RefreshMode.KeepCurrentValues);
                    datacontext.SubmitChanges();
                }
            }
        }


        ///<summary> Flags a comment for Approval. </summary>
        public void ApproveComment(Comment comment)
        {
            CommentApproval(comment, true);
        }


        ///<summary> Flags a Comment for Approval/UnApproval. </summary>
        private void CommentApproval(Comment comment, bool Approval)
        {
            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {


                // Throws if the comment is not stored. Approve and unapprove both go through here
                // and differ only in the flag written. Only the key is read, as in AddCommentToPost.
                var dbcomment = datacontext.Comments.Where(c => c == comment).Select(c => (int?)c.CommentID).SingleOrDefault();
                if (null == dbcomment)
                {
                    throw new Exception("This comment does not exist");
                }

                datacontext.Comments.Attach(comment);
                try
                {
                    comment.IsApproved = Approval;
                    datacontext.SubmitChanges(ConflictMode.ContinueOnConflict);
                }
                catch (ChangeConflictException)
                {
                    datacontext.ChangeConflicts.ResolveAll(RefreshMode.KeepCurrentValues);
                    datacontext.SubmitChanges();
                }
            }
        }

        ///<summary> Flags a comment for UnApproval. </summary>
        public void UnApproveComment(Comment comment)
        {
            CommentApproval(comment, false);
        }

        ///<summary> Delete the provided comment. </summary>
        public void DeleteComment(Comment comment)
        {
            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {


                var dbcomment = datacontext.Comments.Where(c => c == comment).Select(c => (int?)c.CommentID).SingleOrDefault();
                if (null == dbcomment)
                {
                    throw new Exception("This comment does not exist");
                }

                datacontext.Comments.Attach(comment);
                try
                {
                    // The comment must be attached to this context before DeleteOnSubmit can
                    // remove it.
                    datacontext.Comments.DeleteOnSubmit(comment);
                    datacontext.SubmitChanges(ConflictMode.ContinueOnConflict);
                }
                catch (ChangeConflictException)
                {
                    datacontext.ChangeConflicts.ResolveAll(RefreshMode.KeepCurrentValues);
                    datacontext.SubmitChanges();
                }
            }
        }


        ///<summary> execute look-up for comments by User IP. Returns List.</summary>
        public List<Comment> GetCommentsByUserIP(string UserIP)
        {

            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {
                List<Comment> comments = datacontext.Comments.Where(c => c.ClientIP == UserIP).ToList();
                return comments;
            }
        }


        ///<summary> execute look-up for comments by User email. Returns List. </summary>
        public List<Comment> GetCommentsByUserEmail(string UserEmail)
        {

            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {
                List<Comment> comments = datacontext.Comments.Where(c => c.Email.Trim().ToLower() == UserEmail.Trim().ToLower()).ToList();
                return comments;
            }
        }


        ///<summary> Method retrieves the latest comment by a commenter. </summary>
        public Comment GetLatestCommentByCommentor(string UserIP)
        {
            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {
                IQueryable<Comment> comments = datacontext.Comments.Where(c => c.ClientIP == UserIP);
                // Returns the newest comment from this address by Created, or null if the address
                // has none.
                Comment comment= comments.OrderByDescending(c => c.Created).FirstOrDefault();
                return comment;
            }
        }

        #endregion
    }
}
