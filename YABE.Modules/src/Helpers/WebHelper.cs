/*
 * Builds URL slugs from titles and reads the site root from app settings.
 */
using System;
using System.Web;
using System.Configuration;

namespace YABE.Modules.Helpers
{
    public class WebHelper
    {
        public static string UrlifyTitle(string title)
        {
            // Title must not be null; " My Post? " becomes "My-Post%3f" after trimming, spaces
            // turned into hyphens, then encoding.
            return HttpUtility.UrlEncode(title.Trim().Replace(' ', '-'));
        }

        public static string SiteRoot
        {
            get
            {
                return ConfigurationSettings.AppSettings["SiteRoot"];
            }
        }
    }
}
