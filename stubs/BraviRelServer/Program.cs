// Starts the game server stand-in on 127.0.0.1 and the port in BraviRel/Resources/ipdb.txt.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace BraviRelServer
{
    public static class Program
    {
        public static int Main()
        {
            int port = PortFromIpdb();
            if (port <= 0)
            {
                Console.Error.WriteLine("no port: run inside the repository (BraviRel/Resources/ipdb.txt)");
                return 1;
            }
            new Server(port).Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public static int PortFromIpdb()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "BraviRel", "Resources", "ipdb.txt");
                    if (File.Exists(path))
                    {
                        string line = File.ReadAllLines(path).FirstOrDefault(l => l.StartsWith("PORT="));
                        return line == null ? 0 : int.Parse(line.Substring(5));
                    }
                }
            }
            return 0;
        }
    }
}
