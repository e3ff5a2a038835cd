// The game-server stand-in: starts the server on its ports (settings GAME_HTTP_PORT, default 8080) and waits.
using System;
using System.Threading;

int httpPort = int.Parse(Environment.GetEnvironmentVariable("GAME_HTTP_PORT") ?? "8080");
GameServer.Server server = new GameServer.Server();
server.Start(httpPort);
Console.WriteLine("http 127.0.0.1:" + server.HttpPort);
Thread.Sleep(Timeout.Infinite);
