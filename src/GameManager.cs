using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dữ liệu chung của game, điền khi đăng nhập
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public UserInfo userInfo = new UserInfo();
    public List<ServerGameModel> serverList = new List<ServerGameModel>();
    public ContactInfo contact = new ContactInfo();
    public Font font;
}

/// <summary>
/// Thông tin người chơi
/// </summary>
public class UserInfo
{
    public string username;
    public string accessToken;
    public string firstName;
    public string lastname;
    public string email;
    public bool email_active;
    public DateTime? mobile_active_time;
    public string avatar;
    public Texture2D avatarTexture;

    public string fullName
    {
        get { return (firstName + " " + lastname).Trim(); }
    }
}

/// <summary>
/// Liên hệ hỗ trợ
/// </summary>
public class ContactInfo
{
    public string mobile;
}
