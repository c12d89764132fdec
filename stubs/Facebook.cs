// Stand-in for Facebook sign-in (Facebook.Unity): nobody is signed in unless a test's own call says so.
namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn { get; set; }
    }
}
