/*
 * Holds one load's values as a plain settable object. Its lowercase property names become the JSON
 * keys when a LoadAnnouncement that contains it is serialized into a token.
 */
namespace GarreMex.SysaviaClock
{
    public class Load
    {
        public Load(int status, int loadNumber, int slotsRemaining, DateTime departureTime, string plane)
        {
            this.status = status;
            this.loadNumber = loadNumber;
            this.slotsRemaining = slotsRemaining;
            this.departureTime = departureTime;
            this.plane = plane;
        }
        public Load() : this(0, 0, 0, DateTime.MinValue, "") { }
        public int status { get; set; }
        public int loadNumber { get; set; }
        public int slotsRemaining { get; set; }
        public DateTime departureTime { get; set; }
        public string plane { get; set; }

    }
}
