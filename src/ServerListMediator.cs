using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MidleWare: Chọn sever
/// </summary>
public class ServerListMediator : MVC.entrance.gate.ViewMediator
{
    public ServerListMediator(ServerListView view, uint id = Events.ServerListMediator) : base(id, view)
    {
    }

    /// <summary>
    /// Trả về danh sách các id cần phải giao tiếp với Command
    /// </summary>
    /// <returns></returns>
    public override IList<uint> listReferNotification()
    {
        // ChangeServer is the only notification this mediator receives.
        List<uint> list = new List<uint>();
        list.Add(Events.ChangeServer);
        return list;
    }

    /// <summary>
    /// Nhận các sự kiện cần thiết
    /// </summary>
    /// <param name="notification"></param>
    public override void handleNotification(MVC.interfaces.INotification notification)
    {
        // The change is ignored when the view component is not a ServerListView, even though the
        // view is not otherwise used.
        ServerListView view = _viewComponent as ServerListView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case Events.ChangeServer:
                    {
                        ManagerSingleton<ServerListManager>.Instance.ChangeServer((ServerGameModel)notification.body);
                    }
                    break;
            }
        }
    }

}
