namespace TVClockDesigner
{
  internal partial class MainForm
  {
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this._mainMenu = new System.Windows.Forms.MenuStrip();
      this._fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this._saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this._recentFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this._exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._projectPropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._componentsWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._propertiesWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._previewWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this._soundDeviceToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
      this._helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._languageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.russianToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._mainPanel = new System.Windows.Forms.Panel();
      this._openProjectDialog = new System.Windows.Forms.OpenFileDialog();
      this._saveProjectDialog = new System.Windows.Forms.SaveFileDialog();
      this._importProjectDialog = new System.Windows.Forms.OpenFileDialog();
      this._mainMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // _mainMenu
      // 
      resources.ApplyResources(this._mainMenu, "_mainMenu");
      this._mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileMenuItem,
            this._editMenuItem,
            this._viewMenuItem,
            this._helpMenuItem});
      this._mainMenu.Name = "_mainMenu";
      // 
      // _fileMenuItem
      // 
      resources.ApplyResources(this._fileMenuItem, "_fileMenuItem");
      this._fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newMenuItem,
            this._openMenuItem,
            this.importToolStripMenuItem,
            this.toolStripSeparator2,
            this._saveMenuItem,
            this._saveAsMenuItem,
            this.toolStripSeparator1,
            this._recentFilesMenuItem,
            this.toolStripMenuItem1,
            this._exitMenuItem});
      this._fileMenuItem.Name = "_fileMenuItem";
      // 
      // _newMenuItem
      // 
      resources.ApplyResources(this._newMenuItem, "_newMenuItem");
      this._newMenuItem.Name = "_newMenuItem";
      this._newMenuItem.Click += new System.EventHandler(this._newMenuItem_Click);
      // 
      // _openMenuItem
      // 
      resources.ApplyResources(this._openMenuItem, "_openMenuItem");
      this._openMenuItem.Name = "_openMenuItem";
      this._openMenuItem.Click += new System.EventHandler(this._openMenuItem_Click);
      // 
      // importToolStripMenuItem
      // 
      resources.ApplyResources(this.importToolStripMenuItem, "importToolStripMenuItem");
      this.importToolStripMenuItem.Name = "importToolStripMenuItem";
      this.importToolStripMenuItem.Click += new System.EventHandler(this._importMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      // 
      // _saveMenuItem
      // 
      resources.ApplyResources(this._saveMenuItem, "_saveMenuItem");
      this._saveMenuItem.Name = "_saveMenuItem";
      this._saveMenuItem.Click += new System.EventHandler(this._saveMenuItem_Click);
      // 
      // _saveAsMenuItem
      // 
      resources.ApplyResources(this._saveAsMenuItem, "_saveAsMenuItem");
      this._saveAsMenuItem.Name = "_saveAsMenuItem";
      this._saveAsMenuItem.Click += new System.EventHandler(this._saveAsMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      // 
      // _recentFilesMenuItem
      // 
      resources.ApplyResources(this._recentFilesMenuItem, "_recentFilesMenuItem");
      this._recentFilesMenuItem.Name = "_recentFilesMenuItem";
      // 
      // toolStripMenuItem1
      // 
      resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      // 
      // _exitMenuItem
      // 
      resources.ApplyResources(this._exitMenuItem, "_exitMenuItem");
      this._exitMenuItem.Name = "_exitMenuItem";
      this._exitMenuItem.Click += new System.EventHandler(this._exitMenuItem_Click);
      // 
      // _editMenuItem
      // 
      resources.ApplyResources(this._editMenuItem, "_editMenuItem");
      this._editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._projectPropertiesMenuItem});
      this._editMenuItem.Name = "_editMenuItem";
      // 
      // _projectPropertiesMenuItem
      // 
      resources.ApplyResources(this._projectPropertiesMenuItem, "_projectPropertiesMenuItem");
      this._projectPropertiesMenuItem.Name = "_projectPropertiesMenuItem";
      this._projectPropertiesMenuItem.Click += new System.EventHandler(this._projectPropertiesMenuItem_Click);
      // 
      // _viewMenuItem
      // 
      resources.ApplyResources(this._viewMenuItem, "_viewMenuItem");
      this._viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._componentsWindowMenuItem,
            this._propertiesWindowMenuItem,
            this._previewWindowMenuItem,
            this.toolStripSeparator3,
            this._soundDeviceToolStripComboBox});
      this._viewMenuItem.Name = "_viewMenuItem";
      this._viewMenuItem.DropDownOpening += new System.EventHandler(this._viewMenuItem_DropDownOpening);
      // 
      // _componentsWindowMenuItem
      // 
      resources.ApplyResources(this._componentsWindowMenuItem, "_componentsWindowMenuItem");
      this._componentsWindowMenuItem.Name = "_componentsWindowMenuItem";
      this._componentsWindowMenuItem.Click += new System.EventHandler(this._componentsWindowMenuItem_Click);
      // 
      // _propertiesWindowMenuItem
      // 
      resources.ApplyResources(this._propertiesWindowMenuItem, "_propertiesWindowMenuItem");
      this._propertiesWindowMenuItem.Name = "_propertiesWindowMenuItem";
      this._propertiesWindowMenuItem.Click += new System.EventHandler(this._propertiesWindowMenuItem_Click);
      // 
      // _previewWindowMenuItem
      // 
      resources.ApplyResources(this._previewWindowMenuItem, "_previewWindowMenuItem");
      this._previewWindowMenuItem.Name = "_previewWindowMenuItem";
      this._previewWindowMenuItem.Click += new System.EventHandler(this._previewWindowMenuItem_Click);
      // 
      // toolStripSeparator3
      // 
      resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      // 
      // _soundDeviceToolStripComboBox
      // 
      resources.ApplyResources(this._soundDeviceToolStripComboBox, "_soundDeviceToolStripComboBox");
      this._soundDeviceToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._soundDeviceToolStripComboBox.Name = "_soundDeviceToolStripComboBox";
      this._soundDeviceToolStripComboBox.DropDown += new System.EventHandler(this._soundDeviceToolStripComboBox_DropDown);
      this._soundDeviceToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this._soundDeviceToolStripComboBox_SelectedIndexChanged);
      // 
      // _helpMenuItem
      // 
      resources.ApplyResources(this._helpMenuItem, "_helpMenuItem");
      this._helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._aboutMenuItem,
            this._languageMenuItem});
      this._helpMenuItem.Name = "_helpMenuItem";
      // 
      // _aboutMenuItem
      // 
      resources.ApplyResources(this._aboutMenuItem, "_aboutMenuItem");
      this._aboutMenuItem.Name = "_aboutMenuItem";
      this._aboutMenuItem.Click += new System.EventHandler(this._aboutMenuItem_Click);
      // 
      // _languageMenuItem
      // 
      resources.ApplyResources(this._languageMenuItem, "_languageMenuItem");
      this._languageMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.russianToolStripMenuItem});
      this._languageMenuItem.Name = "_languageMenuItem";
      // 
      // englishToolStripMenuItem
      // 
      resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
      this.englishToolStripMenuItem.Image = global::TVClockDesigner.Properties.Resources.USA;
      this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
      this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
      // 
      // russianToolStripMenuItem
      // 
      resources.ApplyResources(this.russianToolStripMenuItem, "russianToolStripMenuItem");
      this.russianToolStripMenuItem.Image = global::TVClockDesigner.Properties.Resources.Rus;
      this.russianToolStripMenuItem.Name = "russianToolStripMenuItem";
      this.russianToolStripMenuItem.Click += new System.EventHandler(this.russianToolStripMenuItem_Click);
      // 
      // _mainPanel
      // 
      resources.ApplyResources(this._mainPanel, "_mainPanel");
      this._mainPanel.Name = "_mainPanel";
      // 
      // _openProjectDialog
      // 
      this._openProjectDialog.DefaultExt = "TorreTecProj";
      resources.ApplyResources(this._openProjectDialog, "_openProjectDialog");
      // 
      // _saveProjectDialog
      // 
      this._saveProjectDialog.DefaultExt = "TorreTecProj";
      resources.ApplyResources(this._saveProjectDialog, "_saveProjectDialog");
      // 
      // _importProjectDialog
      // 
      this._importProjectDialog.DefaultExt = "clc";
      resources.ApplyResources(this._importProjectDialog, "_importProjectDialog");
      // 
      // MainForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._mainPanel);
      this.Controls.Add(this._mainMenu);
      this.MainMenuStrip = this._mainMenu;
      this.Name = "MainForm";
      this._mainMenu.ResumeLayout(false);
      this._mainMenu.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.MenuStrip _mainMenu;
    private System.Windows.Forms.Panel _mainPanel;
    private System.Windows.Forms.ToolStripMenuItem _fileMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _newMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _openMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _saveMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _saveAsMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _exitMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _helpMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _aboutMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _viewMenuItem;
    private System.Windows.Forms.OpenFileDialog _openProjectDialog;
    private System.Windows.Forms.SaveFileDialog _saveProjectDialog;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem _componentsWindowMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _propertiesWindowMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _previewWindowMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _editMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _projectPropertiesMenuItem;
    private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
    private System.Windows.Forms.OpenFileDialog _importProjectDialog;
    private System.Windows.Forms.ToolStripMenuItem _languageMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripComboBox _soundDeviceToolStripComboBox;
    private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem russianToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _recentFilesMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
  }
}
