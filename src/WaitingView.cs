/// <summary>
/// View: chờ xử lý
/// </summary>
public class WaitingView : MessageView
{
    public override string uiName { get { return UI_Fields.WaitingView; } }
}
