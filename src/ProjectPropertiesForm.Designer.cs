namespace TVClockDesigner
{
  partial class ProjectPropertiesForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectPropertiesForm));
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this._mainPanel = new System.Windows.Forms.TableLayoutPanel();
      this._controlsPanel = new System.Windows.Forms.TableLayoutPanel();
      this._widthTextBox = new System.Windows.Forms.TextBox();
      this._heightTextBox = new System.Windows.Forms.TextBox();
      this._okCancelPanel = new System.Windows.Forms.TableLayoutPanel();
      this._okButton = new System.Windows.Forms.Button();
      this._cancelButton = new System.Windows.Forms.Button();
      this._mainPanel.SuspendLayout();
      this._controlsPanel.SuspendLayout();
      this._okCancelPanel.SuspendLayout();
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
      // _mainPanel
      // 
      resources.ApplyResources(this._mainPanel, "_mainPanel");
      this._mainPanel.Controls.Add(this._controlsPanel, 0, 0);
      this._mainPanel.Controls.Add(this._okCancelPanel, 0, 1);
      this._mainPanel.Name = "_mainPanel";
      // 
      // _controlsPanel
      // 
      resources.ApplyResources(this._controlsPanel, "_controlsPanel");
      this._controlsPanel.Controls.Add(this.label1, 0, 0);
      this._controlsPanel.Controls.Add(this._widthTextBox, 1, 0);
      this._controlsPanel.Controls.Add(this.label2, 0, 1);
      this._controlsPanel.Controls.Add(this._heightTextBox, 1, 1);
      this._controlsPanel.Name = "_controlsPanel";
      // 
      // _widthTextBox
      // 
      resources.ApplyResources(this._widthTextBox, "_widthTextBox");
      this._widthTextBox.Name = "_widthTextBox";
      // 
      // _heightTextBox
      // 
      resources.ApplyResources(this._heightTextBox, "_heightTextBox");
      this._heightTextBox.Name = "_heightTextBox";
      // 
      // _okCancelPanel
      // 
      resources.ApplyResources(this._okCancelPanel, "_okCancelPanel");
      this._okCancelPanel.Controls.Add(this._okButton, 1, 0);
      this._okCancelPanel.Controls.Add(this._cancelButton, 2, 0);
      this._okCancelPanel.Name = "_okCancelPanel";
      // 
      // _okButton
      // 
      resources.ApplyResources(this._okButton, "_okButton");
      this._okButton.Name = "_okButton";
      this._okButton.UseVisualStyleBackColor = true;
      this._okButton.Click += new System.EventHandler(this._okButton_Click);
      // 
      // _cancelButton
      // 
      resources.ApplyResources(this._cancelButton, "_cancelButton");
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.UseVisualStyleBackColor = true;
      // 
      // ProjectPropertiesForm
      // 
      this.AcceptButton = this._okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._cancelButton;
      this.Controls.Add(this._mainPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ProjectPropertiesForm";
      this.ShowIcon = false;
      this._mainPanel.ResumeLayout(false);
      this._mainPanel.PerformLayout();
      this._controlsPanel.ResumeLayout(false);
      this._controlsPanel.PerformLayout();
      this._okCancelPanel.ResumeLayout(false);
      this._okCancelPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TableLayoutPanel _mainPanel;
    private System.Windows.Forms.TableLayoutPanel _controlsPanel;
    private System.Windows.Forms.TextBox _widthTextBox;
    private System.Windows.Forms.TextBox _heightTextBox;
    private System.Windows.Forms.TableLayoutPanel _okCancelPanel;
    private System.Windows.Forms.Button _okButton;
    private System.Windows.Forms.Button _cancelButton;
  }
}
