/*
 * Browses mDNS for one service subtype. Start hooks the answer handler, starts the multicast
 * service, sends one PTR query, reports matches through added and signals completed after a fixed
 * delay. Both callbacks are called directly, so set them before Start.
 */
using System;
using System.Linq;
using Makaretu.Dns;

namespace OXDiscovery.Core
{
    public record DiscoveryRecord(string Name, System.Net.IPAddress[] IPAddresses);

    public class Discovery
    {
        private MulticastService mdns = new();
        private DomainName name;
        private Action completed;
        private Action<DiscoveryRecord> added;

        /// <summary>
        /// For example ("uadevice", "tcp", "local", "_hw2015") yields
        /// "_hw2015._sub._uadevice._tcp.local"; only service and protocol get an underscore.
        /// </summary>
        public Discovery(string service, string protocol, string domain, string subtype) =>
            name = $"{subtype}._sub._{service}._{protocol}.{domain}";

        public void onEnumerationCompleted(Action callback) => completed = callback;

        public void onAdded(Action<DiscoveryRecord> callback) => added = callback;

        public void Start()
        {
            mdns.AnswerReceived += (sender, e) =>
            {
                // The name is the PTR target's first label, paired with every address record in
                // the message's additional section.
                foreach (var ptr in e.Message.Answers.OfType<PTRRecord>().Where(r => r.Name == name))
                    added(new DiscoveryRecord(ptr.DomainName.Labels[0],
                        e.Message.AdditionalRecords.OfType<AddressRecord>().Select(r => r.Address).ToArray()));
            };
            mdns.Start();
            mdns.SendQuery(name, type: DnsType.PTR);
            // Fires after two seconds whether or not answers came; later answers still reach
            // added.
            System.Threading.Tasks.Task.Delay(2000).ContinueWith(task => completed());
        }
    }
}
