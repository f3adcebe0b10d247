using System;
using System.Threading;

namespace AppServerStandIn
{
    /// <summary>
    /// mono AppServer.exe CLIENTPORT DIAGPORT MMCPORT FOLDER: the application server's client,
    /// diagnostics and memory-card links of the client's protocol (Galtavan.cfg's Server Port,
    /// DiagPort and MMCPort, 9876 3690 4567 when not given), uploaded memory cards written into
    /// FOLDER, users made over the SQL settings of the server's GaltavanColectorCfg.xml beside it.
    /// Prints "listening ..." when ready and runs until Ctrl+C or killed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int cli = args.Length > 0 ? int.Parse(args[0]) : 9876;
            int diag = args.Length > 1 ? int.Parse(args[1]) : 3690;
            int mmc = args.Length > 2 ? int.Parse(args[2]) : 4567;
            string folder = args.Length > 3 ? args[3] : "MMC";
            AppServer srv = new AppServer(cli, diag, mmc, folder);
            srv.ReadSqlSettings();
            srv.Start();
            Console.WriteLine("listening " + cli + " " + diag + " " + mmc);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            srv.Stop();
            return 0;
        }
    }
}
