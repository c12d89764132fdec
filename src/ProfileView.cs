/*
 * The profile window, a tab view that reaches the rest of the game through Gate. Awake registers a
 * ProfileMediator, OnDestroy removes it by the ProfileMediator id, and the album and camera
 * buttons send notifications. Avatar entries are copies of the hidden avatarItem template, tracked
 * in avatars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View: Thông tin tài khoản, avatar, kích hoạt
/// </summary>
public class ProfileView : UITab
{
    public Button btnAlbum;
    public Button btnCamera;
    public GameObject avatarItem; //mẫu AvatarItem, ẩn
    public Text txtSMS;
    public Button btnSendMail;
    public Button btnSendSMS;
    private List<GameObject> avatars = new List<GameObject>();

    public override string uiName { get { return UI_Fields.ProfileView; } }

    private void Awake()
    {
        MVC.entrance.gate.Gate.instance.registerMediator(new ProfileMediator(this));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        MVC.entrance.gate.Gate.instance.removeMediator(Events.ProfileMediator);
    }

    public override void Start()
    {
        base.Start();
        btnAlbum.onClick.AddListener(() => MVC.entrance.gate.Gate.instance.sendNotification(Events.ChoseFromAlbum));
        btnCamera.onClick.AddListener(() => MVC.entrance.gate.Gate.instance.sendNotification(Events.CaptureAvatar));
    }

    /// <summary>
    /// Hiện các avatar đã lưu
    /// </summary>
    public void SetAvatar(Dictionary<DateTime, byte[]> dic)
    {
        // Earlier copies are cleared first, so calling SetAvatar again replaces the set instead of
        // duplicating it. The template itself is never in the list.
        foreach (GameObject go in avatars)
        {
            Destroy(go);
        }
        avatars.Clear();
        foreach (KeyValuePair<DateTime, byte[]> item in dic)
        {
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(item.Value);
            ShowAvatar(texture, item.Key);
        }
    }

    public void AddAvatar(Texture2D texture)
    {
        // A new avatar is dated now and appended after the existing entries, without clearing
        // them.
        ShowAvatar(texture, DateTime.Now);
    }

    private void ShowAvatar(Texture2D texture, DateTime date)
    {
        GameObject go = Instantiate(avatarItem);
        go.GetComponent<AvatarItem>().SetData(texture, date);
        // Copies go under the template's parent, beside it in the same panel. They are then shown
        // while the template stays hidden.
        go.transform.SetParent(avatarItem.transform.parent);
        go.SetActive(true);
        avatars.Add(go);
    }

    public void ShowSendSMS(TempleSMSModel model)
    {
        txtSMS.text = "Soạn tin " + model.syntax + " gửi " + model.number;
    }

    public void HideSMS()
    {
        btnSendSMS.gameObject.SetActive(false);
    }

    public void HideEmail()
    {
        btnSendMail.gameObject.SetActive(false);
    }
}
