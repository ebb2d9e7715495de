/*
 * Keeps subscription records in the SQLite table SUBSCRIPTION through the shared
 * SettingsDBHelper.Instance connection and grants features from them. Each Subscription works out
 * its own expiry from its name and start date. SubscriptionManager reads every row and allows IFR,
 * CAG or a data download when any row with a matching name is still before its expiry. Every
 * database access locks SettingsDBHelper.Instance, so reads and the delete-all cannot interleave
 * with other code holding that lock.
 */
using Firebase.Crash;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydeRo
{

    [Table("SUBSCRIPTION")]
    public class Subscription
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        [Column("name")]
        public string name { get; set; }
        [Column("start")]
        public string start_date { get; set; }
        [Column("type")]
        public string type { get; set; }
        [Column("country")]
        public string country { get; set; }

        /// <summary>
        /// True up to and including the expiry instant, compared in local time.
        /// </summary>
        public bool IsValid()
        {
            DateTime expiryTime = GetExpiryDate();
            return (DateTime.Now.CompareTo(expiryTime) <= 0);
        }

        /// <summary>
        /// A name exactly "demo" gets start plus one month plus one day; every other name gets
        /// start plus twelve months plus two days. For example, a yearly subscription starting on
        /// the 10th of a month runs until the 12th of that month a year later. An unparseable
        /// start_date leaves DateTime.MinValue, so IsValid is false. The access checks match "demo"
        /// as a substring, so a name that only contains "demo" gets the twelve-month rule.
        /// </summary>
        public DateTime GetExpiryDate()
        {
            DateTime expires;

            if (name.Equals("demo"))
            {
                if (DateTime.TryParse(start_date, out expires))
                {
                    expires = expires.AddMonths(1);
                    expires = expires.AddDays(1);
                }
            }
            else
            {
                if (DateTime.TryParse(start_date, out expires))
                {

                    expires = expires.AddMonths(12);
                    expires = expires.AddDays(2);
                }
            }
            return expires;
        }
    }

    public class SubscriptionManager
    {
        public SubscriptionManager()
        {

        }

        /// <summary>
        /// Substring matches on the name, so one valid row with a matching name is enough. An empty
        /// table or only expired rows give false.
        /// </summary>
        public async Task<bool> CanUserAccessIFR()
        {
            List<Subscription> subscriptionList = await GetAllLocalSubscriptions();
            foreach (Subscription sub in subscriptionList)
            {

                if (sub.name.Contains("demo") || sub.name.Contains("avplan20ifr") || sub.name.Contains("avplan20nzifr") || sub.name.Contains("avplan20usaifr"))
                {
                    if (sub.IsValid())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public async Task<bool> CanUserAccessCAG()
        {
            List<Subscription> subscriptionList = await GetAllLocalSubscriptions();
            foreach (Subscription sub in subscriptionList)
            {
                if (sub.name.Contains("cag") || sub.name.Contains("demo"))
                {
                    if (sub.IsValid())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Allows a download when a valid row's name contains the download's license or "demo",
        /// when the license is empty, or when a lite VFR name maps to the matching full VFR
        /// license. Even an empty license needs at least one valid row, because the check runs
        /// inside the loop over rows.
        /// </summary>
        public async Task<bool> CanUserDownloadData(MapDataDownload download)
        {

            List<Subscription> subscriptionList = await GetAllLocalSubscriptions();
            foreach (Subscription sub in subscriptionList)
            {

                if (sub.name.Contains(download.license) || sub.name.Contains("demo") || download.license.Equals("") ||
                    (sub.name.Contains("avplanlitevfr") && download.license.Equals("avplan20vfr")) ||
                    (sub.name.Contains("avplanliteausvfr") && download.license.Equals("avplan20vfr")) ||
                    (sub.name.Contains("avplanlitenzvfr") && download.license.Equals("avplan20nzvfr")) ||
                    (sub.name.Contains("avplanliteusavfr") && download.license.Equals("avplan20usavfr")))
                {
                    if (sub.IsValid())
                    {
                        return true;
                    }
                }

            }
            return false;
        }


        /// <summary>
        /// Reads the whole table on a thread-pool thread while holding the database lock; an empty
        /// table gives an empty list.
        /// </summary>
        public async Task<List<Subscription>> GetAllLocalSubscriptions()
        {
            List<Subscription> subscriptionList = new List<Subscription>();
            await Task.Run(() =>
            {
                lock (SettingsDBHelper.Instance)
                {
                    TableQuery<Subscription> subs = SettingsDBHelper.Instance.Table<Subscription>();
                    subscriptionList = subs.ToList<Subscription>();
                }

            });
            return subscriptionList;
        }


        /// <summary>
        /// Synchronous version that keeps only rows whose IsValid is true, filtering while the lock
        /// is held.
        /// </summary>
        public  List<Subscription> GetAllValidSubscriptions()
        {
            List<Subscription> subscriptionList = new List<Subscription>();
            lock (SettingsDBHelper.Instance)
            {
                foreach (Subscription sub in SettingsDBHelper.Instance.Table<Subscription>())
                {
                    if (sub.IsValid())
                    {
                        subscriptionList.Add(sub);
                    }
                }
            }
            return subscriptionList;
        }


        /// <summary>
        /// Deletes every subscription row. Any exception is logged and reported, and the method
        /// then returns false instead of throwing.
        /// </summary>
        public async Task<bool> RemoveAllSubscriptions()
        {
            bool removed = await Task.Run(() =>
            {
                lock (SettingsDBHelper.Instance)
                {
                    try
                    {
                        SettingsDBHelper.Instance.DeleteAll<Subscription>();
                        return true;
                    }
                    catch (Exception e)
                    {
                        Utils.Log(String.Format("Could not remove all Subscriptions: {0}", e), "error");
                        FirebaseCrash.Report(e);
                        return false;
                    }
                }
            });
            return removed;
        }
    }
}
