namespace GIVisualEditor
{
    partial class GIVisualEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GIVisualEditor));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.actionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addStateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addEdgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addConsecutiveEdgesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetSelectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblStatusMessage = new System.Windows.Forms.Label();
            this.deleteSelectedItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.treeViewTemplates = new System.Windows.Forms.TreeView();
            this.pictureBoxRefresh = new System.Windows.Forms.PictureBox();
            this.pictureBoxOnlineTemplates = new System.Windows.Forms.PictureBox();
            this.imageListTemplates = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToActiveMachineDiagramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.autoArrangeViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOnlineTemplates)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AllowDrop = true;
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.menuStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(953, 605);
            this.splitContainer1.SplitterDistance = 787;
            this.splitContainer1.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.actionsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(785, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // actionsToolStripMenuItem
            // 
            this.actionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addStateToolStripMenuItem,
            this.addEdgeToolStripMenuItem,
            this.addConsecutiveEdgesToolStripMenuItem,
            this.resetSelectionsToolStripMenuItem,
            this.deleteSelectedItemToolStripMenuItem,
            this.autoArrangeViewToolStripMenuItem});
            this.actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
            this.actionsToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.actionsToolStripMenuItem.Text = "Actions";
            // 
            // addStateToolStripMenuItem
            // 
            this.addStateToolStripMenuItem.Name = "addStateToolStripMenuItem";
            this.addStateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.addStateToolStripMenuItem.Size = new System.Drawing.Size(326, 22);
            this.addStateToolStripMenuItem.Text = "Add State";
            this.addStateToolStripMenuItem.Click += new System.EventHandler(this.addStateToolStripMenuItem_Click);
            // 
            // addEdgeToolStripMenuItem
            // 
            this.addEdgeToolStripMenuItem.Name = "addEdgeToolStripMenuItem";
            this.addEdgeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            this.addEdgeToolStripMenuItem.Size = new System.Drawing.Size(326, 22);
            this.addEdgeToolStripMenuItem.Text = "Add Edge (*<)";
            this.addEdgeToolStripMenuItem.Click += new System.EventHandler(this.addEdgeToolStripMenuItem_Click);
            // 
            // addConsecutiveEdgesToolStripMenuItem
            // 
            this.addConsecutiveEdgesToolStripMenuItem.Name = "addConsecutiveEdgesToolStripMenuItem";
            this.addConsecutiveEdgesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.addConsecutiveEdgesToolStripMenuItem.Size = new System.Drawing.Size(326, 22);
            this.addConsecutiveEdgesToolStripMenuItem.Text = "Add Consecutive Edges (* -> * ->)";
            this.addConsecutiveEdgesToolStripMenuItem.Click += new System.EventHandler(this.addConsecutiveEdgesToolStripMenuItem_Click);
            // 
            // resetSelectionsToolStripMenuItem
            // 
            this.resetSelectionsToolStripMenuItem.Name = "resetSelectionsToolStripMenuItem";
            this.resetSelectionsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control)));
            this.resetSelectionsToolStripMenuItem.Size = new System.Drawing.Size(326, 22);
            this.resetSelectionsToolStripMenuItem.Text = "Reset Selections";
            this.resetSelectionsToolStripMenuItem.Click += new System.EventHandler(this.resetSelectionsToolStripMenuItem_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.treeViewTemplates);
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel1);
            this.splitContainer2.Size = new System.Drawing.Size(162, 605);
            this.splitContainer2.SplitterDistance = 308;
            this.splitContainer2.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblStatusMessage);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 266);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(160, 25);
            this.panel1.TabIndex = 0;
            // 
            // lblStatusMessage
            // 
            this.lblStatusMessage.AutoSize = true;
            this.lblStatusMessage.Location = new System.Drawing.Point(4, 4);
            this.lblStatusMessage.Name = "lblStatusMessage";
            this.lblStatusMessage.Size = new System.Drawing.Size(13, 13);
            this.lblStatusMessage.TabIndex = 0;
            this.lblStatusMessage.Text = "  ";
            // 
            // deleteSelectedItemToolStripMenuItem
            // 
            this.deleteSelectedItemToolStripMenuItem.Name = "deleteSelectedItemToolStripMenuItem";
            this.deleteSelectedItemToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteSelectedItemToolStripMenuItem.Size = new System.Drawing.Size(326, 22);
            this.deleteSelectedItemToolStripMenuItem.Text = "Delete Selected Item";
            this.deleteSelectedItemToolStripMenuItem.Click += new System.EventHandler(this.deleteSelectedItemToolStripMenuItem_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel2.Controls.Add(this.pictureBoxRefresh);
            this.panel2.Controls.Add(this.pictureBoxOnlineTemplates);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(160, 20);
            this.panel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Templates";
            // 
            // treeViewTemplates
            // 
            this.treeViewTemplates.AllowDrop = true;
            this.treeViewTemplates.ContextMenuStrip = this.contextMenuStrip1;
            this.treeViewTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewTemplates.ImageIndex = 0;
            this.treeViewTemplates.ImageList = this.imageListTemplates;
            this.treeViewTemplates.Location = new System.Drawing.Point(0, 20);
            this.treeViewTemplates.Name = "treeViewTemplates";
            this.treeViewTemplates.SelectedImageIndex = 0;
            this.treeViewTemplates.Size = new System.Drawing.Size(160, 286);
            this.treeViewTemplates.TabIndex = 1;
            // 
            // pictureBoxRefresh
            // 
            this.pictureBoxRefresh.Image = global::GIVisualEditor.Properties.Resources.refresh;
            this.pictureBoxRefresh.Location = new System.Drawing.Point(119, 1);
            this.pictureBoxRefresh.Name = "pictureBoxRefresh";
            this.pictureBoxRefresh.Size = new System.Drawing.Size(18, 17);
            this.pictureBoxRefresh.TabIndex = 2;
            this.pictureBoxRefresh.TabStop = false;
            // 
            // pictureBoxOnlineTemplates
            // 
            this.pictureBoxOnlineTemplates.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxOnlineTemplates.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxOnlineTemplates.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxOnlineTemplates.Image = global::GIVisualEditor.Properties.Resources.onlineTemplates;
            this.pictureBoxOnlineTemplates.Location = new System.Drawing.Point(140, 0);
            this.pictureBoxOnlineTemplates.Name = "pictureBoxOnlineTemplates";
            this.pictureBoxOnlineTemplates.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxOnlineTemplates.TabIndex = 1;
            this.pictureBoxOnlineTemplates.TabStop = false;
            // 
            // imageListTemplates
            // 
            this.imageListTemplates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTemplates.ImageStream")));
            this.imageListTemplates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTemplates.Images.SetKeyName(0, "normalFolder.bmp");
            this.imageListTemplates.Images.SetKeyName(1, "highlightedFolder.bmp");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToActiveMachineDiagramToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(247, 26);
            // 
            // addToActiveMachineDiagramToolStripMenuItem
            // 
            this.addToActiveMachineDiagramToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addToActiveMachineDiagramToolStripMenuItem.Name = "addToActiveMachineDiagramToolStripMenuItem";
            this.addToActiveMachineDiagramToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.addToActiveMachineDiagramToolStripMenuItem.Text = "Add to active machine diagram";
            // 
            // toolTip2
            // 
            this.toolTip2.IsBalloon = true;
            // 
            // autoArrangeViewToolStripMenuItem
            // 
            this.autoArrangeViewToolStripMenuItem.Name = "autoArrangeViewToolStripMenuItem";
            this.autoArrangeViewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.autoArrangeViewToolStripMenuItem.Size = new System.Drawing.Size(326, 22);
            this.autoArrangeViewToolStripMenuItem.Text = "Auto Arrange View";
            this.autoArrangeViewToolStripMenuItem.Click += new System.EventHandler(this.autoArrangeViewToolStripMenuItem_Click);
            // 
            // GIVisualEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(953, 605);
            this.Controls.Add(this.splitContainer1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "GIVisualEditor";
            this.Text = "GIVisualEditor";
            this.Load += new System.EventHandler(this.GIVisualEditor_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOnlineTemplates)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem actionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addStateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addEdgeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetSelectionsToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblStatusMessage;
        private System.Windows.Forms.ToolStripMenuItem addConsecutiveEdgesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteSelectedItemToolStripMenuItem;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxOnlineTemplates;
        private System.Windows.Forms.TreeView treeViewTemplates;
        private System.Windows.Forms.PictureBox pictureBoxRefresh;
        private System.Windows.Forms.ImageList imageListTemplates;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem addToActiveMachineDiagramToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.ToolStripMenuItem autoArrangeViewToolStripMenuItem;
    }
}
