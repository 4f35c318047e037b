/*
 * Traffic figures of the up, non-loopback network interfaces. Each call sums their received and
 * sent bytes: the current speed is the bytes per second since the last call, the max is the
 * highest current speed so far, and the total counts from the first call. The address is the first
 * IPv4 address of those interfaces. Calls run one at a time, as timer callbacks may overlap.
 */
using FenviFen.VPN.Extensions;
using FenviFen.VPN.MVVM.Model;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace FenviFen.VPN.Services.Network;

public class MonitoringNetworksService
{
    private long _firstReceived = -1;
    private long _firstSent;
    private long _lastReceived;
    private long _lastSent;
    private long _maxDownload;
    private long _maxUpload;
    private DateTime _lastTime;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public NetworkInfo GetNetworkInfo()
    {
        NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces()
            .Where(i => i.OperationalStatus == OperationalStatus.Up &&
                        i.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .ToArray();

        long received = interfaces.Sum(i => i.GetIPStatistics().BytesReceived);
        long sent = interfaces.Sum(i => i.GetIPStatistics().BytesSent);
        DateTime now = DateTime.UtcNow;

        if (_firstReceived < 0)
        {
            (_firstReceived, _firstSent, _lastReceived, _lastSent, _lastTime) = (received, sent, received, sent, now);
        }

        double seconds = (now - _lastTime).TotalSeconds;
        long download = seconds > 0 ? (long)((received - _lastReceived) / seconds) : 0;
        long upload = seconds > 0 ? (long)((sent - _lastSent) / seconds) : 0;

        _maxDownload = Math.Max(_maxDownload, download);
        _maxUpload = Math.Max(_maxUpload, upload);
        (_lastReceived, _lastSent, _lastTime) = (received, sent, now);

        return new NetworkInfo
        {
            CurrentDownload = download.ConvertByteSpeed("Bps"),
            MaxDownload = _maxDownload.ConvertByteSpeed("Bps"),
            TotalDownload = (received - _firstReceived).ConvertByteSpeed("B"),
            CurrentUpload = upload.ConvertByteSpeed("Bps"),
            MaxUpload = _maxUpload.ConvertByteSpeed("Bps"),
            TotalUpload = (sent - _firstSent).ConvertByteSpeed("B"),
            IPAddress = interfaces.SelectMany(i => i.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString()
        };
    }
}
