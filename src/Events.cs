/// <summary>
/// Id của mediator và thông báo
/// </summary>
public static class Events
{
    /// <summary>
    /// Mediator ids are the keys under which Gate stores a mediator; ProfileView passes
    /// ProfileMediator to removeMediator.
    /// </summary>
    public const uint ProfileMediator = 1;
    public const uint ServerListMediator = 2;
    /// <summary>
    /// From here on the values are notification ids. ProfileView's album and camera buttons send
    /// ChoseFromAlbum and CaptureAvatar.
    /// </summary>
    public const uint ChoseFromAlbum = 3;
    public const uint CaptureAvatar = 4;
    public const uint LoadAvatarInAlbum = 5;
    public const uint SetupAvatar = 6;
    public const uint AvatarSelect = 7;
    public const uint ChangePass = 8;
    public const uint ChangeInfo = 9;
    public const uint SendEmailActive = 10;
    public const uint ShowSMS = 11;
    public const uint ShowActiveSMS = 12;
    public const uint SendEmailActiveSuccess = 13;
    public const uint HideActiveSMS = 14;
    public const uint AddAvatar = 15;
    /// <summary>
    /// Sent with the clicked ServerGameModel as its body.
    /// </summary>
    public const uint ChangeServer = 16;
}
