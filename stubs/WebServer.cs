// Stand-in for the game's web server: ASP.NET Core on 127.0.0.1 serving ServerWeb's five URLs for one account.
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public class WebAccount
{
    public string username, password, accessToken, firstName, lastName, email;
    public bool emailActive;
    public byte[] avatar;
}

public static class WebServerStub
{
    /// <summary>Starts the server on a free loopback port and gives its address.</summary>
    public static string Start(WebAccount account)
    {
        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        WebApplication app = builder.Build();
        app.Urls.Add("http://127.0.0.1:0");
        const string wrongToken = "Phiên đăng nhập không hợp lệ!";

        bool Signed(IFormCollection f) { return f["username"] == account.username && f["accesstoken"] == account.accessToken; }
        IResult Answer(bool ok, string yes, string no, object data = null) { return Results.Json(new { status = ok ? 1 : 0, msg = ok ? yes : no, data }); }

        app.MapPost("/user/avatar", async (HttpRequest r) =>
        {
            IFormCollection f = await r.ReadFormAsync();
            IFormFile file = f.Files["avatar"];
            bool ok = Signed(f) && file != null;
            if (ok)
            {
                MemoryStream s = new MemoryStream();
                await file.CopyToAsync(s);
                account.avatar = s.ToArray();
            }
            return Answer(ok, "Đổi avatar thành công!", wrongToken, ok ? app.Urls.First() + "/avatar/" + account.username + ".png" : null);
        });
        app.MapPost("/user/password", async (HttpRequest r) =>
        {
            IFormCollection f = await r.ReadFormAsync();
            bool ok = f["username"] == account.username && f["old_pass"] == account.password;
            if (ok)
                account.password = f["new_pass"];
            return Answer(ok, "Đổi mật khẩu thành công!", "Mật khẩu cũ không đúng!");
        });
        app.MapPost("/user/info", async (HttpRequest r) =>
        {
            IFormCollection f = await r.ReadFormAsync();
            bool ok = Signed(f);
            if (ok)
            {
                account.firstName = f["firstname"];
                account.lastName = f["lastname"];
                account.email = f["email"];
            }
            return Answer(ok, null, wrongToken);
        });
        app.MapPost("/user/active-email", async (HttpRequest r) =>
        {
            IFormCollection f = await r.ReadFormAsync();
            return Signed(f) ? Answer(!account.emailActive, null, "Email đã được kích hoạt!") : Answer(false, null, wrongToken);
        });
        app.MapGet("/user/sms", (HttpRequest r) =>
        {
            bool ok = r.Headers["username"] == account.username && r.Headers["accesstoken"] == account.accessToken;
            return Answer(ok, null, wrongToken, ok ? new { number = "8085", syntax = "KH " + account.username } : null);
        });
        app.StartAsync().Wait();
        return app.Urls.First() + "/";
    }
}
