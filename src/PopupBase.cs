using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cửa sổ cơ sở: nút đóng, UIManager quên khi hủy
/// </summary>
public abstract class PopupBase : MonoBehaviour
{
    public Button btnClose;

    public abstract string uiName { get; }

    public virtual void Start()
    {
        btnClose.onClick.AddListener(() => UIManager.Instance.closeWindow(uiName, true));
    }

    public virtual void OnDestroy()
    {
        UIManager.Instance.openedWindows.Remove(this);
    }
}
