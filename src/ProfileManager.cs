/*
 * Drives profile edits for the logged-in user: picking avatar images, uploading the chosen avatar,
 * changing the password and name/email, and requesting email or SMS activation. Each request posts
 * through ServerWeb.HttpSimpleAuthentication, and a private callback handles the reply by showing
 * a message and updating GameManager's userInfo. Image picks arrive through the UM_Camera events
 * hooked in the constructor and are passed on as AddAvatar notifications. The avatar list is kept
 * in PlayerPrefs as JSON keyed by creation time and republished as SetupAvatar. chosen_avatar
 * links these steps: an AvatarItem sets it, AvatarSelect uploads its texture, and OnChangeAvatar
 * saves it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using SA.Foundation.Templates;
using UnityEngine;

/// <summary>
/// Manager: thay avatar và đổi thông tin
/// </summary>
public class ProfileManager : ManagerSingleton<ProfileManager>
{
    /// <summary>
    /// Set by AvatarItem on click; AvatarSelect, OnChangeAvatar and SetAvatar read its texture and
    /// dateCreated.
    /// </summary>
    public AvatarItem chosen_avatar; //avatar đang để chọn

    /// <summary>
    /// Replaced by SetAvatar with the dictionary it just saved.
    /// </summary>
    private Dictionary<DateTime, byte[]> avatarStore = new Dictionary<DateTime, byte[]>();
    /// <summary>
    /// Held from ChangePassword until OnChangePass, which writes it to the SAVE_PASSWORD key only
    /// when the server answers status 1.
    /// </summary>
    private string newPassword; //mật khẩu mới chờ server xác nhận, không lưu xuống máy
    /// <summary>
    /// Mở ảnh đã chụp
    /// </summary>
    /// <param name="result"></param>
    private void OnImagePicked(UM_ImagePickResult result)
    {
        // Only a successful pick with a non-null image reaches the view; anything else shows an
        // error message.
        if (result.IsSucceeded && result.image != null)
        {
            MVC.entrance.gate.Gate.instance.sendNotification(Events.AddAvatar, result.image);
        }
        else
        {
            UIManager.Instance.ShowMessage("Chọn ảnh không thành công");
        }
    }

    /// <summary>
    /// Takes the same path as a successful camera pick, but receives the texture directly without
    /// UM_Camera.
    /// </summary>
    public void OnImagePickedTest(Texture2D texture)
    {
        MVC.entrance.gate.Gate.instance.sendNotification(Events.AddAvatar, texture);
    }

    /// <summary>
    /// Save ảnh đã chụp
    /// </summary>
    /// <param name="result"></param>
    private void OnImageSaved(UM_ImageSaveResult result)
    {
        // Only a failed save or a missing path is reported; a successful save does nothing further
        // here.
        if (!result.IsSucceeded || result.imagePath == null)
        {
            UIManager.Instance.ShowMessage("Không chọn được ảnh!");
        }
    }

    /// <summary>
    /// Subscribes to the UM_Camera singleton's events when the manager is constructed, so picks
    /// started by PickImageFromAlbum or PickImageFromCamera come back to OnImagePicked.
    /// </summary>
    public ProfileManager()
    {
        SA_Singleton<UM_Camera>.Instance.OnImagePicked += OnImagePicked; //validate picture lấy
        SA_Singleton<UM_Camera>.Instance.OnImageSaved += OnImageSaved;
    }

    /// <summary>
    /// Thay avatar trên server
    /// </summary>
    /// <param name="isDone"></param>
    /// <param name="response"></param>
    /// <param name="json"></param>
    private void OnChangeAvatar(bool isDone, WWW response, IDictionary json)
    {
        // The waiting indicator is closed first, on both success and failure.
        UIManager.Instance.closeWaitting();
        if (isDone)
        {
            // On status 1 the chosen avatar's texture is broadcast through EventDispatcher and
            // saved locally by SetAvatar, and any returned DATA value becomes userInfo.avatar.
            if (json[ServerWeb.STATUS].ToString() == "1")
            {
                if (chosen_avatar != null)
                {
                    ManagerSingleton<EventDispatcher>.Instance.OnChangeAvatar((Texture2D)chosen_avatar.img.texture);
                    SetAvatar((Texture2D)chosen_avatar.img.texture);
                }

                if (json.Contains(ServerWeb.DATA))
                {
                    Singleton<GameManager>.Instance.userInfo.avatar = json[ServerWeb.DATA].ToString();
                }
            }

            // A server MSG takes priority; otherwise a generic result message is shown only when
            // no MessageView window is already open.
            if (json.Contains(ServerWeb.MSG))
            {
                UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
            }
            else if (!UIManager.Instance.isWindowOpen(UI_Fields.MessageView))
            {
                if (json[ServerWeb.STATUS].ToString() == "1")
                {
                    UIManager.Instance.ShowMessage("Thay đổi thông tin thành công!");
                }
                else
                {
                    UIManager.Instance.ShowMessage("Thay đổi thông tin không thành công!");
                }
            }
        }
        else
        {
            UIManager.Instance.ShowMessage("Thay đổi không thành công, hãy chọn avatar khác!");
        }
    }

    /// <summary>
    /// Mở ảnh từ album
    /// </summary>
    public void PickImageFromAlbum()
    {
        SA_Singleton<UM_Camera>.Instance.GetImageFromGallery();
    }

    /// <summary>
    /// Mở ảnh từ camera
    /// </summary>
    public void PickImageFromCamera()
    {
        SA_Singleton<UM_Camera>.Instance.GetImageFromCamera();
    }

    /// <summary>
    /// Load avatar đã thay
    /// </summary>
    public void LoadAvatar()
    {
        // Starts empty, so a SetupAvatar notification is always sent, carrying an empty dictionary
        // when nothing is cached.
        Dictionary<DateTime, byte[]> dic = new Dictionary<DateTime, byte[]>();
        if (PlayerPrefs.HasKey(Fields.Cache.LIST_AVATAR))
        {
            // Keys are DateTime creation times and values are PNG bytes, which Newtonsoft.Json
            // stores as base64 strings.
            dic = JsonConvert.DeserializeObject<Dictionary<DateTime, byte[]>>(PlayerPrefs.GetString(Fields.Cache.LIST_AVATAR));
        }

        MVC.entrance.gate.Gate.instance.sendNotification(Events.SetupAvatar, dic);
    }

    /// <summary>
    /// Thay avatar
    /// </summary>
    /// <param name="texture"></param>
    public void SetAvatar(Texture2D texture)
    {
        if (texture == null)
            return;

        Dictionary<DateTime, byte[]> dic = new Dictionary<DateTime, byte[]>(); //selectedDictionaryToPrefs
        if (PlayerPrefs.HasKey(Fields.Cache.LIST_AVATAR))
        {
            dic = JsonConvert.DeserializeObject<Dictionary<DateTime, byte[]>>(PlayerPrefs.GetString(Fields.Cache.LIST_AVATAR));
            // Caps the cache. With 15 stored entries, the oldest key (the first after sorting the
            // times) is removed, leaving 14, and adding the new avatar brings the count back to
            // 15. At most one entry is removed per call.
            if (dic.Count > 14)
            {
                List<DateTime> listKeys = new List<DateTime>();
                listKeys.AddRange(dic.Keys);
                listKeys.Sort();
                dic.Remove(listKeys[0]);
            }

        }

        // A date that is already cached is not re-encoded, and PlayerPrefs LIST_AVATAR is
        // rewritten only when a new avatar is added.
        if (!dic.ContainsKey(chosen_avatar.dateCreated))
        {
            dic.Add(chosen_avatar.dateCreated, texture.EncodeToPNG());
            PlayerPrefs.SetString(Fields.Cache.LIST_AVATAR, JsonConvert.SerializeObject(dic));
        }
        // The current avatar is recorded by its creation time as JSON, pointing into LIST_AVATAR
        // instead of holding image bytes.
        PlayerPrefs.SetString(Fields.Cache.CURRENT_AVATAR, JsonConvert.SerializeObject(chosen_avatar.dateCreated));
        Singleton<GameManager>.Instance.userInfo.avatarTexture = texture;
        avatarStore = dic;
        // Refreshes the avatar grid through ProfileMediator, which passes the dictionary to
        // ProfileView.SetAvatar.
        MVC.entrance.gate.Gate.instance.sendNotification(Events.SetupAvatar, dic);
    }

    /// <summary>
    /// Đại diện
    /// </summary>
    public void AvatarSelect()
    {
        // Uploads the chosen avatar's current texture as PNG, together with the user's name and
        // access token; OnChangeAvatar handles the reply.
        WWWForm form = new WWWForm();
        form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        form.AddBinaryData("avatar", ((Texture2D)chosen_avatar.img.texture).EncodeToPNG(), "avatar.png");
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_UPLOAD_AVATAR, form, OnChangeAvatar);
    }

    /// <summary>
    /// Change pass
    /// </summary>
    /// <param name="oldPass"></param>
    /// <param name="newPass"></param>
    /// <param name="reNewPass"></param>
    public void ChangePassword(string oldPass, string newPass, string reNewPass)
    {
        // Only the new password is kept and sent; reNewPass is not used here, because the general
        // tab has already checked that it matches.
        newPassword = newPass;
        WWWForm form = new WWWForm();
        form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        form.AddField("old_pass", oldPass);
        form.AddField("new_pass", newPass);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_CHANGE_PASSWORD, form, OnChangePass);
    }

    private void OnChangePass(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            // The locally saved password is updated only on status 1, using the value from the
            // latest ChangePassword call.
            if (json[ServerWeb.STATUS].ToString() == "1")
            {
                PlayerPrefs.SetString(Fields.Cache.SAVE_PASSWORD, newPassword);
            }

            // Follows the same messaging rule as OnChangeAvatar: a server MSG first, otherwise a
            // generic result unless a MessageView is open. Nothing is shown when isDone is false.
            if (json.Contains(ServerWeb.MSG))
            {
                UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
            }
            else if (!UIManager.Instance.isWindowOpen(UI_Fields.MessageView))
            {
                if (json[ServerWeb.STATUS].ToString() == "1")
                {
                    UIManager.Instance.ShowMessage("Thay đổi thông tin thành công!");
                }
                else
                {
                    UIManager.Instance.ShowMessage("Thay đổi thông tin không thành công!");
                }
            }
        }
    }

    /// <summary>
    /// Change info
    /// </summary>
    /// <param name="fullName"></param>
    /// <param name="email"></param>
    public void ChangeInfo(string fullName, string email)
    {
        // A null or empty name returns without sending a request or changing userInfo.
        if (string.IsNullOrEmpty(fullName))
        {
            return;
        }

        string[] names = fullName.Split(new string[] { " " }, System.StringSplitOptions.RemoveEmptyEntries);
        Singleton<GameManager>.Instance.userInfo.firstName = names[0];
        // The last name is everything after the first word and one separator. Example: "Ab Cd Ef"
        // gives names[0] "Ab" (2 chars), then Substring(3, 8 - 2 - 1) = "Cd Ef". A single word
        // gives an empty last name. The arithmetic assumes the text starts with its first word,
        // which the general tab ensures by trimming before it sends.
        Singleton<GameManager>.Instance.userInfo.lastname = names.Length > 1 ? fullName.Substring(names[0].Length + 1, fullName.Length - names[0].Length - 1) : string.Empty;

        WWWForm form = new WWWForm();
        form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        form.AddField("firstname", names[0]);
        form.AddField("lastname", names.Length > 1 ? fullName.Substring(names[0].Length + 1, fullName.Length - names[0].Length - 1) : string.Empty);
        form.AddField("email", email);
        form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        // The userInfo names are set before the request; the lambda captures the email, and
        // OnChange applies it only on status 1.
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_UPDATE_INFO, form, (isDone, response, json) => OnChange(isDone, response, json, email));
    }

    private void OnChange(bool isDone, WWW response, IDictionary json, string email)
    {
        // Unlike the other callbacks, this one does not read isDone; a null json counts as
        // failure. All handling, including storing the email, sits inside the MessageView check.
        if (!UIManager.Instance.isWindowOpen(UI_Fields.MessageView))
        {
            if (json != null)
            {
                if (json[ServerWeb.STATUS].ToString() == "1")
                {
                    UIManager.Instance.ShowMessage("Thay đổi thông tin thành công!");
                    Singleton<GameManager>.Instance.userInfo.email = email;
                }
                else
                {
                    UIManager.Instance.ShowMessage("Thay đổi thông tin không thành công!");
                }
            }
            else
            {
                UIManager.Instance.ShowMessage("Thay đổi thông tin không thành công!");
            }
        }
    }
    /// <summary>
    /// Get Code active from email
    /// </summary>
    public void GetCodeActiveEmail()
    {
        // The waiting indicator is shown after the request is started; OnActiveEmail closes it.
        WWWForm form = new WWWForm();
        form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_CODE_ACTIVE_EMAIL, form, OnActiveEmail);
        UIManager.Instance.showWaitting(string.Empty);
    }

    private void OnActiveEmail(bool isDone, WWW response, IDictionary json)
    {
        UIManager.Instance.closeWaitting();
        if (isDone)
        {
            if (json[ServerWeb.STATUS].ToString() == "1")
            {
                UIManager.Instance.ShowMessage("Đã gửi thư kích hoạt đến email của bạn, hãy kiểm tra!");
                MVC.entrance.gate.Gate.instance.sendNotification(Events.SendEmailActiveSuccess);
            }
            else
            {
                UIManager.Instance.ShowMessage(json.Contains(ServerWeb.MSG) ? json[ServerWeb.MSG].ToString() : "Nhận mail kích hoạt thất bại!");
            }
        }
        else
        {
            UIManager.Instance.ShowMessage("Thất bại!");
        }

    }

    public void GetTempleSMS()
    {
        Hashtable hasData = new Hashtable();
        hasData.Add("username", Singleton<GameManager>.Instance.userInfo.username);
        hasData.Add("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        // No form is sent; the username and access token go in the hashtable passed as the fourth
        // argument.
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_TEMPLE_SMS, null, OnGetTempleSMS, hasData);
        UIManager.Instance.showWaitting(string.Empty);
    }

    private void OnGetTempleSMS(bool isDone, WWW response, IDictionary json)
    {
        UIManager.Instance.closeWaitting();
        if (isDone)
        {
            if (json[ServerWeb.STATUS].ToString() == "1")
            {
                if (json.Contains(ServerWeb.DATA))
                {
                    // DATA must be a Hashtable with number and syntax entries to build the
                    // TempleSMSModel that ShowActiveSMS carries.
                    Hashtable table = json[ServerWeb.DATA] as Hashtable;
                    if (table != null)
                    {
                        TempleSMSModel data = new TempleSMSModel();
                        data.number = table["number"].ToString();
                        data.syntax = table["syntax"].ToString();
                        MVC.entrance.gate.Gate.instance.sendNotification(Events.ShowActiveSMS, data);
                    }
                }
                // HideActiveSMS is sent on every status 1, after ShowActiveSMS when data was
                // present, so the mediator calls ShowSendSMS and then HideSMS in that order.
                MVC.entrance.gate.Gate.instance.sendNotification(Events.HideActiveSMS);
            }
            else
            {
                UIManager.Instance.ShowMessage("Thất bại!");
            }
        }
        else
        {
            UIManager.Instance.ShowMessage("Thất bại!");
        }
    }

}
