// Stand-in for the game server: a TCP listener on 127.0.0.1 that accepts connections.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public static class GameServerStub
{
    private static List<TcpClient> clients = new List<TcpClient>();

    /// <summary>Starts listening on a free loopback port and gives the port.</summary>
    public static int Start()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                lock (clients)
                    clients.Add(client);
            }
        });
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }
}
