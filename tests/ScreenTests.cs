/*
 * Loads a new scene of the start for every test and drives the server list and settings screens
 * through it with text commands, plus direct checks of ServerGameModel parsing and
 * Utility.Input.IsEmail. SceneTests holds the scene. Run sends each command in order and keeps
 * only the screen after the last one, so later Run calls in a test continue where earlier ones
 * left off.
 */
using System.Collections;
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// A new scene of the start for each test; Run gives the screen after the last command.
/// </summary>
public abstract class SceneTests
{
    /// <summary>
    /// xUnit builds a new test class instance for each test, so this initializer loads a separate
    /// scene per test.
    /// </summary>
    private readonly Scene scene = Scene.Load();

    protected SceneTests()
    {
        ManagerSingleton<ProfileManager>.Instance.chosen_avatar = null; // as at a fresh start: an avatar chosen by an earlier test in the same second would mark a new one
    }

    protected string Run(params string[] lines)
    {
        // Run with no commands returns null.
        string screen = null;
        foreach (string line in lines)
            screen = scene.Run(line);
        return screen;
    }
}

/// <summary>
/// The server list and settings screens, driven as the user does through the start's scene.
/// </summary>
public class ScreenTests : SceneTests
{
    [Fact]
    public void ChosenServerIsConnectedAndMarked()
    {
        Assert.DoesNotContain("[MessageView]", Run("open ServerList", "click serverItem 2", "click btnClose"));
        // The reopened list marks Server 2 as current with an imgCurrent line under its name.
        Assert.Contains("txtName: Server 2\n  imgCurrent", Run("open ServerList"));
    }

    [Fact]
    public void FailedServerConnectionIsShown()
    {
        // Port 0 lets the system pick a free port, and stopping the listener right after leaves
        // nothing listening there, so connecting to the second server (serverItem 2, index 1)
        // fails.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Singleton<GameManager>.Instance.serverList[1].port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Assert.Contains("Không kết nối được đến Server 2!", Run("open ServerList", "click serverItem 2"));
    }

    [Fact]
    public void ServerModelReadsItsEntry()
    {
        // The port arrives as the string 4000 and is read as the number 4000, while ws_port and
        // wss_port are given as numbers; type default makes the model current.
        ServerGameModel model = new ServerGameModel(new Hashtable { { "ip_address", "10.1.1.1" }, { "type", "default" }, { "name", "S" }, { "port", "4000" }, { "zone", "z" }, { "ws_port", 81 }, { "wss_port", 443 }, { "wss_host", "h" }, { "ws_host", "w" } });
        Assert.Equal(("10.1.1.1", true, "S", 4000, "z", 81, 443, "h", "w"), (model.serverAddress, model.isCurrent, model.serverName, model.port, model.serverZone, model.ws_port, model.wss_port, model.wss_host, model.ws_host));
        // Any other type is not current, and a table holding only the type key still builds a
        // model.
        Assert.False(new ServerGameModel(new Hashtable { { "type", "normal" } }).isCurrent);
    }

    [Fact]
    public void SlidersApplyAndShowAgain()
    {
        Run("open SettingView", "slide sldMusic 0.3", "slide sldAudio 0.2", "slide sldVibrate 1", "click btnClose");
        string screen = Run("open SettingView");
        // The trailing newline makes each check match the whole value, so 0.35 would not pass for
        // 0.3.
        Assert.Contains("sldMusic: 0.3\n", screen);
        Assert.Contains("sldAudio: 0.2\n", screen);
        Assert.Contains("sldVibrate: 1\n", screen);
        Assert.Equal(0.3f, AudioManager.Instance.musicSource.volume);
        Assert.Equal(0.2f, AudioManager.Instance.soundSource.volume);
    }

    [Fact]
    public void SettingButtonsCallHelpAndProfile()
    {
        Assert.Contains("Hãy gọi đến số hotline 19001234 để được tư vấn!", Run("open SettingView", "click btnCall"));
        string screen = Run("click btnClose", "click btnEmail");
        // btnEmail replaces the settings window with the help window rather than opening on top of
        // it; btnInfor does the same with the profile.
        Assert.StartsWith("[HelpView]", screen);
        Assert.DoesNotContain("[SettingView]", screen);
        screen = Run("click btnClose", "open SettingView", "click btnInfor");
        Assert.StartsWith("[ProfileView]", screen);
        Assert.DoesNotContain("[SettingView]", screen);
    }

    [Theory]
    [InlineData("demo@example.com", true)]
    [InlineData("demo@example", false)]
    [InlineData("de mo@example.com", false)]
    public void IsEmailWantsOneAtAndADottedDomain(string text, bool isEmail)
    {
        // A dotted domain passes, while a domain with no dot fails and so does a space before the
        // @.
        Assert.Equal(isEmail, Utility.Input.IsEmail(text));
    }
}
