/*
 * Avatar tab: each time it is selected, InitTab requests LoadAvatarInAlbum so the cached avatars
 * are loaded into the view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View Avatar
/// </summary>
public class Profile_Avatar_TabView : UITabButton
{
    public override void InitTab()
    {
        //avatar view
        MVC.entrance.gate.Gate.instance.sendNotification(Events.LoadAvatarInAlbum);

    }

    public override void SetDataTab(IDictionary data)
    {
    }

    private void Awake()
    {

    }
}
