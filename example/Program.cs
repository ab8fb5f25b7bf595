// Sends the five-site load and weather sets to a clock server.
// Usage: dotnet run --project example -- URL SECRET
using GarreMex.SysaviaClock;

var clock = new CalteNex(args[0], args[1]);
var now = DateTime.Now;
var iat = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
LoadAnnouncement Load(int flown) => new("", now, flown, new[] { new Load(1, flown + 1, 10, now.AddMinutes(20), "N" + flown) }, iat);
WeatherAnnouncement Weather(double temp) => new(iat, "", temp, new[] { 180, 190 }, new[] { 8, 11 }, now, "METAR", 200, 9);

var loads = LoadAnnouncement.Announcements(Load(1), Load(2), Load(3), Load(4), Load(5));
var weather = WeatherAnnouncement.Announcements(Weather(21), Weather(24), Weather(19), Weather(23), Weather(8));

// The constructor returns before the connection is up and a send throws until it is, so each
// send is tried again for a while.
async Task Send(Func<Task> send)
{
    for (var tries = 1; ; tries++)
    {
        try { await send(); return; }
        catch when (tries < 50) { await Task.Delay(100); }
    }
}
foreach (var load in loads.Values) await Send(() => clock.SendLoadAnnouncementAsync(load));
foreach (var record in weather.Values) await Send(() => clock.SendWeatherAnnouncementAsync(record));
Console.WriteLine($"sent {loads.Count} load announcements and {weather.Count} weather records");
