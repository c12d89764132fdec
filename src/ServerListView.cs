/*
 * Server list popup: registers a ServerListMediator on Awake, removes it on destroy, and on Start
 * clones the serverItem template once per entry of GameManager.serverList.
 */
using UnityEngine;

/// <summary>
/// View: Danh sách Sever trong trò chơi
/// </summary>
public class ServerListView : PopupBase
{
    public override string uiName { get { return UI_Fields.ServerList; } }

    public GameObject serverItem;

    private void Awake()
    {
        Utility.ChangeFontInObject(gameObject);
        MVC.entrance.gate.Gate.instance.registerMediator(new ServerListMediator(this));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removed by the same id that the mediator constructor uses by default.
        MVC.entrance.gate.Gate.instance.removeMediator(Events.ServerListMediator);
    }

    public override void Start()
    {
        base.Start();
        DisplayData();
    }

    /// <summary>
    /// Render dữ liệu ra Item
    /// </summary>
    private void DisplayData()
    {
        foreach (ServerGameModel item in Singleton<GameManager>.Instance.serverList)
        {
            // Each clone goes under the template's parent, has its scale reset to 1 after
            // reparenting, and is activated explicitly.
            GameObject go = GameObject.Instantiate<GameObject>(serverItem);
            go.GetComponent<ServerGameItem>().SetData(item);
            go.transform.SetParent(serverItem.transform.parent);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.SetActive(true);
        }
    }
}
