/*
 * Tab button base: a click makes tabManager show this tab's panel and then calls the subclass's
 * InitTab.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// quản lý nút trên tab
/// </summary>
public abstract class UITabButton : MonoBehaviour
{
    // the UITab
    public UITab tabManager;
    public GameObject panelView;
    public string tabId;

    public abstract void InitTab();
    public abstract void SetDataTab(IDictionary data);

    private void Awake()
    {
        Utility.ChangeFontInObject(gameObject);
    }

    public virtual void Start()
    {
        // Subclasses that override Start must call base.Start, or the click listener is never
        // added.
        GetComponent<Button>().onClick.AddListener(() => OnTabSelect());
    }
    private void OnTabSelect()
    {
        tabManager.ActiveTab(this);
        InitTab();
    }
}
