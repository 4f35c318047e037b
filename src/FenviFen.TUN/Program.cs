/*
 * Prints a banner, then gives a ServiceManager a callback that parses the "-port" flag and returns
 * its value as an int, or -1 when the flag is absent or its value does not convert, and calls
 * Initialize.
 */
using XRayTun.Net.Foundation;
using XRayTun.Net.Managers;
using System.Reflection;

namespace FenviFen.TUN
{
    internal class Program
    {
        static void Main(string[] args)
        {
            PrintHeadLines();

            Run();
            return;

            void PrintHeadLines()
            {
                Console.WriteLine("FenviFen.Tun service");
                Console.WriteLine("version " + GetAppVersion() + "\n");
                Console.WriteLine("usage: FenviFen.Tun -port={port}\n");
            }

            void Run()
            {
                new ServiceManager(() =>
                {
                    Parser parser = new Parser("-port");

                    parser.Parse(args);

                    if (!HasPort())
                        return -1;

                    try
                    {
                        // Convert.ToInt32 throws on non-numeric or out-of-range text, such as
                        // "abc" or "99999999999", and the catch turns both into -1.
                        return Convert.ToInt32(parser.GetFlag("-port").Value);
                    }
                    catch
                    {
                        return -1;
                    }

                    bool HasPort() => parser.GetFlag("-port") != null;
                }).Initialize();
            }
        }

        internal static string GetAppVersion()
        {
            Version? version = Assembly.GetExecutingAssembly().GetName().Version;
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }
    }
}
