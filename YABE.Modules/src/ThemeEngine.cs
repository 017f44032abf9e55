using System.Configuration;

namespace YABE.Modules
{
    /// <summary>
    /// This class provides the configured theme and the paths that depend on it
    /// </summary>
    public static class ThemeEngine
    {
        /// <summary>
        /// This is the theme that will be used
        /// </summary>
        public static string Theme
        {
            get
            {
                // Read on every access, so a changed BlogTheme setting applies without caching
                // here; a missing key gives null.
                return ConfigurationSettings.AppSettings["BlogTheme"];
            }
        }

        /// <summary>
        /// Path to the <see cref="MasterView"/> being used
        /// </summary>
        public static string ViewMasterPage
        {
            get
            {
                // Relative path with no extension; a missing BlogTheme yields "Themes//Site".
                return "Themes/" + Theme + "/Site";
            }
        }

        /// <summary>
        /// Path to the <see cref="UserControl"/> used by the current theme
        /// </summary>
        public static string UserControlPath
        {
            get
            {
                // App-relative with a trailing slash, so a control file name can be appended
                // directly.
                return "~/UserControls/Themes/" + Theme + "/";
            }
        }

        /// <summary>
        /// The <see cref="MasterView"/> used for the Admin Panel
        /// </summary>
        public static string AdminMasterPage
        {
            get
            {
                // Fixed name that does not depend on Theme, so every theme shares one admin master
                // page.
                return "Admin";
            }
        }
    }
}
