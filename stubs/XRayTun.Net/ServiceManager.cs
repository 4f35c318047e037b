/*
 * Stand-in for the TUN library's service manager; a real TUN adapter is a device and is not built
 * here. Initialize asks the callback for the port once, refuses -1, then listens on
 * 127.0.0.1:port and serves one client at a time until the process is stopped. A client's first
 * line is "{tunIp} {udp}"; the service prints that the TUN link is up, answers "OK", and prints
 * that it is down when the client closes.
 */
using System.Net;
using System.Net.Sockets;

namespace XRayTun.Net.Managers
{
    public class ServiceManager
    {
        private readonly Func<int> _port;

        public ServiceManager(Func<int> port) => _port = port;

        public void Initialize()
        {
            int port = _port();

            if (port == -1)
            {
                Console.WriteLine("error: the -port flag is missing or invalid");
                return;
            }

            TcpListener listener;

            try
            {
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
            }
            catch (Exception ex) when (ex is SocketException or ArgumentOutOfRangeException)
            {
                Console.WriteLine($"error: cannot listen on port {port}: {ex.Message}");
                return;
            }

            Console.WriteLine($"listening on 127.0.0.1:{port}");

            while (true)
            {
                using TcpClient client = listener.AcceptTcpClient();
                Serve(client);
            }
        }

        private static void Serve(TcpClient client)
        {
            try
            {
                using StreamReader reader = new StreamReader(client.GetStream());
                string? line = reader.ReadLine();

                if (line is null)
                    return;

                string[] parts = line.Split(' ');
                string tunIp = parts[0];
                bool udp = parts.Length > 1 && bool.TryParse(parts[1], out bool value) && value;

                Console.WriteLine($"TUN {tunIp} up (UDP {(udp ? "on" : "off")})");

                using StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                writer.WriteLine("OK");

                while (reader.ReadLine() is not null)
                {
                }

                Console.WriteLine($"TUN {tunIp} down");
            }
            catch (IOException ex)
            {
                Console.WriteLine($"error: {ex.Message}");
            }
        }
    }
}
