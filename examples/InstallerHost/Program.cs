/*
 * Runs MIAfterInstall.Installer1 from the console, passing the folder as the context parameter
 * arg1. Exit codes are 0 on success, 1 when the installer throws and 2 for bad arguments.
 */
using System;
using System.Collections;
using System.Configuration.Install;

// Example: does the installer host's part for Installer1. Usage: install|uninstall <folder>
class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 2 || (args[0] != "install" && args[0] != "uninstall"))
        {
            Console.WriteLine("Usage: InstallerHost install|uninstall <folder>");
            return 2;
        }
        MIAfterInstall.Installer1 installer = new MIAfterInstall.Installer1();
        // A null log file path gives a context with no log file; "arg1=" plus the folder becomes
        // Parameters["arg1"].
        installer.Context = new InstallContext(null, new[] { "arg1=" + args[1] });
        try
        {
            if (args[0] == "install")
                installer.Install(new Hashtable());
            else
                installer.Uninstall(null);
            Console.WriteLine(args[0] + " done: " + args[1]);
            return 0;
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
    }
}
