/*
 * Maps "$Name" tokens to folder paths and expands them inside path strings. The static constructor
 * fills the map once, before first use, with the directory of the assembly that holds
 * ExecuteProcessTask plus the user and system special folders. ResolveFolderOrFilePath scans the
 * input for each "$" followed by characters up to the next slash or backslash, and replaces the
 * tokens found in the map with their folder. Tokens not in the map are left in the output
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GIVisualEditor.TaskModel
{
    /// <summary>
    /// Summary description for EnvionmentVariables.
    /// </summary>
    public class EnvionmentVariables
    {
        /// <summary>
        /// Keys include the leading "$"; the map is public and static, so entries other code adds
        /// are honoured by ResolveFolderOrFilePath too.
        /// </summary>
        public static Dictionary<string, string> oSpecialVariableMap;
        static EnvionmentVariables()
        {
            oSpecialVariableMap = new Dictionary<string, string>();
            string sLocation=System.Reflection.Assembly.GetAssembly(typeof(ExecuteProcessTask)).Location;
            // Keeps everything up to and including the last separator, so "C:\app\GI.dll" gives
            // "C:\app\" with its trailing separator.
            sLocation=sLocation.Substring(0,sLocation.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
            oSpecialVariableMap.Add("$GIFolder", sLocation);
            oSpecialVariableMap.Add("$ApplicationData", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            oSpecialVariableMap.Add("$CommonApplicationData", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            oSpecialVariableMap.Add("$LocalApplicationData", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            oSpecialVariableMap.Add("$Cookies", Environment.GetFolderPath(Environment.SpecialFolder.Cookies));
            oSpecialVariableMap.Add("$Desktop", Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            oSpecialVariableMap.Add("$Favorites", Environment.GetFolderPath(Environment.SpecialFolder.Favorites));
            oSpecialVariableMap.Add("$History", Environment.GetFolderPath(Environment.SpecialFolder.History));
            oSpecialVariableMap.Add("$InternetCache", Environment.GetFolderPath(Environment.SpecialFolder.InternetCache));
            oSpecialVariableMap.Add("$Programs", Environment.GetFolderPath(Environment.SpecialFolder.Programs));
            oSpecialVariableMap.Add("$MyComputer", Environment.GetFolderPath(Environment.SpecialFolder.MyComputer));
            oSpecialVariableMap.Add("$MyMusic", Environment.GetFolderPath(Environment.SpecialFolder.MyMusic));
            oSpecialVariableMap.Add("$MyPictures", Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
            oSpecialVariableMap.Add("$Recent", Environment.GetFolderPath(Environment.SpecialFolder.Recent));
            oSpecialVariableMap.Add("$SendTo", Environment.GetFolderPath(Environment.SpecialFolder.SendTo));
            oSpecialVariableMap.Add("$StartMenu", Environment.GetFolderPath(Environment.SpecialFolder.StartMenu));
            oSpecialVariableMap.Add("$Startup", Environment.GetFolderPath(Environment.SpecialFolder.Startup));
            oSpecialVariableMap.Add("$System", Environment.GetFolderPath(Environment.SpecialFolder.System));
            oSpecialVariableMap.Add("$Templates", Environment.GetFolderPath(Environment.SpecialFolder.Templates));
            oSpecialVariableMap.Add("$DesktopDirectory", Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            oSpecialVariableMap.Add("$Personal", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // "$MyDocuments" is a second name for the same folder as "$Personal".
            oSpecialVariableMap.Add("$MyDocuments", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            oSpecialVariableMap.Add("$ProgramFiles", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
            oSpecialVariableMap.Add("$CommonProgramFiles", Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles));
        }

        public static string ResolveFolderOrFilePath(string sPath)
        {
            // The token runs from "$" to the next "/" or "\" or the end of the string, so in
            // "$Desktop\a.txt" varName is "Desktop", while "$Desktop.txt" captures "Desktop.txt",
            // which is not a key and stays unexpanded. IgnoreCase affects only the regex; the
            // dictionary lookup below is case-sensitive, so "$desktop" is not replaced.
            Regex rx = new Regex(@"\$(?<varName>[^\\/]+)", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Singleline);
            string sResult = sPath;
            MatchCollection mc = rx.Matches(sPath);
            if (mc != null && mc.Count > 0)
                for (int i = 0; i < mc.Count; i++)
                    if (mc[i].Groups["varName"] != null)
                    {
                        // The group excludes the "$", so it is put back to form the dictionary
                        // key.
                        string sVarName = "$" + mc[i].Groups["varName"].Value;
                        // Replace swaps every occurrence of the token in the result, so a token
                        // repeated in the path is expanded in all places by its first match.
                        if (oSpecialVariableMap.ContainsKey(sVarName))
                            sResult = sResult.Replace(sVarName, oSpecialVariableMap[sVarName]);
                    }

            // A path with no "$" is returned as given.
            return sResult;
        }
    }
}
