/*
 * Describes one location as a serializable payload, with its loads nested as an array, which
 * CalteNex.SendLoadAnnouncementAsync signs and emits. The static Announcements helper collects
 * five instances under fixed keys and by default sets each instance's location to its key.
 */
namespace GarreMex.SysaviaClock
{
    public class LoadAnnouncement
    {
        public LoadAnnouncement(string location, DateTime time, int loadsFlownToday, Load[] loads, long iat)
        {
            this.location = location;
            this.time = time;
            this.loadsFlownToday = loadsFlownToday;
            this.loads = loads;
            this.iat = iat;
        }
        public string location { get; set; }
        public DateTime time { get; set; }
        public int loadsFlownToday { get; set; }
        public Load[] loads { get; set; }
        public long iat { get; set; }//issue at time
        /// <summary>
        /// Unlike WeatherAnnouncement, the default time is the current local time rather than
        /// DateTime.MinValue, and loads starts as an empty array rather than null.
        /// </summary>
        public LoadAnnouncement() : this("", DateTime.Now, 0, new Load[] { }, 0) { }
        public static Dictionary<string, LoadAnnouncement> Announcements(LoadAnnouncement atl,
                                                                        LoadAnnouncement clw,
                                                                        LoadAnnouncement dal,
                                                                        LoadAnnouncement hou,
                                                                        LoadAnnouncement ssm,
                                                                        bool correctLocations = true)
        {
            // The caller's own objects are changed, so the new locations are visible outside. With
            // true, a null argument throws NullReferenceException; with false, nulls are stored as
            // dictionary values.
            if (correctLocations)
            {
                atl.location = "ATL";
                clw.location = "CLW";
                dal.location = "DAL";
                hou.location = "HOU";
                ssm.location = "SSM";
            }
            return new Dictionary<string, LoadAnnouncement>
            {
                {"ATL", atl },
                {"CLW", clw },
                {"DAL", dal },
                {"HOU", hou },
                {"SSM", ssm },
            };
        }
    }
}
