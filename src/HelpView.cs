/// <summary>
/// View: trợ giúp
/// </summary>
public class HelpView : PopupBase
{
    public override string uiName { get { return UI_Fields.HelpView; } }
}
