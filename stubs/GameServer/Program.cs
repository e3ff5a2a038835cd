// The game-server stand-in: starts the server on its ports (settings GAME_HTTP_PORT, default 8080, GAME_TCP_PORT, default 6060) and waits.
using System;
using System.Threading;

int httpPort = int.Parse(Environment.GetEnvironmentVariable("GAME_HTTP_PORT") ?? "8080");
int tcpPort = int.Parse(Environment.GetEnvironmentVariable("GAME_TCP_PORT") ?? "6060");
GameServer.Server server = new GameServer.Server();
server.Start(httpPort, tcpPort);
Console.WriteLine("http 127.0.0.1:" + server.HttpPort + ", tcp 127.0.0.1:" + server.TcpPort);
Thread.Sleep(Timeout.Infinite);
