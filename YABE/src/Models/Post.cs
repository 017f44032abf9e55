using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using YABE.Modules.Helpers;
using YABE.Resources;
using YABE.Validators;

namespace YABE.Models
{
    /// <summary>
    /// A blog post, with its comments and its tags (through PostTag).
    /// </summary>
    [Table(Name = "dbo.Posts")]
    public class Post : IRuleEntity
    {
        private EntitySet<Comment> _Comments;
        private EntitySet<PostTag> _PostTags;

        public Post()
        {
            // The callbacks keep each child's Post reference in step with these sets.
            this._Comments = new EntitySet<Comment>(c => c.Post = this, c => c.Post = null);
            this._PostTags = new EntitySet<PostTag>(pt => pt.Post = this, pt => pt.Post = null);
        }

        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int PostID { get; set; }

        [Column(DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
        public string Title { get; set; }

        [Column(DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Body { get; set; }

        [Column(DbType = "NVarChar(MAX)")]
        public string Description { get; set; }

        [Column(DbType = "NVarChar(256)")]
        public string Author { get; set; }

        [Column(DbType = "NVarChar(256)")]
        public string Categories { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime Created { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime Modified { get; set; }

        [Column(DbType = "Bit NOT NULL")]
        public bool IsPublic { get; set; }

        [Column(DbType = "Bit NOT NULL")]
        public bool Syndicated { get; set; }

        [Column(DbType = "Bit NOT NULL")]
        public bool ShowOnFrontPage { get; set; }

        [Column(DbType = "Bit NOT NULL")]
        public bool AllowComments { get; set; }

        [Association(Name = "Post_Comment", Storage = "_Comments", ThisKey = "PostID", OtherKey = "PostID")]
        public EntitySet<Comment> Comments
        {
            get { return this._Comments; }
            set { this._Comments.Assign(value); }
        }

        [Association(Name = "Post_PostTag", Storage = "_PostTags", ThisKey = "PostID", OtherKey = "PostID")]
        public EntitySet<PostTag> PostTags
        {
            get { return this._PostTags; }
            set { this._PostTags.Assign(value); }
        }

        /// <summary>
        /// Absolute address of the post's page: SiteRoot/yyyy/MM/dd/title, month and day in two
        /// digits as the routes require.
        /// </summary>
        public string Url
        {
            get
            {
                return string.Format("{0}/{1:yyyy}/{1:MM}/{1:dd}/{2}", WebHelper.SiteRoot, Created, WebHelper.UrlifyTitle(Title));
            }
        }

        public RuleViolation CheckTitleValidation()
        {
            return string.IsNullOrEmpty(Title) ? new RuleViolation("PostTitleEmpty", Title, ErrorMessages.PostTitleEmpty) : null;
        }

        public RuleViolation CheckBodyValidation()
        {
            return string.IsNullOrEmpty(Body) ? new RuleViolation("PostBodyEmpty", Body, ErrorMessages.PostBodyEmpty) : null;
        }

        /// <summary>
        /// The failing rules, title first; empty when the post is valid.
        /// </summary>
        public List<RuleViolation> GetRuleViolations()
        {
            return new[] { CheckTitleValidation(), CheckBodyValidation() }.Where(v => v != null).ToList();
        }

        /// <summary>
        /// Called by LINQ to SQL before it writes the post: a post that breaks a rule is not saved.
        /// </summary>
        private void OnValidate(ChangeAction action)
        {
            List<RuleViolation> violations = action != ChangeAction.Delete ? GetRuleViolations() : new List<RuleViolation>();
            if (violations.Count > 0)
            {
                throw new BLValidationException(violations);
            }
        }
    }
}
