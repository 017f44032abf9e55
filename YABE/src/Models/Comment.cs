/*
 * Maps a row of the Comments table to an entity for LINQ to SQL and holds the rules a new comment
 * must pass. The Post property keeps both sides of the Post_Comment link in step with Post's
 * Comments set, whose add and remove callbacks call back into this setter. GetRuleViolations runs
 * all five checks and keeps the failures. OnValidate throws them for inserts, so a refused comment
 * is never written. The frequency check looks up the latest comment from ClientIP through
 * commentDL, so ClientIP must be set before the save.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Text.RegularExpressions;
using YABE.Resources;
using YABE.Validators;

namespace YABE.Models
{
    /// <summary>
    /// A reader's comment on a post.
    /// </summary>
    [Table(Name = "dbo.Comments")]
    public class Comment : IRuleEntity
    {
        /// <summary>
        /// The association's Storage names this field, so LINQ to SQL loads and reads the post
        /// through it directly.
        /// </summary>
        private EntityRef<Post> _Post;

        /// <summary>
        /// Where CheckCommentorFrequency finds the address's latest comment; tests put a stub here.
        /// </summary>
        public ICommentDL commentDL = new CommentDL();

        /// <summary>
        /// Generated by the database; AutoSync.OnInsert copies the new value back into the object
        /// after the insert.
        /// </summary>
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int CommentID { get; set; }

        /// <summary>
        /// Kept in step by the Post setter, which copies the post's key here.
        /// </summary>
        [Column(DbType = "Int NOT NULL")]
        public int PostID { get; set; }

        [Column(DbType = "NVarChar(256)")]
        public string Author { get; set; }

        [Column(DbType = "NVarChar(256)")]
        public string Email { get; set; }

        [Column(DbType = "NVarChar(256)")]
        public string Url { get; set; }

        [Column(DbType = "NVarChar(MAX)")]
        public string Comments { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime Created { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime Modified { get; set; }

        /// <summary>
        /// The data tests show GetPostById counting only approved comments, while
        /// GetPostByIdWithUnApprovedComments counts every comment.
        /// </summary>
        [Column(DbType = "Bit NOT NULL")]
        public bool IsApproved { get; set; }

        /// <summary>
        /// The key of the one-comment-a-minute rule.
        /// </summary>
        [Column(DbType = "NVarChar(50)")]
        public string ClientIP { get; set; }

        [Association(Name = "Post_Comment", Storage = "_Post", ThisKey = "PostID", OtherKey = "PostID", IsForeignKey = true)]
        public Post Post
        {
            get { return this._Post.Entity; }
            set
            {
                Post previousValue = this._Post.Entity;
                // Acts only when the post changes or nothing was loaded or assigned yet.
                // Comments.Add below fires the set's callback, which assigns this same post again;
                // this test ends that second call, so the two cannot loop.
                if (previousValue != value || !this._Post.HasLoadedOrAssignedValue)
                {
                    if (previousValue != null)
                    {
                        // The reference is cleared before Remove, so the remove callback's
                        // assignment of null finds nothing left to change.
                        this._Post.Entity = null;
                        previousValue.Comments.Remove(this);
                    }
                    this._Post.Entity = value;
                    if (value != null)
                    {
                        value.Comments.Add(this);
                        // Example: moving a comment from post 3 to post 5 removes it from post 3's
                        // Comments, adds it to post 5's, and sets PostID to 5.
                        this.PostID = value.PostID;
                    }
                }
            }
        }

        public RuleViolation ValidateEmailNotNull()
        {
            // A null e-mail and an empty one both fail.
            return string.IsNullOrEmpty(Email) ? new RuleViolation("EmailNull", Email, ErrorMessages.EmailIsNull) : null;
        }

        /// <summary>
        /// A missing e-mail fails this rule too.
        /// </summary>
        public RuleViolation ValidateEmailFormat()
        {
            return Regex.IsMatch(Email ?? "", @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$") ? null : new RuleViolation("EmailPattern", Email, ErrorMessages.EmailPattern);
        }

        public RuleViolation CheckAuthorNotEmpty()
        {
            return string.IsNullOrEmpty(Author) ? new RuleViolation("AuthorEmpty", Author, ErrorMessages.AuthorEmpty) : null;
        }

        public RuleViolation CheckCommentsNotEmpty()
        {
            return string.IsNullOrEmpty(Comments) ? new RuleViolation("CommentsEmpty", Comments, ErrorMessages.CommentsEmpty) : null;
        }

        /// <summary>
        /// One comment a minute from a client address.
        /// </summary>
        public RuleViolation CheckCommentorFrequency()
        {
            // Reads from the data layer each time the rules run.
            Comment latest = commentDL.GetLatestCommentByCommentor(ClientIP);
            // Example: if the latest comment is 40 seconds old, 40 s < 60 s and the rule fails. An
            // address with no comment passes.
            return latest != null && DateTime.Now - latest.Created < TimeSpan.FromMinutes(1) ? new RuleViolation("FrequentCommentor", ClientIP, ErrorMessages.FrequentCommentor) : null;
        }

        public List<RuleViolation> GetRuleViolations()
        {
            // Every check runs, so one form can return several messages at once, such as
            // AuthorEmpty with EmailPattern. A null e-mail gives both e-mail messages.
            return new[] { ValidateEmailNotNull(), ValidateEmailFormat(), CheckAuthorNotEmpty(), CheckCommentsNotEmpty(), CheckCommentorFrequency() }.Where(v => v != null).ToList();
        }

        /// <summary>
        /// Called by LINQ to SQL before it writes: a new comment that breaks a rule is not saved.
        /// Only inserts are checked, as an approved or changed comment is its address's latest.
        /// </summary>
        private void OnValidate(ChangeAction action)
        {
            List<RuleViolation> violations = action == ChangeAction.Insert ? GetRuleViolations() : new List<RuleViolation>();
            if (violations.Count > 0)
            {
                // PostsController.AddComment catches this and puts each violation into the model
                // state.
                throw new BLValidationException(violations);
            }
        }
    }
}
