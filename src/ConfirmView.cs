using UnityEngine.UI;

/// <summary>
/// View: xác nhận, OK thực hiện theo loại hộp thoại
/// </summary>
public class ConfirmView : MessageView
{
    public Button btnOk;
    public eDialogSureType type;

    public override string uiName { get { return UI_Fields.ConfirmView; } }

    public override void Start()
    {
        base.Start();
        btnOk.onClick.AddListener(() =>
        {
            UIManager.Instance.closeWindow(uiName, true);
            if (type == eDialogSureType.eThayAvatar)
            {
                MVC.entrance.gate.Gate.instance.sendNotification(Events.AvatarSelect);
            }
        });
    }
}
