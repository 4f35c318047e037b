/*
 * Stand-in for the proxy-core library's models: the connection mode, the network settings with
 * the defaults the client shows before anything is stored, and what a profile link parses into.
 */
namespace XRay.Net.Models;

public enum Mode
{
    Proxy,
    Tun
}

public class NetworkSettings
{
    public Mode Mode { get; set; } = Mode.Tun;
    public string TunIp { get; set; } = "10.0.135.10";
    public int TunPort { get; set; } = 10802;
    public bool IsUdpEnable { get; set; } = true;
    public int ProxyPort { get; set; } = 10801;
    public string Dns { get; set; } = "8.8.8.8";
}

public class InfoProfile
{
    public bool IsLoad { get; set; }
    public string Name { get; set; } = string.Empty;
}
