/*
 * Static read-only queries for links and blog roll entries; each call materializes its rows with
 * ToList before the using block disposes the context.
 */
using System.Collections.Generic;
using System.Linq;

namespace YABE.Models
{
	public class SiteDL
	{
		public static List<Link> GetLinks(int maxLinks)
		{
            using (YabeDataContext context = YabeDataManager.Instance.DataContext)
            {
                // Newest LinkDate first, capped at maxLinks rows.
                return context.Links.OrderByDescending(s => s.LinkDate).Take(maxLinks).ToList();
            }
		}

        public static List<BlogRoll> GetBlogRoll()
        {
            using (YabeDataContext context = YabeDataManager.Instance.DataContext)
            {

                return context.BlogRolls.ToList();
            }
        }
	}
}
