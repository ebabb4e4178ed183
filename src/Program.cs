/*
 * Runs a console discovery session: a Discovery is built for the chosen service and domain,
 * callbacks print completion and each added record, and Start begins it.
 */
using System;
using System.Linq;
using OXDiscovery.Core;

namespace OXDiscovery.CLI
{
    class Program
    {
        private static Discovery discovery;

        static void Main(string[] args)
        {
            // Arguments are read from index 0; to missing
            // arguments the defaults apply.
            string serviceName = args.Length > 0 ? args[0] : "uadevice";
            string domainName = args.Length > 1 ? args[1] : "_hw2015";
            discovery = new Discovery(serviceName, "tcp", "local", domainName);
            discovery.onEnumerationCompleted(EnumerationCompleted);
            discovery.onAdded(Added);
            discovery.Start();
            Console.WriteLine("[started]");
            // Blocks until Enter is pressed so the process stays alive while callbacks print;
            // returning from Main ends the program.
            Console.ReadLine();
        }

        private static void EnumerationCompleted()
        {
            Console.WriteLine("[completed]");
        }

        private static void Added(DiscoveryRecord service)
        {
            // Only the first address is shown. With none, FirstOrDefault yields the element type's
            // default.
            Console.WriteLine("[added " + service.Name + " " + service.IPAddresses.FirstOrDefault() + "]");
        }
    }
}
