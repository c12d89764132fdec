/*
 * Activation tab: shows the user's name and email read-only and offers email or SMS activation,
 * each sent as a Gate notification that ProfileMediator forwards to ProfileManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// View: Kích hoạt thông tin
/// </summary>
public class Profile_Active_TabView : UITabButton
{
    public InputField inputEmail;
    public InputField inputCode;
    public InputField inputUsername;
    public Button btnSendMail;
    public Button btnSendCode;
    public Button btnSendSMS;

    public override void InitTab()
    {
    }

    public override void SetDataTab(IDictionary data)
    {
        
    }

    public override void Start()
    {
        base.Start();
        inputUsername.text = Singleton<GameManager>.Instance.userInfo.username;
        inputEmail.text = Singleton<GameManager>.Instance.userInfo.email;
        inputUsername.interactable = false;
        inputEmail.interactable = false;
        
        // Email sending is disabled once the email is active; SendMail also disables it after one
        // request.
        if (Singleton<GameManager>.Instance.userInfo.email_active)
        {
            btnSendMail.interactable = false;
        }

        // Any recorded mobile_active_time disables SMS activation.
        if (Singleton<GameManager>.Instance.userInfo.mobile_active_time != null)
        {
            btnSendSMS.interactable = false;
        }

        btnSendMail.onClick.AddListener(() => SendMail());
        // ShowSMS fetches the SMS number and syntax, which come back as ShowActiveSMS.
        btnSendSMS.onClick.AddListener(() => MVC.entrance.gate.Gate.instance.sendNotification(Events.ShowSMS));
    }

    private void SendMail()
    {
        MVC.entrance.gate.Gate.instance.sendNotification(Events.SendEmailActive);
        btnSendMail.interactable = false;
    }

}
