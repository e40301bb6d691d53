using System;

namespace LANNOTRA
{
    // Example host: hands the DL_302 plug-in a module and prints what it reports.
    // Usage: PluginHost.exe MODULE_ID FIRMWARE [offline]
    class Program
    {
        static void Main(string[] args)
        {
            CIO io = new CIO();
            io.module = new CModule();
            io.module.ID = args[0];
            io.module.Firmware = args[1];
            EventCenter.Raised += (title, message) => Console.WriteLine("Event: " + title + ": " + message);
            IPlugin plugin = new DL_302();
            plugin.Execute(io, args.Length > 2 && args[2] == "offline");
        }
    }
}
