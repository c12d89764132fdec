/*
 * Connects ProfileView to ProfileManager through Gate notifications. Requests from the tab views
 * (pick an image, upload an avatar, change the password or info, activation) are forwarded to
 * ProfileManager. Results that the manager publishes (SetupAvatar, AddAvatar, ShowActiveSMS,
 * HideActiveSMS, SendEmailActiveSuccess) are applied to the view. Every notification is ignored
 * when the view component is not a ProfileView.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MidleWare: View thông tin
/// </summary>
public class ProfileMediator : MVC.entrance.gate.ViewMediator
{
    /// <summary>
    /// Registered under Events.ProfileMediator unless another id is passed.
    /// </summary>
    public ProfileMediator(ProfileView view, uint id = Events.ProfileMediator) : base(id, view)
    {
    }

    /// <summary>
    /// Các sự kiện đăng ký nhận sự kiện
    /// </summary>
    /// <returns></returns>
    public override IList<uint> listReferNotification()
    {
        // Lists the same thirteen ids that handleNotification has cases for; adding a notification
        // means adding it in both places.
        List<uint> list = new List<uint>();
        list.Add(Events.ChoseFromAlbum);
        list.Add(Events.CaptureAvatar);
        list.Add(Events.LoadAvatarInAlbum);
        list.Add(Events.SetupAvatar);
        list.Add(Events.AvatarSelect);
        list.Add(Events.ChangePass);
        list.Add(Events.ChangeInfo);
        list.Add(Events.SendEmailActive);
        list.Add(Events.ShowSMS);
        list.Add(Events.ShowActiveSMS);
        list.Add(Events.SendEmailActiveSuccess);
        list.Add(Events.HideActiveSMS);
        list.Add(Events.AddAvatar);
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
                case Events.ChoseFromAlbum:
                    {
                        ManagerSingleton<ProfileManager>.Instance.PickImageFromAlbum();
                    }
                    break;
                case Events.CaptureAvatar:
                    {
                        ManagerSingleton<ProfileManager>.Instance.PickImageFromCamera();
                    }
                    break;
                // Reads the PlayerPrefs avatar cache, which comes back as a SetupAvatar
                // notification.
                case Events.LoadAvatarInAlbum://Load By PlayerPref
                    ManagerSingleton<ProfileManager>.Instance.LoadAvatar();
                    break;
                case Events.SetupAvatar://Setup in view
                    // The body must be the DateTime-to-PNG-bytes dictionary built by
                    // ProfileManager.LoadAvatar or SetAvatar.
                    view.SetAvatar((Dictionary<System.DateTime, byte[]>)notification.body);
                    break;
                // Uploads ProfileManager.chosen_avatar, which an AvatarItem click must already
                // have set.
                case Events.AvatarSelect://send server
                    ManagerSingleton<ProfileManager>.Instance.AvatarSelect();
                    break;
                case Events.ChangePass:
                    {
                        // The body is an object[] holding the old password, the new password and
                        // its repeat; ToString is called on each.
                        object[] body = (object[])notification.body;
                        ManagerSingleton<ProfileManager>.Instance.ChangePassword(body[0].ToString(), body[1].ToString(), body[2].ToString());
                    }
                    break;
                case Events.ChangeInfo:
                    {
                        // The body is an object[] holding the full name and the email, both cast
                        // to string.
                        object[] body = (object[])notification.body;
                        ManagerSingleton<ProfileManager>.Instance.ChangeInfo((string)body[0], (string)body[1]);
                    }
                    break;
                case Events.SendEmailActive:
                    ManagerSingleton<ProfileManager>.Instance.GetCodeActiveEmail();
                    break;
                case Events.ShowSMS:
                    ManagerSingleton<ProfileManager>.Instance.GetTempleSMS();
                    break;
                case Events.ShowActiveSMS:
                    // The body is the TempleSMSModel built in ProfileManager.OnGetTempleSMS.
                    view.ShowSendSMS((TempleSMSModel)notification.body);
                    break;
                case Events.SendEmailActiveSuccess:
                    view.HideEmail();
                    break;
                case Events.HideActiveSMS:
                    view.HideSMS();
                    break;
                case Events.AddAvatar:
                    // The body is a picked texture from OnImagePicked or OnImagePickedTest.
                    view.AddAvatar((Texture2D)notification.body);
                    break;
            }
        }
    }


}
