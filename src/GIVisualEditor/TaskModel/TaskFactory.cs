/*
 * Maps task names to executors and acts on an update server's XML reply. GetTaskExecutor lowers
 * the name and returns the registered ITask, or null. ExecuteUpgradeRequestResponse reads the
 * reply's action code and, for upgrade, shows an UpgradeUI dialog built from the first download
 * task's text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;

namespace GIVisualEditor.TaskModel
{
    public class TaskFactory
    {
        /// <summary>
        /// The context key that ExecuteProcessTask reads; it is public and writable, so changing it
        /// changes that lookup.
        /// </summary>
        public static String VALUE_KEY_NAME = "NodeValue";
        
        private static Dictionary<String, ITask> taskExecutorTable = null;

        static TaskFactory()
        {
            // download and unzip map to null, so callers get null for them, just as for unknown
            // names.
            taskExecutorTable = new Dictionary<string, ITask>()
                                    {
                                        {"download", null},
                                        {"unzip"   , null},
                                        {"execute" , new ExecuteProcessTask()}
                                    };
        }

        public static ITask GetTaskExecutor(String taskName, NameValueCollection oContext)
        {
            // Only the lookup key is lowered, so table keys must be lower case; a null taskName
            // throws.
            String sKey = taskName.ToLower();
            if (taskExecutorTable.ContainsKey(sKey))
            {
                return taskExecutorTable[sKey];
            }

            return null;
        }

        /// <summary>
        /// Exceutes a web response to a request to upgrade
        /// </summary>
        /// <param name="responseXML">The XML containing actions to perform</param>
        /// <returns>true if the request to upgrad was attempted</returns>
        public static Boolean ExecuteUpgradeRequestResponse(String responseXML)
        {
            XmlDocument oXmlDoc = new XmlDocument();
            // With a null resolver, no external resources are fetched while parsing.
            oXmlDoc.XmlResolver = null;
            oXmlDoc.LoadXml(responseXML);

            // A missing ActionCode makes SelectSingleNode return null and this line throw;
            // lowering the code lets Upgrade match too.
            String sActionCode = oXmlDoc.SelectSingleNode("/GIUpdateResponse/ActionCode").InnerText.ToLower();
            switch (sActionCode)
            {
                case "upgrade":
                    {
                        XmlNodeList taskList = oXmlDoc.SelectNodes("/GIUpdateResponse/Tasks/Task[ @type = 'download']");
                        if (taskList != null && taskList.Count > 0)
                        {
                            UpgradeUI ui = new UpgradeUI(taskList[0].InnerText);
                            ui.ShowDialog();
                        }
                        // Returns true for an upgrade reply even when it lists no download task
                        // and no dialog is shown.
                        return true;
                    }
            }

            return false;
        }
    }
}
