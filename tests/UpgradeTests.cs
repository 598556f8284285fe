/*
 * Tests the upgrade check from start to finish and some of its parts. A loopback HTTP server
 * answers the startup query with an upgrade response, and a timer reads the dialog's link and
 * closes the dialog. The other tests check the response parser's return values, the case where no
 * server answers, the execute task running a shell script from the assembly folder, and how folder
 * variables are resolved. The update URL and settings are static, so each test sets them itself.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using GIVisualEditor;
using GIVisualEditor.Properties;
using GIVisualEditor.TaskModel;
using GIVisualEditor.Updater;
using Xunit;

// The forms run on the tests' thread, one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GI.Tests
{
    public class UpgradeTests
    {
        [Fact]
        public void TheFirstStartOfTheDayShowsTheUpgradeThatTheServerTellsOf()
        {
            // Binding to port 0 lets the OS pick a free port; the listener is stopped so
            // HttpListener can take that port.
            TcpListener freePort = new TcpListener(IPAddress.Loopback, 0);
            freePort.Start();
            int port = ((IPEndPoint)freePort.LocalEndpoint).Port;
            freePort.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            string asked = null;
            // Only one request is accepted: the callback records the query string and replies with
            // a single download task.
            server.BeginGetContext(result =>
            {
                HttpListenerContext context = server.EndGetContext(result);
                asked = context.Request.Url.Query;
                byte[] body = Encoding.UTF8.GetBytes("<GIUpdateResponse><ActionCode>upgrade</ActionCode><Tasks>"
                    + "<Task type=\"download\">http://127.0.0.1/gi-2.zip</Task></Tasks></GIUpdateResponse>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);
            SelfUpdateManager.SoftwareUpdateScriptProviderUrl = "http://127.0.0.1:" + port + "/";
            // Dating the last check to yesterday makes this startup the first of the day.
            Settings.Default.LastCheckedForUpgrade = DateTime.Today.AddDays(-1);
            string shown = null;
            // A WinForms Timer ticks on the message loop, so it can find the upgrade dialog while
            // the dialog is open; ToList copies the form list before Close changes it.
            Timer closeUpgradeUI = new Timer();
            closeUpgradeUI.Tick += delegate
            {
                foreach (UpgradeUI ui in Application.OpenForms.OfType<UpgradeUI>().ToList())
                {
                    shown = ui.Controls.OfType<LinkLabel>().First().Text;
                    ui.Close();
                }
            };
            closeUpgradeUI.Start();

            using (frmMain main = new frmMain())
            {
                // The asserts below rely on Show having queried the server and shown the dialog by
                // the time it returns.
                main.Show();
            }

            closeUpgradeUI.Dispose();
            server.Stop();
            Assert.StartsWith("?a=giv&v=1.0.0.0&os=", asked);
            Assert.Equal("http://127.0.0.1/gi-2.zip", shown);
            // A successful check stamps today's date.
            Assert.Equal(DateTime.Today, Settings.Default.LastCheckedForUpgrade);
        }

        [Fact]
        public void NoDialogWithoutADownloadOrWithoutAnAnswer()
        {
            Assert.False(TaskFactory.ExecuteUpgradeRequestResponse("<GIUpdateResponse><ActionCode>none</ActionCode></GIUpdateResponse>"));
            // An upgrade action returns true even with an empty task list, while "none" returns
            // false.
            Assert.True(TaskFactory.ExecuteUpgradeRequestResponse("<GIUpdateResponse><ActionCode>Upgrade</ActionCode><Tasks /></GIUpdateResponse>"));

            // Nothing is expected to listen on loopback port 9, so the check gets no answer and
            // returns false.
            SelfUpdateManager.SoftwareUpdateScriptProviderUrl = "http://127.0.0.1:9/";
            Assert.False(SelfUpdateManager.CheckAndUpgrade());
        }

        [Fact]
        public void TheExecuteTaskStartsTheScriptThatItNamesInTheGIFolder()
        {
            string script = "gi-test-" + Guid.NewGuid() + ".sh", marker = Path.GetTempFileName();
            // The script writes "started" to the marker file, which proves that it ran.
            File.WriteAllText(frmMain.sThisAssemblyFolderPath + script, "#!/bin/sh\necho started > " + marker + "\n");
            Process.Start("chmod", "+x " + frmMain.sThisAssemblyFolderPath + script).WaitForExit();
            // The test relies on $GIFolder resolving to the assembly folder and on wait=yes making
            // the file exist before it is read.
            NameValueCollection task = new NameValueCollection { { TaskFactory.VALUE_KEY_NAME, "$GIFolder/" + script }, { "wait", "yes" } };

            TaskFactory.GetTaskExecutor("execute", task).Execute(task);

            File.Delete(frmMain.sThisAssemblyFolderPath + script);
            Assert.Equal("started", File.ReadAllText(marker).Trim());
        }

        [Fact]
        public void FolderVariablesEndAtEitherSeparator()
        {
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The variable ends at either separator, and the rest of the path is kept; a path with
            // no variable comes back unchanged.
            Assert.Equal(personal + "/notes/a.txt", EnvionmentVariables.ResolveFolderOrFilePath("$Personal/notes/a.txt"));
            Assert.Equal(personal + "\\notes", EnvionmentVariables.ResolveFolderOrFilePath("$Personal\\notes"));
            Assert.Equal("/tmp/a.txt", EnvionmentVariables.ResolveFolderOrFilePath("/tmp/a.txt"));
        }
    }
}
