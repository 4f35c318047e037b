/*
 * Test helper: runs the built FenviFen.Tun as a process, on a free port unless told otherwise,
 * and waits until it listens. Tests are not run in parallel: the locator's singletons and the
 * settings and profile files are shared.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenviFen.Tests;

internal sealed class TunService : IDisposable
{
    public int Port { get; } = FreePort();
    public List<string> Lines { get; } = new List<string>();
    private readonly Process _process;

    public TunService()
    {
        _process = Start($"-port={Port}");

        while (_process.StandardOutput.ReadLine() is string line)
        {
            Lines.Add(line);
            if (line.StartsWith("listening"))
                return;
        }

        throw new InvalidOperationException(string.Join("\n", Lines));
    }

    public static Process Start(string arguments) => Process.Start(new ProcessStartInfo("dotnet",
        $"\"{Path.Combine(AppContext.BaseDirectory, "FenviFen.Tun.dll")}\" {arguments}")
    {
        RedirectStandardOutput = true
    });

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        _process.Kill();
        _process.Dispose();
    }
}
