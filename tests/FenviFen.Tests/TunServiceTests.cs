/*
 * The TUN service run as a process refuses a bad port, and on a good one listens and
 * answers a client's "{tunIp} {udp}" line with OK.
 */
using System.Net.Sockets;

namespace FenviFen.Tests;

public class TunServiceTests
{
    [Fact]
    public void BadPortIsRefusedAfterTheBanner()
    {
        using var process = TunService.Start("-port=abc");
        string output = process.StandardOutput.ReadToEnd();

        Assert.True(process.WaitForExit(10000));
        Assert.StartsWith("FenviFen.Tun service", output);
        Assert.Contains("missing or invalid", output);
    }

    [Fact]
    public void ClientLineIsAnsweredOk()
    {
        using var service = new TunService();
        using var client = new TcpClient("127.0.0.1", service.Port);
        using var reader = new StreamReader(client.GetStream());
        using var writer = new StreamWriter(client.GetStream()) { AutoFlush = true };

        writer.WriteLine("10.0.135.10 True");

        Assert.Equal("OK", reader.ReadLine());
        Assert.Contains("FenviFen.Tun service", service.Lines);
    }
}
