/*
 * Marks only the chosen server as current in GameManager's list, closes any earlier TcpClient,
 * then connects a new one. The current flag is set even if connecting fails; a SocketException
 * shows a message window rather than escaping.
 */
using System.Net.Sockets;

/// <summary>
/// Kết nối đến server game
/// </summary>
public class NetworkEngine : Singleton<NetworkEngine>
{
    private TcpClient client;

    public void ChangeServer(ServerGameModel model)
    {
        foreach (ServerGameModel server in Singleton<GameManager>.Instance.serverList)
        {
            server.isCurrent = server == model;
        }
        if (client != null)
        {
            client.Close();
        }
        client = new TcpClient();
        try
        {
            client.Connect(model.serverAddress, model.port);
        }
        catch (SocketException)
        {
            UIManager.Instance.ShowMessage("Không kết nối được đến " + model.serverName + "!");
        }
    }
}
