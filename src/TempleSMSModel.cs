/// <summary>
/// Carries the server's SMS number and syntax to ProfileView through ShowActiveSMS.
/// </summary>
public class TempleSMSModel
{
    /// <summary>
    /// cú pháp sẽ sms
    /// </summary>
    public string syntax { get; set; }
    /// <summary>
    /// Số gửi sms
    /// </summary>
    public string number { get; set; }
}
