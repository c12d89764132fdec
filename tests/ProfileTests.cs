using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Facebook.Unity;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The profile screen, driven as the user does through the start's scene and the web server stand-in.
/// </summary>
public class ProfileTests : SceneTests
{
    /// <summary>
    /// Multiline makes ^ and $ hold at each line, so only lines that are exactly two spaces then
    /// avatarItem count, one per shown avatar.
    /// </summary>
    private static int Avatars(string screen)
    {
        return Regex.Matches(screen, "^  avatarItem$", RegexOptions.Multiline).Count;
    }

    /// <summary>Saves n avatars, a day apart from 2020-01-01 on.</summary>
    private static void SaveAvatars(int n)
    {
        // Key i is 2020-01-01 plus i days and its bytes hold just i, so SaveAvatars(15) covers
        // January 1 to 15 with January 1 the oldest, and SaveAvatars(0) stores an empty list.
        var saved = Enumerable.Range(0, n).ToDictionary(i => new DateTime(2020, 1, 1).AddDays(i), i => new byte[] { (byte)i });
        PlayerPrefs.SetString(Fields.Cache.LIST_AVATAR, JsonConvert.SerializeObject(saved));
    }

    private static Texture2D Png()
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(new byte[] { 137, 80, 78, 71 });
        return texture;
    }

    private static void Gallery(bool withImage)
    {
        // Each call makes a new temporary folder, so Gallery(false) gives an empty gallery even if
        // an earlier test put an image in another folder.
        string folder = Directory.CreateTempSubdirectory().FullName;
        if (withImage)
            File.WriteAllBytes(Path.Combine(folder, "a.png"), new byte[] { 137, 80, 78, 71 });
        // The variable is process-wide and the last call wins; the album tests expect the pick to
        // read from this folder.
        Environment.SetEnvironmentVariable("GALLERY", folder);
    }

    [Fact]
    public void ChangedNameAndEmailShowWhenTheProfileOpensAgain()
    {
        Assert.Contains("Thay đổi thông tin thành công!", Run("open ProfileView", "type txtName Tran Van B", "type txtEmail b@example.com", "click btnChange"));
        // The first btnClose closes the message and the second closes the profile, so reopening
        // shows the stored values.
        string screen = Run("click btnClose", "click btnClose", "open ProfileView");
        Assert.Contains("txtName: Tran Van B", screen);
        Assert.Contains("txtEmail: b@example.com", screen);
    }

    [Theory]
    [InlineData("type txtName ", "click btnChange", "Nhập lại thông tin!")]
    [InlineData("type txtName Tran", "click btnChange", "Nhập lại họ tên!")]
    [InlineData("type txtEmail b@example", "click btnChange", "Nhập lại email!")]
    [InlineData("type txtNewPass abc", "click btnChangePass", "Các trường không được để trống")]
    public void GeneralTabRefusesBadInput(string type, string click, string message)
    {
        Assert.Contains("txtMessage: " + message, Run("open ProfileView", type, click));
    }

    [Fact]
    public void NothingIsSentWhenNothingChangedOrSignedInWithFacebook()
    {
        Assert.DoesNotContain("[MessageView]", Run("open ProfileView", "click btnChange"));
        // With this flag set, even an invalid email sends nothing and shows no refusal; the flag
        // is reset before asserting, so a failed check cannot leave it set for later tests.
        FB.IsLoggedIn = true;
        string screen = Run("type txtEmail b@example", "click btnChange");
        FB.IsLoggedIn = false;
        Assert.DoesNotContain("[MessageView]", screen);
    }

    [Fact]
    public void ChangedPasswordIsSaved()
    {
        Assert.Contains("Đổi mật khẩu thành công!", Run("open ProfileView", "type txtOldPass 123456", "type txtNewPass abc123", "type txtReNewPass abc123", "click btnChangePass"));
        Assert.Equal("abc123", PlayerPrefs.GetString(Fields.Cache.SAVE_PASSWORD));
    }

    [Fact]
    public void PasswordIsNotChangedWhenNewOnesDifferOrTheOldOneIsWrong()
    {
        PlayerPrefs.SetString(Fields.Cache.SAVE_PASSWORD, "123456");
        Assert.Contains("Mật khẩu mới không trùng nhau", Run("open ProfileView", "type txtOldPass 123456", "type txtNewPass abc", "type txtReNewPass abd", "click btnChangePass"));
        // btnClose closes the mismatch message; txtNewPass still holds abc from the first Run, so
        // only the old and repeated passwords are retyped, now with a wrong old one.
        Assert.Contains("Mật khẩu cũ không đúng!", Run("click btnClose", "type txtOldPass 654321", "type txtReNewPass abc", "click btnChangePass"));
        Assert.Equal("123456", PlayerPrefs.GetString(Fields.Cache.SAVE_PASSWORD));
        Assert.False(PlayerPrefs.HasKey("new_password")); //the refused new password is not left on the device
    }

    [Fact]
    public void ActivationMailHidesTheMailButton()
    {
        string screen = Run("open ProfileView", "click Active", "click btnSendMail");
        Assert.Contains("Đã gửi thư kích hoạt đến email của bạn", screen);
        Assert.DoesNotContain("btnSendMail", screen);
    }

    [Fact]
    public void SmsTemplateShowsAndTheSmsButtonHides()
    {
        string screen = Run("open ProfileView", "click Active", "click btnSendSMS");
        Assert.Contains("txtSMS: Soạn tin KH demo gửi 8085", screen);
        Assert.DoesNotContain("btnSendSMS", screen);
    }

    [Fact]
    public void TabButtonShowsItsPanelAloneAndLoadsTheSavedAvatars()
    {
        SaveAvatars(2);
        string screen = Run("open ProfileView", "click Avatar");
        Assert.Contains("  Avatar off", screen);
        Assert.DoesNotContain("txtName", screen);
        Assert.Equal(2, Avatars(screen));
        // The last opened window is the profile; listTab[1] is the avatar tab's button, which
        // takes the active colour.
        ProfileView view = (ProfileView)UIManager.Instance.openedWindows.Last();
        Assert.Equal(view.colorAcive, view.listTab[1].GetComponent<Image>().color);
    }

    [Fact]
    public void GalleryAndCameraAddThePickedImage()
    {
        // An empty saved list makes the counts exactly the picks: the album adds one image, then
        // the camera adds a second, for 2.
        SaveAvatars(0);
        Gallery(true);
        Assert.Equal(1, Avatars(Run("open ProfileView", "click Avatar", "click btnAlbum")));
        Assert.Equal(2, Avatars(Run("click btnCamera")));
    }

    [Fact]
    public void FailedPickSaysSo()
    {
        Gallery(false);
        Assert.Contains("Chọn ảnh không thành công", Run("open ProfileView", "click Avatar", "click btnAlbum"));
    }

    [Fact]
    public void ChosenAvatarIsUploadedSavedAndMarked()
    {
        SaveAvatars(0);
        Texture2D told = null;
        ManagerSingleton<EventDispatcher>.Instance.ChangeAvatar += texture => told = texture;
        Run("open ProfileView", "click Avatar");
        // Feeds a picked image directly and skips the gallery; with an empty saved list it becomes
        // the only avatarItem.
        ManagerSingleton<ProfileManager>.Instance.OnImagePickedTest(Png());
        Assert.Contains("Bạn muốn đổi avatar này?", Run("click avatarItem"));
        Assert.Contains("Đổi avatar thành công!", Run("click btnOk"));
        Assert.NotNull(told);
        Assert.EndsWith("/avatar/demo.png", Singleton<GameManager>.Instance.userInfo.avatar);
        // After reopening, the chosen item is marked by an imgSelect line right below it.
        Assert.Contains("avatarItem\n  imgSelect", Run("click btnClose", "click btnClose", "open ProfileView", "click Avatar"));
    }

    [Fact]
    public void AtMostFifteenAvatarsAreKeptTheOldestDropped()
    {
        SaveAvatars(15);
        Run("open ProfileView", "click Avatar");
        // Fifteen saved avatars plus this pick give sixteen items, and avatarItem 16 is the one
        // clicked next.
        ManagerSingleton<ProfileManager>.Instance.OnImagePickedTest(Png());
        Run("click avatarItem 16", "click btnOk");
        var saved = JsonConvert.DeserializeObject<Dictionary<DateTime, byte[]>>(PlayerPrefs.GetString(Fields.Cache.LIST_AVATAR));
        // Saving trims the list back to fifteen by dropping January 1, the oldest entry.
        Assert.Equal(15, saved.Count);
        Assert.DoesNotContain(new DateTime(2020, 1, 1), saved.Keys);
    }
}
