// Stand-in for the game server: the program. Arguments: [gamePort] [httpPort] (defaults 8889 8080);
// runs until killed. It prints where the root certificate of its HTTPS side is.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server server = new Server(args.Length > 0 ? int.Parse(args[0]) : 8889, args.Length > 1 ? int.Parse(args[1]) : 8080);
            server.Start();
            Console.Error.WriteLine("server: game on 127.0.0.1:" + server.GamePort + ", http on 127.0.0.1:" + server.HttpPort + ", root certificate " + server.CertFile);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
