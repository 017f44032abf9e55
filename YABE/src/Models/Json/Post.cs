/*
 * Copies a YABE.Models.Post into a separate object of plain get/set properties in the Json
 * namespace. The constructor copies eleven fields one by one and keeps no reference to the source
 * post, so later edits to either object do not reach the other. Url, DeleteUrl and EditUrl are not
 * set by the constructor and stay null until a caller assigns them.
 */
using YABE.Validators;

namespace YABE.Models.Json
{
    public class Post
    {
        #region Helper Variables
        /// <summary>
        /// Backing fields with no logic in their accessors; each one is read and written only
        /// through the matching property below.
        /// </summary>
        private int _PostID;
        private string _Body;
        private System.DateTime _Created;
        private string _Description;
        private string _Title;
        private string _Categories;
        private string _Author;
        private bool _IsPublic;
        private bool _Syndicated;
        private bool _ShowOnFrontPage;
        private bool _AllowComments;
        private string _Url;
        private string _DeleteUrl;
        private string _EditUrl;
        #endregion

        public int PostID { get { return _PostID; } set { _PostID = value; } }
        public string Body { get { return _Body; } set { _Body = value; } }
        public System.DateTime Created { get { return _Created; } set { _Created = value; } }
        public string Description { get { return _Description; } set { _Description = value; } }
        public string Title { get { return _Title; } set { _Title = value; } }
        public string Categories { get { return _Categories; } set { _Categories = value; } }
        public string Author { get { return _Author; } set { _Author = value; } }
        public bool IsPublic { get { return _IsPublic; } set { _IsPublic = value; } }
        public bool Syndicated { get { return _Syndicated; } set { _Syndicated = value; } }
        public bool ShowOnFrontPage { get { return _ShowOnFrontPage; } set { _ShowOnFrontPage = value; } }
        public bool AllowComments { get { return _AllowComments; } set { _AllowComments = value; } }
        /// <summary>
        /// These three link properties have no source in the model post and are only filled if the
        /// caller sets them after construction.
        /// </summary>
        public string Url { get { return _Url; } set { _Url = value; } }
        public string DeleteUrl { get { return _DeleteUrl; } set { _DeleteUrl = value; } }
        public string EditUrl { get { return _EditUrl; } set { _EditUrl = value; } }

        /// <summary>
        /// This is the only constructor, so an instance always starts from a model post; passing
        /// null throws NullReferenceException on the first property read.
        /// </summary>
        public Post(YABE.Models.Post post)
        {
            PostID = post.PostID;
            Body = post.Body;
            Created = post.Created;
            Description = post.Description;
            Title = post.Title;
            Categories = post.Categories;
            Author = post.Author;
            IsPublic = post.IsPublic;
            Syndicated = post.Syndicated;
            ShowOnFrontPage = post.ShowOnFrontPage;
            AllowComments = post.AllowComments;

        }
    }
}
