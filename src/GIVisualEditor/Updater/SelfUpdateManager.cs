/*
 * Asks an update server for an action script and passes it to TaskFactory. GetUpdateActionScript
 * builds a GET query from the app id, this assembly's version and the OS version. It refuses any
 * address that is neither HTTPS nor loopback and returns the response body as text.
 * CheckAndUpgrade runs this only when InternetGetConnectedState reports a connection and returns
 * the result of ExecuteUpgradeRequestResponse.
 */
using System;
using System.Net;
using System.IO;
using System.Reflection;
using GIVisualEditor.TaskModel;

namespace GIVisualEditor.Updater
{
    public class SelfUpdateManager
    {
        public static String SoftwareUpdateScriptProviderUrl = 
            "https://updates.example/GIupdate/default.aspx";

        public static String GetUpdateActionScript()
        {
            String appId = "giv";
            String version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
   
            String OSVersion = Environment.OSVersion.ToString();

            String url = String.Format("{0}?a={1}&v={2}&os={3}",
                   SoftwareUpdateScriptProviderUrl, appId, version, OSVersion);

            // The answer tells what to download: it is taken over HTTPS, or from this machine only
            Uri oUrl = new Uri(url);
            if (oUrl.Scheme != Uri.UriSchemeHttps && !oUrl.IsLoopback)
                throw new WebException("The update server is asked over HTTPS only: " + SoftwareUpdateScriptProviderUrl);

            WebRequest myRequest = WebRequest.Create(url);
            myRequest.Method = "GET";
            // Milliseconds, so 120000 is two minutes.
            myRequest.Timeout = 120000;
            // The using blocks close the stream and the response even when reading throws.
            using (WebResponse myResponse = myRequest.GetResponse())
            using (System.IO.StreamReader sr = new System.IO.StreamReader(myResponse.GetResponseStream()))
            {
                return sr.ReadToEnd();
            }
        }


        /// <summary>
        /// Perofrm upgrade
        /// </summary>
        /// <returns>Result is set to true if upgrade execution was initiated</returns>
        public static Boolean CheckAndUpgrade()
        {
            // Any failure, from a network error to malformed XML or a missing ActionCode, is
            // swallowed and reported as false.
            try
            {
                Int32 Desc = 0;
                // Desc receives connection flags that are not examined; only the boolean result
                // gates the request.
                if (Win32Helper.InternetGetConnectedState(out Desc, 0))
                {
                    String updateScript = GetUpdateActionScript();
                    return TaskFactory.ExecuteUpgradeRequestResponse(updateScript);
                }
            }
            catch (Exception) { }

            return false;

        }
    }
}
