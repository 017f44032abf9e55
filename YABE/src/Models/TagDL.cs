using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data.SqlTypes;

namespace YABE.Models
{
    public class TagDL
    {
        /// <summary> Adds Tags to the DB and return tag IDs. </summary>
        public static List<Tag> AddTags(string[] tagArray)
        {
            List<Tag> tagList = new List<Tag>();
            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {
                Tag tag;
                foreach (string tagName in tagArray)
                {
                    // The name is trimmed and compared ignoring case. This throws if more than one
                    // stored tag matches.
                    tag = datacontext.Tags.SingleOrDefault(c => c.TagName.ToLower() == tagName.Trim().ToLower());
                    if (tag == null)
                    {
                        // New tags keep their trimmed spelling. Their IDs are set only by
                        // SubmitChanges below.
                        tag = new Tag { TagName = tagName.Trim() };
                        datacontext.Tags.InsertOnSubmit(tag);
                    }
                    tagList.Add(tag);
                }
                try
                {
                    datacontext.SubmitChanges(ConflictMode.ContinueOnConflict);
                }
                catch (ChangeConflictException)
                {
                    datacontext.ChangeConflicts.ResolveAll(RefreshMode.KeepCurrentValues);
                    datacontext.SubmitChanges();
                }
            }
            return tagList;
        }

        /// <summary> Returns all tags. </summary>
        public static List<Tag> GetTags()
        {
            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {
                return datacontext.Tags.ToList();
            }
        }

        /// <summary> Returns tags and the counts associated. </summary>
        public static List<vwTagCount> GetTagCounts()
        {
            List<vwTagCount> tagCounts;
            using (YabeDataContext datacontext = YabeDataManager.Instance.DataContext)
            {
                tagCounts = datacontext.vwTagCounts.ToList();
            }

            // An empty list is returned at once, so the mean never divides by zero.
            if (tagCounts == null || tagCounts.Count==0) return tagCounts;

            // calculate average            
            double sum = 0.0;
            double sigma = 0.0;

            foreach (vwTagCount tagCount in tagCounts)
            {
                // A null count is taken as zero. After the division below, sum holds the mean.
                sum += tagCount.TagCount??0;
            }
            sum /= tagCounts.Count;

            //calculate standard deviation            
            foreach (vwTagCount tagCount in tagCounts)
            {
                sigma += Math.Pow(((tagCount.TagCount ?? 0.0) - sum), 2);
            }
            // Population deviation (divided by n). For counts 2, 4 and 6: mean 4, sigma =
            // sqrt(8/3) ≈ 1.63.
            sigma = Math.Sqrt(sigma / tagCounts.Count);
            // Equal counts give sigma 0; any sigma then puts every distance (0) in the middle band.
            if (sigma == 0) sigma = 1;

            foreach (vwTagCount tagCount in tagCounts)
            {
                // The distance from the mean is compared with multiples of sigma. For count 6
                // above: distance = 2. This is at least σ (1.63) and below 2σ (3.27), so the size is
                // 160.
                double distance = (tagCount.TagCount ?? 0.0) - sum;
                /*-- find stdev intervals--*/
                if (distance <= -2 * sigma)
                    tagCount.TagSize = 60;
                else if (-2 * sigma < distance && distance <= -1*sigma)
                    tagCount.TagSize = 80;
                else if (-1*sigma < distance && distance <= -0.5*sigma)
                    tagCount.TagSize = 100;
                else if (-0.5*sigma < distance && distance < 0.5*sigma)
                    tagCount.TagSize = 120;
                else if (0.5*sigma <= distance && distance < 1*sigma)
                    tagCount.TagSize = 140;
                else if (1*sigma <= distance && distance < 2*sigma)
                    tagCount.TagSize = 160;
                else if (distance >= 2*sigma)
                    tagCount.TagSize = 180;
            }

            return tagCounts;
        }

    }
}
