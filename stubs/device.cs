#:package Makaretu.Dns.Multicast@0.27.0
// Stand-in for devices: each name given is a _uadevice._tcp service of subtype _hw2015.
using Makaretu.Dns;

var discovery = new ServiceDiscovery();
foreach (var name in args)
{
    var profile = new ServiceProfile(name, "_uadevice._tcp", 4840, [System.Net.IPAddress.Loopback]);
    profile.Subtypes.Add("_hw2015");
    discovery.Advertise(profile);
}
Console.ReadLine();
