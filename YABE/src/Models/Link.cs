/*
 * Two plain LINQ to SQL entities for the sidebar: Link rows and BlogRoll rows. Each has a key the
 * database generates and copies back on insert. Neither has associations or rules of its own.
 */
using System;
using System.Data.Linq.Mapping;

namespace YABE.Models
{
    /// <summary>
    /// A link shown in the sidebar, newest first by LinkDate.
    /// </summary>
    [Table(Name = "dbo.Links")]
    public class Link
    {
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int LinkID { get; set; }

        /// <summary>
        /// Declared not null in both the column type and CanBeNull.
        /// </summary>
        [Column(DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
        public string Title { get; set; }

        [Column(DbType = "NVarChar(512) NOT NULL", CanBeNull = false)]
        public string Url { get; set; }

        [Column(DbType = "DateTime NOT NULL")]
        public DateTime LinkDate { get; set; }
    }

    /// <summary>
    /// A blog in the sidebar's blogroll.
    /// </summary>
    [Table(Name = "dbo.BlogRolls")]
    public class BlogRoll
    {
        /// <summary>
        /// Same identity setup as LinkID.
        /// </summary>
        [Column(DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int BlogRollID { get; set; }

        [Column(DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
        public string Title { get; set; }

        [Column(DbType = "NVarChar(512) NOT NULL", CanBeNull = false)]
        public string Url { get; set; }
    }
}
