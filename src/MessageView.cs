using UnityEngine.UI;

/// <summary>
/// View: thông báo
/// </summary>
public class MessageView : PopupBase
{
    public Text txtMessage;

    public override string uiName { get { return UI_Fields.MessageView; } }
}
