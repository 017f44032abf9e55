/*
 * Maps rows of the database view dbo.vwTagCounts to objects through LINQ to SQL attributes,
 * filling Tag and TagCount from its columns. TagSize has no column mapping, so callers set it
 * after loading, and Url joins the site root with the tag.
 */
using System.Web;
using System.Data.Linq.Mapping;
using YABE.Modules.Helpers;

namespace YABE.Models
{
    [Table(Name = "dbo.vwTagCounts")]
    public class vwTagCount
    {
        private string _Tag;
        private int? _TagCount;
        /// <summary>
        /// Not loaded from the view, so it stays 0 until a caller assigns it.
        /// </summary>
        private int _TagSize;

        public vwTagCount()
        {
        }

        [Column(Storage = "_Tag", DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
        public string Tag
        {
            get
            {
                return this._Tag;
            }
            set
            {
                if ((this._Tag != value))
                {
                    this._Tag = value;
                }
            }
        }

        /// <summary>
        /// Nullable because the column allows NULL, which maps to null rather than 0.
        /// </summary>
        [Column(Storage = "_TagCount", DbType = "Int")]
        public int? TagCount
        {
            get
            {
                return this._TagCount;
            }
            set
            {
                if ((this._TagCount != value))
                {
                    this._TagCount = value;
                }
            }
        }

        public int TagSize
        {
            get { return _TagSize; }
            set { _TagSize = value; }
        }
        public string Url {
            get
            {
                // Tag is escaped, so a tag with spaces, slashes or other reserved characters (such
                // as "c#") still leads to its own page.
                return string.Format("{0}/tag/{1}", WebHelper.SiteRoot, System.Uri.EscapeDataString(this.Tag));
            }
        }
    }
}
