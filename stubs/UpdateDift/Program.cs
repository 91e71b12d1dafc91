// Stand-in for UpdateDift.exe, the outside updater that fetches updates from its server and
// rewrites update.xml. No update server is here: it says so, leaves update.xml alone and exits 0.
using System;

namespace UpdateDift
{
    static class Program
    {
        static int Main()
        {
            Console.WriteLine("UpdateDift: no update server is here, update.xml is left as it is");
            return 0;
        }
    }
}
