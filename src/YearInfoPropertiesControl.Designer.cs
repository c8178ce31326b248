namespace TVClockDesigner
{
    partial class YearInfoPropertiesControl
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
                _yearInfo.PositionChanged -= _projectComponent_PositionChanged;
                _yearInfo.SizeChanged -= _projectComponent_SizeChanged;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YearInfoPropertiesControl));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._loadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._panel = new System.Windows.Forms.TableLayoutPanel();
            this._leftTextBox = new System.Windows.Forms.TextBox();
            this._topTextBox = new System.Windows.Forms.TextBox();
            this._imagesListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._imageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._loadAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._saveAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._clearAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._widthTextBox = new System.Windows.Forms.TextBox();
            this._heightTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this._formatComboBox = new System.Windows.Forms.ComboBox();
            this._panel.SuspendLayout();
            this._imageMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _loadMenuItem
            // 
            resources.ApplyResources(this._loadMenuItem, "_loadMenuItem");
            this._loadMenuItem.Name = "_loadMenuItem";
            this._loadMenuItem.Click += new System.EventHandler(this._loadMenuItem_Click);
            // 
            // _panel
            // 
            resources.ApplyResources(this._panel, "_panel");
            this._panel.Controls.Add(this.label1, 0, 0);
            this._panel.Controls.Add(this.label2, 0, 1);
            this._panel.Controls.Add(this._leftTextBox, 1, 0);
            this._panel.Controls.Add(this._topTextBox, 1, 1);
            this._panel.Controls.Add(this._imagesListView, 0, 5);
            this._panel.Controls.Add(this.label3, 0, 2);
            this._panel.Controls.Add(this.label4, 0, 3);
            this._panel.Controls.Add(this._widthTextBox, 1, 2);
            this._panel.Controls.Add(this._heightTextBox, 1, 3);
            this._panel.Controls.Add(this.label5, 0, 4);
            this._panel.Controls.Add(this._formatComboBox, 1, 4);
            this._panel.Name = "_panel";
            // 
            // _leftTextBox
            // 
            resources.ApplyResources(this._leftTextBox, "_leftTextBox");
            this._leftTextBox.Name = "_leftTextBox";
            this._leftTextBox.Leave += new System.EventHandler(this._leftTextBox_Leave);
            // 
            // _topTextBox
            // 
            resources.ApplyResources(this._topTextBox, "_topTextBox");
            this._topTextBox.Name = "_topTextBox";
            this._topTextBox.Leave += new System.EventHandler(this._topTextBox_Leave);
            // 
            // _imagesListView
            // 
            this._imagesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this._panel.SetColumnSpan(this._imagesListView, 2);
            this._imagesListView.ContextMenuStrip = this._imageMenu;
            resources.ApplyResources(this._imagesListView, "_imagesListView");
            this._imagesListView.FullRowSelect = true;
            this._imagesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._imagesListView.HideSelection = false;
            this._imagesListView.Name = "_imagesListView";
            this._imagesListView.UseCompatibleStateImageBehavior = false;
            this._imagesListView.View = System.Windows.Forms.View.Details;
            this._imagesListView.ItemActivate += new System.EventHandler(this._imagesListView_ItemActivate);
            this._imagesListView.SelectedIndexChanged += new System.EventHandler(this._imagesListView_SelectedIndexChanged);
            this._imagesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._imagesListView_KeyDown);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // _imageMenu
            // 
            this._imageMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._loadMenuItem,
            this._loadAllMenuItem,
            this.toolStripSeparator1,
            this._saveAllMenuItem,
            this._saveAsMenuItem,
            this.toolStripSeparator2,
            this._clearAllMenuItem,
            this._clearMenuItem});
            this._imageMenu.Name = "_imageMenu";
            resources.ApplyResources(this._imageMenu, "_imageMenu");
            this._imageMenu.Opening += new System.ComponentModel.CancelEventHandler(this._imageMenu_Opening);
            // 
            // _loadAllMenuItem
            // 
            this._loadAllMenuItem.Name = "_loadAllMenuItem";
            resources.ApplyResources(this._loadAllMenuItem, "_loadAllMenuItem");
            this._loadAllMenuItem.Click += new System.EventHandler(this._loadAllMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // _saveAllMenuItem
            // 
            this._saveAllMenuItem.Name = "_saveAllMenuItem";
            resources.ApplyResources(this._saveAllMenuItem, "_saveAllMenuItem");
            this._saveAllMenuItem.Click += new System.EventHandler(this._saveAllMenuItem_Click);
            // 
            // _saveAsMenuItem
            // 
            resources.ApplyResources(this._saveAsMenuItem, "_saveAsMenuItem");
            this._saveAsMenuItem.Name = "_saveAsMenuItem";
            this._saveAsMenuItem.Click += new System.EventHandler(this._saveAsMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // _clearAllMenuItem
            // 
            this._clearAllMenuItem.Name = "_clearAllMenuItem";
            resources.ApplyResources(this._clearAllMenuItem, "_clearAllMenuItem");
            this._clearAllMenuItem.Click += new System.EventHandler(this._clearAllMenuItem_Click);
            // 
            // _clearMenuItem
            // 
            resources.ApplyResources(this._clearMenuItem, "_clearMenuItem");
            this._clearMenuItem.Name = "_clearMenuItem";
            this._clearMenuItem.Click += new System.EventHandler(this._clearMenuItem_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _widthTextBox
            // 
            resources.ApplyResources(this._widthTextBox, "_widthTextBox");
            this._widthTextBox.Name = "_widthTextBox";
            this._widthTextBox.ReadOnly = true;
            // 
            // _heightTextBox
            // 
            resources.ApplyResources(this._heightTextBox, "_heightTextBox");
            this._heightTextBox.Name = "_heightTextBox";
            this._heightTextBox.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _formatComboBox
            // 
            resources.ApplyResources(this._formatComboBox, "_formatComboBox");
            this._formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._formatComboBox.FormattingEnabled = true;
            this._formatComboBox.Items.AddRange(new object[] {
            resources.GetString("_formatComboBox.Items"),
            resources.GetString("_formatComboBox.Items1")});
            this._formatComboBox.Name = "_formatComboBox";
            this._formatComboBox.SelectedIndexChanged += new System.EventHandler(this._formatComboBox_SelectedIndexChanged);
            // 
            // YearInfoPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Name = "YearInfoPropertiesControl";
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._imageMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripMenuItem _loadMenuItem;
        private System.Windows.Forms.TableLayoutPanel _panel;
        private System.Windows.Forms.TextBox _leftTextBox;
        private System.Windows.Forms.TextBox _topTextBox;
        private System.Windows.Forms.ListView _imagesListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ContextMenuStrip _imageMenu;
        private System.Windows.Forms.ToolStripMenuItem _loadAllMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _saveAsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem _clearAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _clearMenuItem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _widthTextBox;
        private System.Windows.Forms.TextBox _heightTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox _formatComboBox;
        private System.Windows.Forms.ToolStripMenuItem _saveAllMenuItem;
    }
}
