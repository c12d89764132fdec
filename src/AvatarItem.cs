/*
 * Avatar thumbnail: SetData shows a texture and records its creation time; clicking an unselected
 * item makes it the profile manager's chosen avatar and opens the change-avatar confirmation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View Avatar item load ra nhiều trên view
/// </summary>
public class AvatarItem : MonoBehaviour
{
    public RawImage img;
    public GameObject imgSelect;
    public DateTime dateCreated;
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!imgSelect.activeSelf)
            {
                ManagerSingleton<ProfileManager>.Instance.chosen_avatar = this;
                UIManager.Instance.ShowConfirm(eDialogSureType.eThayAvatar, "Bạn muốn đổi avatar này?");
            }
        });
    }

    public void SetData(Texture2D texture, DateTime date)
    {
        img = GetComponent<RawImage>();
        img.texture = texture;
        dateCreated = date;
        // Times are matched by their ToString text, so the highlight appears when this date
        // formats the same as the chosen avatar's.
        if (ManagerSingleton<ProfileManager>.Instance.chosen_avatar != null && ManagerSingleton<ProfileManager>.Instance.chosen_avatar.dateCreated.ToString().Equals(date.ToString()))
        {
            imgSelect.SetActive(true);
        }
    }
}
