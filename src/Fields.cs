/// <summary>
/// Tên khóa lưu PlayerPrefs
/// </summary>
public static class Fields
{
    public static class Cache
    {
        public const string LIST_AVATAR = "list_avatar";
        public const string CURRENT_AVATAR = "current_avatar";
        public const string SAVE_PASSWORD = "save_password";
    }
}

/// <summary>
/// Tên các cửa sổ
/// </summary>
public static class UI_Fields
{
    public const string MessageView = "MessageView";
    public const string ServerList = "ServerList";
    public const string SettingView = "SettingView";
    public const string HelpView = "HelpView";
    public const string ProfileView = "ProfileView";
    public const string ConfirmView = "ConfirmView";
    public const string WaitingView = "WaitingView";
}

/// <summary>
/// Loại hộp thoại xác nhận
/// </summary>
public enum eDialogSureType
{
    eThayAvatar
}
