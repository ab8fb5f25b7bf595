/*
 * Wraps a Socket.IO client that connects to the given URL over Engine.IO version 3 and sends
 * announcements as signed JWTs. The constructor attaches logging handlers and starts connecting.
 * Each Send method signs its object with the stored key through JWTHelper.MakeJwt and emits the
 * token under a fixed event name.
 */
using SocketIO.Core;
using SocketIOClient;
using System.Diagnostics;

namespace GarreMex.SysaviaClock
{
    public class CalteNex
    {
        private readonly SocketIOClient.SocketIO Client;
        private readonly string Url;
        private readonly string SecretKey;
        public CalteNex(string url, string secretKey)
        {
            Url = url;
            SecretKey = secretKey;
            Client = new SocketIOClient.SocketIO(Url, new SocketIOOptions { EIO = EngineIO.V3 });
            Client.OnConnected += (sender, e) =>
            {
                Debug.WriteLine(" caltenex connected");
            };
            Client.OnError += (sender, e) =>
            {
                Debug.WriteLine("error " + e);
            };
            // The handlers are attached before connecting starts, so the connected and error
            // events already have listeners when they fire.
            Client.ConnectAsync();
        }
        public async Task SendLoadAnnouncementAsync(LoadAnnouncement load)
        {
            var token = JWTHelper.MakeJwt(load, SecretKey);
            await Client.EmitAsync("jwt-load-announcement", token);
        }
        public async Task SendWeatherAnnouncementAsync(WeatherAnnouncement weather)
        {
            var token = JWTHelper.MakeJwt(weather, SecretKey);
            await Client.EmitAsync("jwt-weather-record", token);
        }
    }
}
