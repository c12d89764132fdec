/*
 * Account tab: fills the username, full name and email from userInfo and validates edits before
 * sending ChangePass or ChangeInfo notifications. While the user is logged in with Facebook, the
 * password fields are locked and the info button does nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View Thông tin tài khoản
/// </summary>
public class Profile_General_TabView : UITabButton
{
    public InputField txtUserName;
    public InputField txtName;
    public InputField txtOldPass;
    public InputField txtNewPass;
    public InputField txtReNewPass;
    public InputField txtEmail;
    public Button btnChange;
    public Button btnChangePass;
    public override void InitTab()
    {

        // Runs on tab select and disables the input components themselves, while Start also makes
        // them non-interactable.
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            txtReNewPass.enabled = txtOldPass.enabled = txtNewPass.enabled = false;
        }
    }

    public override void Start()
    {
        base.Start();
        txtUserName.text = Singleton<GameManager>.Instance.userInfo.username;
        txtName.text = Singleton<GameManager>.Instance.userInfo.fullName;
        txtEmail.text = Singleton<GameManager>.Instance.userInfo.email;

        if (Facebook.Unity.FB.IsLoggedIn)
        {
            txtReNewPass.interactable = txtOldPass.interactable = txtNewPass.interactable = false;
        }


        btnChangePass.onClick.AddListener(() =>
        {
            // When all three password fields are empty, no password change is wanted and the click
            // does nothing.
            if (!string.IsNullOrEmpty(txtOldPass.text) || !string.IsNullOrEmpty(txtNewPass.text) || !string.IsNullOrEmpty(txtReNewPass.text))
            {
                Utility.ShowDebugLog("Not emty.....");

                // Once any field is filled, all three are required.
                if (string.IsNullOrEmpty(txtOldPass.text) || string.IsNullOrEmpty(txtNewPass.text) || string.IsNullOrEmpty(txtReNewPass.text))
                {
                    UIManager.Instance.ShowMessage("Các trường không được để trống");
                    return;
                }

                // Compares the new password and its repeat exactly, case-sensitively.
                if (!txtNewPass.text.Equals(txtReNewPass.text))
                {
                    UIManager.Instance.ShowMessage("Mật khẩu mới không trùng nhau. Vui lòng kiểm tra lại!");
                    return;
                }

                // The body order (old, new, repeat) must match the mediator's reading of body[0],
                // body[1] and body[2].
                MVC.entrance.gate.Gate.instance.sendNotification(Events.ChangePass, new object[] { txtOldPass.text, txtNewPass.text, txtReNewPass.text });
            }
        });

        btnChange.onClick.AddListener(() =>
        {
            // Name and email edits are ignored entirely for Facebook logins.
            if (!Facebook.Unity.FB.IsLoggedIn)
            {
                if (!string.IsNullOrEmpty(txtName.text) && !string.IsNullOrEmpty(txtEmail.text))
                {
                    string[] names = txtName.text.Split(new string[] { " " }, System.StringSplitOptions.RemoveEmptyEntries);
                    // The name must have at least two space-separated words, which
                    // ProfileManager.ChangeInfo splits into a first and last name.
                    if (names.Length <= 1)
                    {
                        UIManager.Instance.ShowMessage("Nhập lại họ tên!");
                        return;
                    }

                    if (!Utility.Input.IsEmail(txtEmail.text))
                    {
                        UIManager.Instance.ShowMessage("Nhập lại email!");
                        return;
                    }

                    // A request is sent only when the name or email differs from userInfo;
                    // unchanged input gives no message. The comparison uses the untrimmed text,
                    // while the values sent are trimmed.
                    if (!txtName.text.Equals(Singleton<GameManager>.Instance.userInfo.fullName) || !txtEmail.text.Equals(Singleton<GameManager>.Instance.userInfo.email))
                    {
                        MVC.entrance.gate.Gate.instance.sendNotification(Events.ChangeInfo, new object[] { txtName.text.Trim(), txtEmail.text.Trim() });
                    }
                }
                else
                {
                    UIManager.Instance.ShowMessage("Nhập lại thông tin!");
                }
            }
        });
    }

    public override void SetDataTab(IDictionary data)
    {
    }
}
