/*
 * Settings popup: three sliders pass vibrate, sound and music levels to AudioManager, and buttons
 * show the hotline, open the help view or open the profile view. Saved values are read from
 * PlayerPrefs after the listeners are attached.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingView : PopupBase
{
    public Slider sldVibrate;
    public Slider sldAudio;
    public Slider sldMusic;
    public Button btnInfor;
    public Button btnCall;
    public Button btnEmail;

    public override void Start()
    {
        base.Start();

        sldVibrate.onValueChanged.AddListener(OnChangeVibrate);
        sldAudio.onValueChanged.AddListener(OnChangeAudio);
        sldMusic.onValueChanged.AddListener(OnChangeMusic);
        btnInfor.onClick.AddListener(() => OnClickInfor());
        btnCall.onClick.AddListener(() => OnClickCall());
        btnEmail.onClick.AddListener(() => OnClickEmail());
        // Runs after the listeners are added, so setting a slider from a saved value also calls
        // the matching AudioManager method.
        ViewDataSave();
    }

    private void ViewDataSave()
    {
        // A missing key leaves the slider at its scene value.
        if (PlayerPrefs.HasKey("sound"))
        {
            sldAudio.value = PlayerPrefs.GetFloat("sound");
        }

        if (PlayerPrefs.HasKey("music"))
        {
            sldMusic.value = PlayerPrefs.GetFloat("music");
        }

        if (PlayerPrefs.HasKey("vibrate"))
        {
            sldVibrate.value = PlayerPrefs.GetFloat("vibrate");
        }
    }

    private void OnClickCall()
    {
        // Shows nothing when no contact or mobile number is set.
        if (Singleton<GameManager>.Instance.contact != null && !string.IsNullOrEmpty(Singleton<GameManager>.Instance.contact.mobile))
        {
            UIManager.Instance.ShowMessage("Hãy gọi đến số hotline " + Singleton<GameManager>.Instance.contact.mobile + " để được tư vấn!");
        }
    }

    private void OnClickEmail()
    {
        // Opens the target window before closing this one.
        UIManager.Instance.openWindow(UI_Fields.HelpView);
        UIManager.Instance.closeWindow(UI_Fields.SettingView, true);
    }

    private void OnClickInfor()
    {
        UIManager.Instance.openWindow(UI_Fields.ProfileView);
        UIManager.Instance.closeWindow(UI_Fields.SettingView, true);
    }

    private void OnChangeMusic(float index)
    {
        // The raw slider value is passed through unchanged.
        Singleton<AudioManager>.Instance.OnOffMusic(index);
    }

    private void OnChangeAudio(float index)
    {
        Singleton<AudioManager>.Instance.OnOffSound(index);
    }

    private void OnChangeVibrate(float index)
    {
        Singleton<AudioManager>.Instance.OnOffVibrate(index);
    }

    public override string uiName
    {
        get { return UI_Fields.SettingView; }
    }
}
