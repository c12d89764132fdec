using System;
using UnityEngine;

/// <summary>
/// Báo sự kiện cho các phần khác của game
/// </summary>
public class EventDispatcher : ManagerSingleton<EventDispatcher>
{
    public event Action<Texture2D> ChangeAvatar;

    public void OnChangeAvatar(Texture2D texture)
    {
        if (ChangeAvatar != null)
        {
            ChangeAvatar(texture);
        }
    }
}
