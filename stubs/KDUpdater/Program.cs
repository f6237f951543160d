// Stand-in for the updater program (KDUpdater.exe) that BriteVo starts when the user accepts an
// update: BriteVo passes the update server URL, the update list file, the quoted program folder
// and the product name. It downloads and replaces nothing: it writes the arguments it was given,
// one a line, into KDUpdater.args in the folder it was given (the third argument), and exits.
using System;
using System.IO;

namespace KDUpdater
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: KDUpdater <server url> <update list> <program folder> <product name>");
                return 1;
            }
            File.WriteAllLines(Path.Combine(args[2], "KDUpdater.args"), args);
            return 0;
        }
    }
}
