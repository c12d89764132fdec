/*
 * Base popup that shows one tab panel at a time: ActiveTab first resets every tab in listTab, then
 * shows the selected panel, tints its image and disables its button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// quản lý tab
/// </summary>
public abstract class UITab : PopupBase
{
    public List<UITabButton> listTab;
    public UITabButton activeStart;
    public Color colorNormal;
    public Color colorAcive;
    public override void Start()
    {
        // Forces both colors to be fully opaque before any tab is tinted.
        colorNormal.a = colorAcive.a = 1f;
        base.Start();
        DeActiveAll();
        // activeStart takes priority; otherwise the first listed tab opens, and an empty list
        // leaves every panel hidden.
        if (activeStart)
        {
            ActiveTab(activeStart);
        }
        else if (listTab.Count > 0)
        {
            ActiveTab(listTab[0]);
        }
    }

    public void ActiveTab(UITabButton tab)
    {
        DeActiveAll();
        tab.panelView.SetActive(true);
        tab.GetComponent<Button>().enabled = false;
        tab.GetComponent<Image>().color = colorAcive;
    }

    public virtual void DeActiveAll()
    {
        foreach (var tab in listTab)
        {
            tab.panelView.SetActive(false);
            tab.GetComponent<Image>().color = colorNormal;
            tab.GetComponent<Button>().enabled = true;
        }
    }
}
