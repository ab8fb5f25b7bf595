/*
 * Checks that each type's Announcements helper keys five announcements by ATL, CLW, DAL, HOU and
 * SSM in argument order. It also checks that the helper overwrites each announcement's location
 * with its site only when the last argument is left at its default, and leaves locations alone
 * when that argument is false.
 */
namespace GarreMex.SysaviaClock.Tests
{
    public class AnnouncementsTests
    {
        [Fact]
        public void LoadSetIsKeyedBySiteAndCorrectsLocationsOnlyWhenAsked()
        {
            var given = new[] { "a", "b", "c", "d", "e" }.Select(l => new LoadAnnouncement { location = l }).ToArray();
            // The false call has to come first, because the default call rewrites the location
            // fields of these same objects. After that call the original names can no longer be
            // checked.
            var set = LoadAnnouncement.Announcements(given[0], given[1], given[2], given[3], given[4], false);
            Assert.Equal(new[] { "a", "b", "c", "d", "e" }, set.Values.Select(a => a.location));

            set = LoadAnnouncement.Announcements(given[0], given[1], given[2], given[3], given[4]);
            Assert.Equal(new[] { "ATL", "CLW", "DAL", "HOU", "SSM" }, set.Keys);
            Assert.Equal(given, set.Values);
            Assert.Equal(set.Keys, given.Select(a => a.location));
        }

        [Fact]
        public void WeatherSetIsKeyedBySiteAndCorrectsLocationsOnlyWhenAsked()
        {
            var given = new[] { "a", "b", "c", "d", "e" }.Select(l => new WeatherAnnouncement { location = l }).ToArray();
            var set = WeatherAnnouncement.Announcements(given[0], given[1], given[2], given[3], given[4], false);
            Assert.Equal(new[] { "a", "b", "c", "d", "e" }, set.Values.Select(a => a.location));

            set = WeatherAnnouncement.Announcements(given[0], given[1], given[2], given[3], given[4]);
            Assert.Equal(new[] { "ATL", "CLW", "DAL", "HOU", "SSM" }, set.Keys);
            Assert.Equal(given, set.Values);
            Assert.Equal(set.Keys, given.Select(a => a.location));
        }
    }
}
