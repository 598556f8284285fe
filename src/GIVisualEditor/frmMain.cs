using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using GIVisualEditor.Properties;
using GIVisualEditor.Updater;

namespace GIVisualEditor
{
    /// <summary>
    /// The main window: an MDI container whose documents are machine diagrams (GIVisualEditor forms)
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// The folder of the editor's exe, with its trailing separator: Templates and the transforms are there
        /// </summary>
        public static string sThisAssemblyFolderPath =
            Path.GetDirectoryName(typeof(frmMain).Assembly.Location) + Path.DirectorySeparatorChar;

        const string FILE_FILTER = "GI machine diagrams (*.xml)|*.xml|All files (*.*)|*.*";

        public frmMain()
        {
            InitializeComponent();
        }

        #region Documents

        /// <summary>
        /// Shows a document; its Tag holds the file it was opened from or saved to
        /// </summary>
        public void ShowDocument(GIVisualEditor oEditor, string sFilePath)
        {
            // Tag is the document's file path, and null means it was never saved. SaveDocument
            // reads it back, so a null here makes the first Save ask for a file.
            oEditor.MdiParent = this;
            oEditor.Tag = sFilePath;
            oEditor.Text = sFilePath == null ? "New machine" : Path.GetFileName(sFilePath);
            // Each document shown here asks to save on closing when dirty. This includes closing
            // through frmMain's own Close, which raises every child's FormClosing first.
            oEditor.FormClosing += new FormClosingEventHandler(document_FormClosing);
            oEditor.WindowState = FormWindowState.Maximized;
            oEditor.Show();
        }

        /// <summary>
        /// Saves the document to its file, asking for one when it has none or when asked to
        /// </summary>
        /// <returns>true if saved</returns>
        bool SaveDocument(GIVisualEditor oEditor, bool bAskForFile)
        {
            if (oEditor == null)
                return false;

            // A document without a file path cannot be saved silently, so both Save and Save As
            // show the dialog for it.
            string sFilePath = oEditor.Tag as string;
            if (bAskForFile || sFilePath == null)
            {
                SaveFileDialog oDialog = new SaveFileDialog();
                oDialog.Filter = FILE_FILTER;
                if (oDialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                sFilePath = oDialog.FileName;
            }

            // Tag and title change only after SaveToFile returns. If it throws, the document keeps
            // its old file and name.
            oEditor.SaveToFile(sFilePath);
            oEditor.Tag = sFilePath;
            oEditor.Text = Path.GetFileName(sFilePath);
            return true;
        }

        void document_FormClosing(object sender, FormClosingEventArgs e)
        {
            GIVisualEditor oEditor = sender as GIVisualEditor;
            // A clean document closes without a question. "No" closes without saving. A cancelled
            // or failed save keeps the document open, as Cancel does.
            if (oEditor.IsDirty)
            {
                DialogResult answer = MessageBox.Show(this, string.Format("Save the changes to {0}?", oEditor.Text),
                    this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes)
                    e.Cancel = !SaveDocument(oEditor, false);
                else if (answer == DialogResult.Cancel)
                    e.Cancel = true;
            }
        }
        #endregion

        #region Event Handlers

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Every start opens a blank document first, so MdiChildren[0] exists once the form is
            // shown.
            ShowDocument(new GIVisualEditor(), null);

            // Once a day: asks the update server for a newer version, and tells of it (UpgradeUI)
            if (Settings.Default.LastCheckedForUpgrade < DateTime.Today)
            {
                // The config key is optional. Without it, SelfUpdateManager keeps whatever address
                // it already has.
                string sUpdateServerUrl = ConfigurationManager.AppSettings["SoftwareUpdateScriptProviderUrl"];
                if (sUpdateServerUrl != null)
                    SelfUpdateManager.SoftwareUpdateScriptProviderUrl = sUpdateServerUrl;
                SelfUpdateManager.CheckAndUpgrade();
                // The date is stored whether or not a server answered, so a failed check waits for
                // the next day.
                Settings.Default.LastCheckedForUpgrade = DateTime.Today;
                Settings.Default.Save();
            }
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDocument(new GIVisualEditor(), null);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog oDialog = new OpenFileDialog();
            oDialog.Filter = FILE_FILTER;
            if (oDialog.ShowDialog(this) == DialogResult.OK)
            {
                ShowDocument(new GIVisualEditor(oDialog.FileName), oDialog.FileName);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no document in front the cast gives null, and SaveDocument does nothing.
            SaveDocument(this.ActiveMdiChild as GIVisualEditor, false);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveDocument(this.ActiveMdiChild as GIVisualEditor, true);
        }

        private void generateCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GIVisualEditor oEditor = this.ActiveMdiChild as GIVisualEditor;
            if (oEditor == null)
                return;

            OpenFileDialog oXsltDialog = new OpenFileDialog();
            oXsltDialog.Title = "Choose the transformation";
            oXsltDialog.Filter = "XSLT (*.xslt)|*.xslt";
            // The preselected JavaScript.xslt is looked for next to the exe.
            oXsltDialog.InitialDirectory = sThisAssemblyFolderPath;
            oXsltDialog.FileName = "JavaScript.xslt";
            if (oXsltDialog.ShowDialog(this) != DialogResult.OK)
                return;

            SaveFileDialog oCodeDialog = new SaveFileDialog();
            oCodeDialog.Title = "Generate the code to";
            oCodeDialog.Filter = "JavaScript (*.js)|*.js|All files (*.*)|*.*";
            if (oCodeDialog.ShowDialog(this) == DialogResult.OK)
            {
                oEditor.TransformToCode(oXsltDialog.FileName, oCodeDialog.FileName);
            }
        }

        private void generateTestHTMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GIVisualEditor oEditor = this.ActiveMdiChild as GIVisualEditor;
            SaveFileDialog oDialog = new SaveFileDialog();
            oDialog.Filter = "HTML page (*.htm)|*.htm";
            // Without a document, the dialog is still built but never shown.
            if (oEditor != null && oDialog.ShowDialog(this) == DialogResult.OK)
            {
                oEditor.GenerateTestHTML(oDialog.FileName);
            }
        }

        private void frmMain_MdiChildActivate(object sender, EventArgs e)
        {
            // Mono offers a shortcut key to every document's Actions items, the first document's first:
            // only the document in front keeps its Actions drop-down enabled
            foreach (Form oDocument in this.MdiChildren)
            {
                // This assumes every MDI child has a MainMenuStrip with this item; any other child
                // form would throw here.
                ToolStripMenuItem oActions = (ToolStripMenuItem)oDocument.MainMenuStrip.Items["actionsToolStripMenuItem"];
                // This also runs when a document closes, so the one that comes to the front gets
                // its drop-down back.
                oActions.DropDown.Enabled = oDocument == this.ActiveMdiChild;
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
