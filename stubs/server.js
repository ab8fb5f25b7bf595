// Stand-in for the clock server that CalteNex talks to; the real one can't be had here.
// socket.io (with Engine.IO 3 allowed, as the client forces it) and jsonwebtoken do the work;
// this file only joins them and prints what arrives, one line each.
// Clients stay on HTTP long-polling: the client library drops what is sent while it upgrades
// to WebSocket, which would lose announcements at random.
// Settings: PORT (0 picks a free one) and CLOCK_SECRET, the shared secret.
const http = require("http");
const { Server } = require("socket.io");
const jwt = require("jsonwebtoken");

const port = Number(process.env.PORT || 3000);
const secret = process.env.CLOCK_SECRET || "secret";

const httpServer = http.createServer();
const io = new Server(httpServer, { allowEIO3: true, allowUpgrades: false });

io.on("connection", (socket) => {
  console.log(`connected EIO=${socket.conn.protocol}`);
  for (const event of ["jwt-load-announcement", "jwt-weather-record"]) {
    socket.on(event, (token) => {
      try {
        console.log(`${event} ${JSON.stringify(jwt.verify(token, secret, { algorithms: ["HS256"] }))}`);
      } catch (err) {
        console.log(`${event} rejected ${err.message}`);
      }
    });
  }
});

httpServer.listen(port, "127.0.0.1", () => {
  console.log(`listening on ${httpServer.address().port}`);
});
