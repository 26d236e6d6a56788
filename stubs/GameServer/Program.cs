// Stand-in for the game's server, not the real one: runs GameServerHost until killed, stdin closes or "quit".
using System;
using System.IO;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "34044";
            string dataFile = Path.Combine(AppContext.BaseDirectory, "gamedata.json");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") { port = args[i + 1]; }
                if (args[i] == "--data") { dataFile = args[i + 1]; }
            }

            GameServerHost host = new GameServerHost(dataFile, int.Parse(port));
            host.Start();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit") { }
            host.Stop();
        }
    }
}
