/*
 * Holds the base addresses of the portal, the web API and Microsoft Graph as static strings.
 */
namespace Housing {
    public static class Constants {
        public static string ApplicationURL = "https://portal.example";

        public static string WebApiUrl = "https://service.example";

        public static string GraphUrl = "https://graph.microsoft.com/";
    }
}
