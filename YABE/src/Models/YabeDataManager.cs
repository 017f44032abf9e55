/*
 * Keeps one process-wide instance that reads the "YabeConnectionString" connection string once and
 * builds a fresh LINQ to SQL data context from it on every DataContext read.
 */
using System.Configuration;
using System.Web;

namespace YABE.Models
{
    public class YabeDataManager
    {
        private string _connectionString;

        private static YabeDataManager _singleton = null;
        private static object _singletonLock = new object();

        private YabeDataManager()
        {
            this._connectionString = ConfigurationManager.ConnectionStrings["YabeConnectionString"].ConnectionString;
        }

        public static YabeDataManager Instance
        {
            get
            {
                // Checked again inside the lock so that two threads which both saw null create
                // only one instance.
                if (_singleton == null)
                {
                    lock (_singletonLock)
                    {
                        if (_singleton == null)
                        {
                            _singleton = new YabeDataManager();
                        }
                    }
                }

                return _singleton;
            }
        }

        public YabeDataContext DataContext
        {
            get
            {
                // Callers own the new context; with deferred loading off, related rows the query
                // did not load stay unloaded.
                return new YabeDataContext(this._connectionString) { DeferredLoadingEnabled = false };
            }
        }
    }
}
