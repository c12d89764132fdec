/*
 * Builds a headless scene, then runs text commands against it and prints the shown UI as text.
 * Load starts both local servers, fills GameManager with a user and two server entries, and
 * registers window prefabs on UIManager; each prefab is built by Window and has its empty widget
 * fields filled by Fill. Run resolves its target among the shown objects of open windows, applies
 * the action, drains pending coroutines, and returns Screen's listing. Widgets are found by
 * GameObject name, which Fill sets to the field name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the scene as Unity would load it, passes on clicks and typing, prints what the screen shows.
/// </summary>
public class Scene
{
    public static Scene Load()
    {
        // The web server's address becomes ServerWeb.HOST, so every URL_ property points at it.
        // The account matches the user set on GameManager below.
        ServerWeb.HOST = WebServerStub.Start(new WebAccount { username = "demo", password = "123456", accessToken = "token-demo", firstName = "Nguyen", lastName = "Van A", email = "demo@example.com" });
        int port = GameServerStub.Start();

        GameObject game = new GameObject("GameManager");
        // The object is active, so AddComponent runs Awake here. Singleton's Awake then makes this
        // component GameManager.Instance, so none is created later on first use.
        GameManager gm = game.AddComponent<GameManager>();
        gm.userInfo = new UserInfo { username = "demo", accessToken = "token-demo", firstName = "Nguyen", lastname = "Van A", email = "demo@example.com" };
        gm.contact.mobile = "19001234";
        gm.font = new Font { name = "font" };
        foreach (string type in new[] { "default", "normal" })
        {
            // Names count up from the list's size: the first pass gives "Server 1" (default), the
            // second gives "Server 2" (normal).
            string name = "Server " + (gm.serverList.Count + 1);
            gm.serverList.Add(new ServerGameModel(new Hashtable { { "name", name }, { "ip_address", "127.0.0.1" }, { "port", port }, { "type", type } }));
        }
        // Fill gives musicSource and soundSource child objects with an AudioSource each. The bool
        // vibrate is not a widget type and is skipped.
        Fill(game.AddComponent<AudioManager>(), game.transform);

        UIManager ui = game.AddComponent<UIManager>();
        // Window runs this build step before Fill, so fields set here are kept. Inherited fields
        // left empty, such as btnClose, still get children.
        ui.windows.Add(Window<ProfileView>(view =>
        {
            view.colorNormal = new Color(0.6f, 0.6f, 0.6f, 1f);
            view.colorAcive = new Color(1f, 0.8f, 0f, 1f);
            // The later indexes rely on this order: 1 is the Avatar tab and 2 is the Active tab.
            // Each tab gets its own panelView child.
            view.listTab = new List<UITabButton> { Tab<Profile_General_TabView>(view, "General"), Tab<Profile_Avatar_TabView>(view, "Avatar"), Tab<Profile_Active_TabView>(view, "Active") };
            // The view's send buttons are the same objects as the Active tab's, not copies.
            Profile_Active_TabView active = (Profile_Active_TabView)view.listTab[2];
            view.btnSendMail = active.btnSendMail;
            view.btnSendSMS = active.btnSendSMS;
            view.txtSMS = Child(active.panelView.transform, "txtSMS").AddComponent<Text>();
            Transform avatars = view.listTab[1].panelView.transform;
            view.btnAlbum = Child(avatars, "btnAlbum").AddComponent<Button>();
            view.btnCamera = Child(avatars, "btnCamera").AddComponent<Button>();
            // The template is inactive, so Shown skips it and only copies made by ShowAvatar
            // appear on screen.
            view.avatarItem = Template(avatars, "avatarItem");
            AvatarItem item = view.avatarItem.AddComponent<AvatarItem>();
            item.img = view.avatarItem.AddComponent<RawImage>();
            Fill(item, view.avatarItem.transform);
            item.imgSelect.SetActive(false);
        }));
        ui.windows.Add(Window<ServerListView>(view =>
        {
            view.serverItem = Template(view.transform, "serverItem");
            Fill(view.serverItem.AddComponent<ServerGameItem>(), view.serverItem.transform);
        }));
        ui.windows.Add(Window<SettingView>());
        ui.windows.Add(Window<HelpView>());
        ui.windows.Add(Window<MessageView>());
        ui.windows.Add(Window<ConfirmView>());
        ui.windows.Add(Window<WaitingView>());
        return new Scene();
    }

    /// <summary>Runs one command: open WINDOW, click NAME [N], type NAME TEXT, slide NAME VALUE; then the frames, then the screen.</summary>
    public string Run(string line)
    {
        // The line is split into at most three parts, so TEXT keeps its spaces. "type txtName Van
        // B" gives ["type","txtName","Van B"].
        string[] p = line.Split(' ', 3);
        // The target is resolved before acting, against the current screen. Only click reads the
        // third part as an index, and a non-numeric index makes int.Parse throw.
        Selectable target = p.Length > 1 ? Find(p[1], p[0] == "click" && p.Length > 2 ? int.Parse(p[2]) : 1) : null;
        if (p[0] == "open" && p.Length > 1 && UIManager.Instance.windows.Exists(w => w.uiName == p[1]))
            UIManager.Instance.openWindow(p[1]);
        else if (p[0] == "click" && target is Button button)
            button.onClick.Invoke();
        else if (p[0] == "type" && target is InputField input)
            input.text = p.Length > 2 ? p[2] : "";
        else if (p[0] == "slide" && target is Slider slider && p.Length > 2)
            slider.value = float.Parse(p[2], CultureInfo.InvariantCulture);
        else
            return "Không thực hiện được: " + line + "\n";
        // This runs only after a successful action, so web requests that the action started are
        // finished before the screen is read.
        Engine.RunFrames();
        return Screen();
    }

    /// <summary>Each open window, the one opened last first, with each shown object that holds something.</summary>
    public string Screen()
    {
        StringBuilder s = new StringBuilder();
        foreach (PopupBase window in Windows())
        {
            s.AppendLine("[" + window.uiName + "]");
            foreach (GameObject go in Shown(window.gameObject))
            {
                Text text = go.GetComponent<Text>();
                InputField input = go.GetComponent<InputField>();
                Slider slider = go.GetComponent<Slider>();
                Selectable selectable = go.GetComponent<Selectable>();
                // The shown value comes from the first component present: Text, then InputField,
                // then Slider. A slider at 0.5 prints "  name: 0.5".
                string value = text ? ": " + text.text : input ? ": " + input.text : slider ? ": " + slider.value.ToString(CultureInfo.InvariantCulture) : "";
                // " off" marks exactly the widgets that Find refuses.
                s.AppendLine("  " + go.name + value + (selectable && !(selectable.interactable && selectable.enabled) ? " off" : ""));
            }
        }
        return s.ToString();
    }

    private static IEnumerable<PopupBase> Windows()
    {
        // openedWindows keeps the newest window last, so reversing lists it first. activeSelf
        // drops windows that were hidden rather than destroyed.
        return Enumerable.Reverse(UIManager.Instance.openedWindows).Where(w => w.gameObject.activeSelf);
    }

    private static IEnumerable<GameObject> Shown(GameObject root)
    {
        // The list includes root itself. Inactive subtrees are excluded, as are bare containers
        // made by Child that have no Graphic or Selectable.
        return root.GetComponentsInChildren<Transform>(false).Select(t => t.gameObject).Where(go => go.GetComponent<Graphic>() || go.GetComponent<Selectable>());
    }

    private Selectable Find(string name, int n)
    {
        // n counts same-named objects across all open windows in screen order, so "click btnClose
        // 2" picks the second btnClose listed.
        GameObject go = Windows().SelectMany(w => Shown(w.gameObject)).Where(g => g.name == name).Skip(n - 1).FirstOrDefault();
        Selectable target = go ? go.GetComponent<Selectable>() : null;
        return target && target.interactable && target.enabled ? target : null;
    }

    private static T Window<T>(Action<T> build = null) where T : PopupBase
    {
        GameObject root = new GameObject(typeof(T).Name);
        // The prefab is made inactive before components are added, so Awake and Start run only on
        // copies that openWindow activates. The prefab's buttons never get Start's listeners.
        root.SetActive(false);
        T view = root.AddComponent<T>();
        build?.Invoke(view);
        Fill(view, root.transform);
        return view;
    }

    private static T Tab<T>(ProfileView view, string name) where T : UITabButton
    {
        GameObject button = Child(view.transform, name);
        button.AddComponent<Button>();
        button.AddComponent<Image>();
        T tab = button.AddComponent<T>();
        tab.tabManager = view;
        tab.panelView = Child(view.transform, "panelView");
        Fill(tab, tab.panelView.transform);
        return tab;
    }

    private static GameObject Template(Transform parent, string name)
    {
        GameObject go = Child(parent, name);
        go.SetActive(false);
        // The Button lets ServerGameItem.SetData's GetComponent<Button>() succeed on copies.
        go.AddComponent<Button>();
        return go;
    }

    private static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>Gives each empty public field of a widget type a child object named after the field; a GameObject field gets an Image.</summary>
    private static void Fill(Component owner, Transform parent)
    {
        foreach (FieldInfo f in owner.GetType().GetFields())
        {
            // && binds tighter than ||, so the test is "GameObject, or a non-abstract Component".
            // Abstract types are skipped because they cannot be created.
            bool widget = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract;
            if (widget && f.GetValue(owner) == null)
            {
                GameObject go = Child(parent, f.Name);
                // A GameObject field gets an Image so that Shown lists the object.
                Component c = go.AddComponent(f.FieldType == typeof(GameObject) ? typeof(Image) : f.FieldType);
                f.SetValue(owner, f.FieldType == typeof(GameObject) ? go : c);
            }
        }
    }
}
