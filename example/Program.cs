using System;
using System.Windows.Forms;

namespace SymbolMonitorExample
{
    static class Program
    {
        /// <summary>
        /// SymbolMonitorExample.exe DATABASE [SYMBOL]: shows the monitor beside the database's
        /// symbols, with SYMBOL handed over at start.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SymbolMonitorExample.exe DATABASE [SYMBOL]");
                return 2;
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.Run(new HostWindow(args[0], args.Length > 1 ? args[1] : null));
            return 0;
        }
    }
}
