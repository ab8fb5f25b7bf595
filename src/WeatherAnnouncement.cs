/*
 * Carries one location's weather reading as a serializable payload that
 * CalteNex.SendWeatherAnnouncementAsync signs and emits, using the property names unchanged as
 * JSON keys. The static Announcements helper builds a five-entry dictionary under fixed keys.
 * Unless told otherwise, it rewrites each instance's location to its key, so the keys and the
 * payload locations agree.
 */
namespace GarreMex.SysaviaClock
{
    public class WeatherAnnouncement
    {
        public WeatherAnnouncement(long iat,
                                        string location,
                                        double outsideTemp,
                                        int[] prevWindDirs,
                                        int[] prevWindSpeeds,
                                        DateTime time,
                                        string type,
                                        int windDirection,
                                        int windSpeed)
        {
            this.iat = iat;
            this.location = location;
            this.outsideTemp = outsideTemp;
            this.prevWindDirs = prevWindDirs;
            this.prevWindSpeeds = prevWindSpeeds;
            this.time = time;
            this.type = type;
            this.windDirection = windDirection;
            this.windSpeed = windSpeed;
        }
        public long iat { get; set; }
        public string location { get; set; }
        public double outsideTemp { get; set; }
        /// <summary>
        /// prevWindDirs and prevWindSpeeds are separate arrays, and nothing here ties their lengths
        /// to each other or to windDirection and windSpeed.
        /// </summary>
        public int[] prevWindDirs { get; set; }
        public int[] prevWindSpeeds { get; set; }
        public DateTime time { get; set; }
        public string type { get; set; }
        public int windDirection { get; set; }
        public int windSpeed { get; set; }
        /// <summary>
        /// The default arrays are empty rather than null, so they serialize as [] instead of null.
        /// </summary>
        public WeatherAnnouncement() : this(0, "", 0, new int[] { }, new int[] { }, DateTime.MinValue, "", 0, 0) { }

        public static Dictionary<string, WeatherAnnouncement> Announcements(WeatherAnnouncement atl,
                                                                        WeatherAnnouncement clw,
                                                                        WeatherAnnouncement dal,
                                                                        WeatherAnnouncement hou,
                                                                        WeatherAnnouncement ssm,
                                                                        bool correctLocations = true)
        {
            // When correctLocations is false, each location is left as given and may differ from
            // its key, and a null argument is stored as is. When it is true, a null argument
            // throws on the assignment.
            if (correctLocations)
            {
                atl.location = "ATL";
                clw.location = "CLW";
                dal.location = "DAL";
                hou.location = "HOU";
                ssm.location = "SSM";
            }
            return new Dictionary<string, WeatherAnnouncement>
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
