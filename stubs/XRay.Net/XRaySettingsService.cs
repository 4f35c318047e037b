/*
 * Stand-in for the proxy-core library's settings service. The network settings are kept as JSON in
 * network-settings.json beside the program; with no file the defaults are returned. Each Update
 * call reads the stored settings, changes its fields and stores them again. LoadUrlConfig accepts
 * an absolute vless, trojan or ss link with a host and a port, and names it by its fragment, or by
 * its host when it has none.
 */
using System.Text.Json;
using XRay.Net.Models;

namespace XRay.Net.Services;

public class XRaySettingsService
{
    private static readonly string SettingsPath = Path.Combine(AppContext.BaseDirectory, "network-settings.json");
    private static readonly string[] Schemes = { "vless", "trojan", "ss" };

    public NetworkSettings GetNetworkSettings() => File.Exists(SettingsPath)
        ? JsonSerializer.Deserialize<NetworkSettings>(File.ReadAllText(SettingsPath)) ?? new NetworkSettings()
        : new NetworkSettings();

    public void UpdateMode(Mode mode) => Update(settings => settings.Mode = mode);

    public void UpdateTun(string ip, int port, bool udp) => Update(settings =>
    {
        settings.TunIp = ip;
        settings.TunPort = port;
        settings.IsUdpEnable = udp;
    });

    public void UpdateProxyPort(int port) => Update(settings => settings.ProxyPort = port);

    public void UpdateDns(string dns) => Update(settings => settings.Dns = dns);

    public InfoProfile LoadUrlConfig(string url)
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uri) || !Schemes.Contains(uri.Scheme)
            || uri.Host.Length == 0 || uri.Port < 0)
            return new InfoProfile { IsLoad = false };

        string name = Uri.UnescapeDataString(uri.Fragment.TrimStart('#'));

        return new InfoProfile { IsLoad = true, Name = name.Length > 0 ? name : uri.Host };
    }

    private void Update(Action<NetworkSettings> change)
    {
        NetworkSettings settings = GetNetworkSettings();
        change(settings);
        File.WriteAllText(SettingsPath, JsonSerializer.Serialize(settings));
    }
}
