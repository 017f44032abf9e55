/*
 * Maps the Tags table and the PostTags join table. A post's tags are the Tag reached through each
 * of its PostTag rows. PostTag.Post keeps a row in step with its post's PostTags set, in the same
 * way Comment.Post does for comments. Tag keeps no set of its rows, so the link is followed only
 * from the post side.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace YABE.Models
{
    /// <summary>
    /// A tag name; posts carry tags through PostTag rows.
    /// </summary>
    [Table(Name = "dbo.Tags")]
    public class Tag
    {
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int TagID { get; set; }

        /// <summary>
        /// The name shown in tag lists.
        /// </summary>
        [Column(DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
        public string TagName { get; set; }
    }

    /// <summary>
    /// Joins one post to one tag.
    /// </summary>
    [Table(Name = "dbo.PostTags")]
    public class PostTag
    {
        /// <summary>
        /// Filled through the Storage named in the Post_PostTag association.
        /// </summary>
        private EntityRef<Post> _Post;
        private EntityRef<Tag> _Tag;

        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int PostTagID { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int PostID { get; set; }

        [Column(DbType = "Int NOT NULL")]
        public int TagID { get; set; }

        /// <summary>
        /// The child side of Tag_PostTag, holding TagID.
        /// </summary>
        [Association(Name = "Tag_PostTag", Storage = "_Tag", ThisKey = "TagID", OtherKey = "TagID", IsForeignKey = true)]
        public Tag Tag
        {
            get { return this._Tag.Entity; }
            // Tag has no collection of PostTag rows, so this setter has no other side to update.
            set { this._Tag.Entity = value; }
        }

        /// <summary>
        /// A row taken out of its post's PostTags is deleted (DeleteOnNull), not left without a post.
        /// </summary>
        [Association(Name = "Post_PostTag", Storage = "_Post", ThisKey = "PostID", OtherKey = "PostID", IsForeignKey = true, DeleteOnNull = true)]
        public Post Post
        {
            get { return this._Post.Entity; }
            set
            {
                Post previousValue = this._Post.Entity;
                // Same guard as in Comment.Post: the PostTags.Add callback assigns this post
                // again, and this test ends that call.
                if (previousValue != value || !this._Post.HasLoadedOrAssignedValue)
                {
                    if (previousValue != null)
                    {
                        // Cleared first, so the remove callback's assignment of null changes
                        // nothing further.
                        this._Post.Entity = null;
                        previousValue.PostTags.Remove(this);
                    }
                    this._Post.Entity = value;
                    if (value != null)
                    {
                        value.PostTags.Add(this);
                        // Example: putting the row under post 7 adds it to post 7's PostTags and
                        // sets PostID to 7.
                        this.PostID = value.PostID;
                    }
                }
            }
        }
    }
}
