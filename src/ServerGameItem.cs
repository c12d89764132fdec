/*
 * Shows a server's name and current mark; clicking the row sends ChangeServer with that model to
 * Gate. Each SetData call adds another listener.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View: 1 server trong danh sách
/// </summary>
public class ServerGameItem : MonoBehaviour
{
    public Text txtName;
    public GameObject imgCurrent;

    public void SetData(ServerGameModel model)
    {
        txtName.text = model.serverName;
        imgCurrent.SetActive(model.isCurrent);
        GetComponent<Button>().onClick.AddListener(() => MVC.entrance.gate.Gate.instance.sendNotification(Events.ChangeServer, model));
    }
}
