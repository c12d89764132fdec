using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MidleWare: View thông tin
/// </summary>
public class ProfileMediator : MVC.entrance.gate.ViewMediator
{
    public ProfileMediator(ProfileView view, uint id = Events.ProfileMediator) : base(id, view)
    {
    }

    /// <summary>
    /// Các sự kiện đăng ký nhận sự kiện
    /// </summary>
    /// <returns></returns>
    public override IList<uint> listReferNotification()
    {
        List<uint> list = new List<uint>();
        list.Add((uint)Events.ChoseFromAlbum);
        list.Add((uint)Events.CaptureAvatar);
        list.Add((uint)Events.LoadAvatarInAlbum);
        list.Add((uint)Events.SetupAvatar);
        list.Add((uint)Events.AvatarSelect);
        list.Add((uint)Events.ChangePass);
        list.Add((uint)Events.ChangeInfo);
        list.Add((uint)Events.SendEmailActive);
        list.Add((uint)Events.ShowSMS);
        list.Add((uint)Events.ShowActiveSMS);
        list.Add((uint)Events.SendEmailActiveSuccess);
        list.Add((uint)Events.HideActiveSMS);
        list.Add((uint)Events.AddAvatar);
        return list;
    }

    /// <summary>
    /// Đăng ký nhận sự kiện
    /// </summary>
    /// <param name="notification"></param>
    public override void handleNotification(MVC.interfaces.INotification notification)
    {
        ProfileView view = _viewComponent as ProfileView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case (uint)Events.ChoseFromAlbum:
                    {
                        ManagerSingleton<ProfileManager>.Instance.PickImageFromAlbum();
                    }
                    break;
                case (uint)Events.CaptureAvatar:
                    {
                        ManagerSingleton<ProfileManager>.Instance.PickImageFromCamera();
                    }
                    break;
                case (uint)Events.LoadAvatarInAlbum://Load By PlayerPref
                    ManagerSingleton<ProfileManager>.Instance.LoadAvatar();
                    break;
                case (uint)Events.SetupAvatar://Setup in view
                    view.SetAvatar((Dictionary<System.DateTime, byte[]>)notification.body);
                    break;
                case (uint)Events.AvatarSelect://send server
                    ManagerSingleton<ProfileManager>.Instance.AvatarSelect();
                    break;
                case (uint)Events.ChangePass:
                    {
                        object[] body = (object[])notification.body;
                        ManagerSingleton<ProfileManager>.Instance.ChangePassword(body[0].ToString(), body[1].ToString(), body[2].ToString());
                    }
                    break;
                case (uint)Events.ChangeInfo:
                    {
                        object[] body = (object[])notification.body;
                        ManagerSingleton<ProfileManager>.Instance.ChangeInfo((string)body[0], (string)body[1]);
                    }
                    break;
                case (uint)Events.SendEmailActive:
                    ManagerSingleton<ProfileManager>.Instance.GetCodeActiveEmail();
                    break;
                case (uint)Events.ShowSMS:
                    ManagerSingleton<ProfileManager>.Instance.GetTempleSMS();
                    break;
                case (uint)Events.ShowActiveSMS:
                    view.ShowSendSMS((TempleSMSModel)notification.body);
                    break;
                case (uint)Events.SendEmailActiveSuccess:
                    view.HideEmail();
                    break;
                case (uint)Events.HideActiveSMS:
                    view.HideSMS();
                    break;
                case (uint)Events.AddAvatar:
                    view.AddAvatar((Texture2D)notification.body);
                    break;
            }
        }
    }


}
