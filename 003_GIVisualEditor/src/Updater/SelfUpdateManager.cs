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
            "http://updates.example/GIupdate/default.aspx";

        public static String GetUpdateActionScript()
        {
            String appId = "giv";
            String version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
   
            String OSVersion = Environment.OSVersion.ToString();

            String url = String.Format("{0}?a={1}&v={2}&os={3}",
                   SoftwareUpdateScriptProviderUrl, appId, version, OSVersion);


            WebRequest myRequest = WebRequest.Create(url);
            myRequest.Method = "GET";
            myRequest.Timeout = 120000;
            System.IO.Stream s = myRequest.GetResponse().GetResponseStream();
            System.IO.StreamReader sr =  new System.IO.StreamReader(s);
            String result = sr.ReadToEnd();
            sr.Close();
            return result;
        }


        /// <summary>
        /// Perofrm upgrade
        /// </summary>
        /// <returns>Result is set to true if upgrade execution was initiated</returns>
        public static Boolean CheckAndUpgrade()
        {
            try
            {
                Int32 Desc = 0;
                if (Win32Helper.InternetGetConnectedState(out Desc, 0))
                {
                    String updateScript = GetUpdateActionScript();
                    Boolean status = TaskFactory.ExecuteUpgradeRequestResponse(updateScript);
                    return status;
                }
            }
            catch (Exception) { }

            return false;

        }
    }
}
