/// <summary>
/// Manager: Quản lý việc đổi sever
/// </summary>
public class ServerListManager : ManagerSingleton<ServerListManager>
{
    /// <summary>
    /// Chọn server
    /// </summary>
    /// <param name="model"></param>
    public void ChangeServer(ServerGameModel model)
    {
        // NetworkEngine does the switching. This method only forwards the chosen model.
        Singleton<NetworkEngine>.Instance.ChangeServer(model);
    }
}
