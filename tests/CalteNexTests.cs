/*
 * Starts a new ClockServerStandIn for each test, since xUnit builds one instance per test and
 * Dispose stops the server. Each test connects a CalteNex client to it and compares the lines the
 * server prints with what each call should produce. Sends are retried until the client's transport
 * exists. The event line the server prints is then split into its event name and its JSON claims.
 */
using Newtonsoft.Json.Linq;

namespace GarreMex.SysaviaClock.Tests
{
    public sealed class CalteNexTests : IDisposable
    {
        private readonly ClockServerStandIn Server = new();

        private CalteNex Connect(string secret = ClockServerStandIn.Secret)
        {
            var clock = new CalteNex(Server.Url, secret);
            // The server reports each connection with its Engine.IO protocol version, and the
            // client has to use version 3. Reading the line here means the tests' next read starts
            // with the send's output.
            Assert.Equal("connected EIO=3", Server.NextLine());
            return clock;
        }

        // A send throws until the client's transport is up, which may be just after the stand-in
        // reports the connection.
        private static async Task Send(Func<Task> send)
        {
            for (var tries = 1; ; tries++)
            {
                // Only NullReferenceException is retried, at most 49 times at 100 ms apart, which
                // is about five seconds. The fiftieth failure, and any other exception, reaches
                // the test.
                try { await send(); return; }
                catch (NullReferenceException) when (tries < 50) { await Task.Delay(100); }
            }
        }

        private void AssertVerifiedClaims(string evt, string expected)
        {
            var line = Server.NextLine();
            Assert.StartsWith(evt + " {", line);
            // Re-serialising both sides ignores whitespace and line breaks in the expected text.
            // Property order still counts, so the expected claims must list their keys in the
            // order the client writes them.
            Assert.Equal(JObject.Parse(expected).ToString(), JObject.Parse(line.Substring(evt.Length + 1)).ToString());
        }

        [Fact]
        public void ConnectsWithEngineIO3() => Connect();

        [Fact]
        public async Task SendsSignedLoadAnnouncement()
        {
            var departure = new DateTime(2026, 12, 13, 10, 30, 0);
            var clock = Connect();
            await Send(() => clock.SendLoadAnnouncementAsync(new LoadAnnouncement("CLW", departure.AddHours(-1), 4,
                new[] { new Load(1, 5, 3, departure, "N123"), new Load(0, 6, 22, departure.AddHours(1), "N456") }, 1765620000)));
            AssertVerifiedClaims("jwt-load-announcement", """
                {"location":"CLW","time":"2026-12-13T09:30:00","loadsFlownToday":4,"loads":[
                 {"status":1,"loadNumber":5,"slotsRemaining":3,"departureTime":"2026-12-13T10:30:00","plane":"N123"},
                 {"status":0,"loadNumber":6,"slotsRemaining":22,"departureTime":"2026-12-13T11:30:00","plane":"N456"}],
                 "iat":1765620000}
                """);
        }

        [Fact]
        public async Task SendsSignedWeatherRecord()
        {
            var clock = Connect();
            await Send(() => clock.SendWeatherAnnouncementAsync(new WeatherAnnouncement(1765620000, "DAL", 12.5,
                new[] { 180, 190 }, new[] { 8, 11 }, new DateTime(2026, 12, 13, 9, 0, 0), "METAR", 200, 9)));
            AssertVerifiedClaims("jwt-weather-record", """
                {"iat":1765620000,"location":"DAL","outsideTemp":12.5,"prevWindDirs":[180,190],"prevWindSpeeds":[8,11],
                 "time":"2026-12-13T09:00:00","type":"METAR","windDirection":200,"windSpeed":9}
                """);
        }

        [Fact]
        public async Task TokenSignedWithAnotherSecretIsRejected()
        {
            // The wrong secret does not stop the connection, because only each token is checked.
            // The server then prints a rejection line instead of claims.
            var clock = Connect("another-secret");
            await Send(() => clock.SendWeatherAnnouncementAsync(new WeatherAnnouncement()));
            Assert.Equal("jwt-weather-record rejected invalid signature", Server.NextLine());
        }

        public void Dispose() => Server.Dispose();
    }
}
