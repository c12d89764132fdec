/*
 * Window registry. openWindow reuses the open instance with that uiName or instantiates the
 * matching prefab, moves it to the end of openedWindows and activates it. closeWindow either
 * destroys the window, whose OnDestroy removes it from openedWindows, or only hides it for reuse.
 * The message, confirm and waiting helpers open their window and set its text.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quản lý cửa sổ: mở, đóng, thông báo, xác nhận, chờ
/// </summary>
public class UIManager : Singleton<UIManager>
{
    public List<PopupBase> windows = new List<PopupBase>(); //prefab các cửa sổ
    public List<PopupBase> openedWindows = new List<PopupBase>(); //cửa sổ đã mở, mở sau cùng ở cuối

    public PopupBase openWindow(string name)
    {
        PopupBase window = openedWindows.Find(w => w.uiName == name);
        if (window == null)
        {
            // Only names that have a prefab in windows can be opened.
            window = Instantiate(windows.Find(w => w.uiName == name));
        }
        // Remove then Add moves a reused window to the end without duplicating it; a new instance
        // is simply appended.
        openedWindows.Remove(window);
        openedWindows.Add(window);
        window.gameObject.SetActive(true);
        return window;
    }

    public void closeWindow(string name, bool destroy)
    {
        PopupBase window = openedWindows.Find(w => w.uiName == name);
        if (window == null)
        {
            return;
        }
        if (destroy)
        {
            Destroy(window.gameObject);
        }
        else
        {
            window.gameObject.SetActive(false);
        }
    }

    public bool isWindowOpen(string name)
    {
        PopupBase window = openedWindows.Find(w => w.uiName == name);
        return window != null && window.gameObject.activeSelf;
    }

    public void ShowMessage(string text)
    {
        ((MessageView)openWindow(UI_Fields.MessageView)).txtMessage.text = text;
    }

    public void ShowConfirm(eDialogSureType type, string text)
    {
        ConfirmView view = (ConfirmView)openWindow(UI_Fields.ConfirmView);
        view.type = type;
        view.txtMessage.text = text;
    }

    public void showWaitting(string text)
    {
        ((MessageView)openWindow(UI_Fields.WaitingView)).txtMessage.text = text;
    }

    public void closeWaitting()
    {
        closeWindow(UI_Fields.WaitingView, true);
    }
}
