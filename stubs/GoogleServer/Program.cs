// Stand-in for Google's servers: see StandInServer.
using System;
using System.Threading;

namespace GoogleServer
{
    internal static class Program
    {
        /// <summary>
        /// GoogleServer.exe ROOT USERS DATA: serves ROOT (a loopback address such as
        /// http://127.0.0.1:8765/) for the comma-separated domain USERS, storing under DATA.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: GoogleServer.exe ROOT USER[,USER...] DATA_FOLDER");
                return 2;
            }
            StandInServer objServer = new StandInServer(args[0], args[1].Split(','), args[2]);
            objServer.Start();
            Console.WriteLine("Serving " + args[0] + " for " + args[1] + "; data in " + args[2]);
            Console.WriteLine("Signed-in token files (as a browser sign-in leaves them): " + objServer.TokenFolder);
            new ManualResetEvent(false).WaitOne();
            return 0;
        }
    }
}
