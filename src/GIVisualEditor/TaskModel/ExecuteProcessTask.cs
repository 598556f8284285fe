/*
 * Starts the file named by the context's VALUE_KEY_NAME entry, resolved through
 * EnvionmentVariables.ResolveFolderOrFilePath, and waits for it to exit when the context's wait
 * entry is yes or true.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Diagnostics;

namespace GIVisualEditor.TaskModel
{
    public class ExecuteProcessTask : ITask
    {
        public void Execute(NameValueCollection oContext)
        {
            if (oContext != null && oContext[TaskFactory.VALUE_KEY_NAME] != null)
            {
                String filePath = EnvionmentVariables.ResolveFolderOrFilePath(
                    oContext[TaskFactory.VALUE_KEY_NAME]);

                // A path that does not resolve to an existing file does nothing and reports
                // nothing.
                if (File.Exists(filePath))
                {
                    Process p = new Process();
                    p.StartInfo.FileName = filePath;
                    p.Start();

                    if (oContext["wait"] != null)
                    {
                        // The match is case-sensitive, so Yes does not wait.
                        if (oContext["wait"] == "yes" || oContext["wait"] == "true")
                        {
                            p.WaitForExit();
                        }
                    }
                    p.Dispose();
                }
            }
        }
    }
}
