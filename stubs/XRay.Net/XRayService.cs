/*
 * Stand-in for the proxy-core library's connection service; the proxy core itself is a host
 * program and is not started here. In proxy mode Connect marks the link connected. In TUN mode it
 * opens a connection to the TUN service on 127.0.0.1:TunPort, sends "{TunIp} {IsUdpEnable}" and
 * is connected only when the service answers OK; a refused connection leaves it disconnected.
 * Disconnect closes that connection.
 */
using System.Net.Sockets;
using XRay.Net.Models;

namespace XRay.Net.Services;

public class XRayService
{
    private readonly XRaySettingsService _settingsService;
    private TcpClient? _tunClient;
    private bool _isConnected;

    public XRayService(XRaySettingsService settingsService) => _settingsService = settingsService;

    public void Connect(Uri url)
    {
        NetworkSettings settings = _settingsService.GetNetworkSettings();

        if (settings.Mode == Mode.Proxy)
        {
            _isConnected = true;
            return;
        }

        try
        {
            _tunClient = new TcpClient("127.0.0.1", settings.TunPort);
            NetworkStream stream = _tunClient.GetStream();
            new StreamWriter(stream) { AutoFlush = true }.WriteLine($"{settings.TunIp} {settings.IsUdpEnable}");
            _isConnected = new StreamReader(stream).ReadLine() == "OK";
        }
        catch (Exception ex) when (ex is SocketException or IOException)
        {
            _isConnected = false;
        }

        if (!_isConnected)
            Disconnect();
    }

    public void Disconnect()
    {
        _tunClient?.Close();
        _tunClient = null;
        _isConnected = false;
    }

    public bool IsConnected() => _isConnected;
}
