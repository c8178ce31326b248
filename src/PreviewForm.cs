/*
 * Dockable window that hosts a PreviewControl bound to MainForm.Project, with Play and Stop
 * toolbar buttons that start and stop the preview. The two buttons toggle each other's enabled
 * state, so only the opposite action is offered. HideOnClose makes closing only hide the window,
 * so the control and its state survive.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TVClockDesigner
{
  /// <summary>Form utilizzata per visualizzare l'output</summary>
  internal class PreviewForm : DockContent
  {
    private IContainer components;
    private PreviewControl _previewControl;
    private ToolStrip _mainToolStrip;
    private ToolStripButton _playButton;
    private ToolStripButton _stopButton;
    private Panel _panel;

    /// <summary>Costruttore</summary>
    public PreviewForm()
    {
      InitializeComponent();
      // This must come after InitializeComponent, which sets the control's Project to null.
      _previewControl.Project = MainForm.Project;
    }

    /// <summary>Aggiorna la dimensione del controllo di anteprima</summary>
    public void UpdateProject()
    {
      // Rebuilds the control's size and bitmaps from the current project dimensions.
      _previewControl.UpdateProject();
    }

    /// <summary>Avvia la preview dell'orologio</summary>
    private void _playButton_Click(object sender, EventArgs e)
    {
      _previewControl.Start();
      _playButton.Enabled = false;
      _stopButton.Enabled = true;
    }
    /// <summary>Stoppa la preview dell'orologio</summary>
    private void _stopButton_Click(object sender, EventArgs e)
    {
      _previewControl.Stop();
      _playButton.Enabled = true;
      _stopButton.Enabled = false;
    }


    #region Windows Form Designer generated code
    /// <summary>IDisposable</summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewForm));
      this._mainToolStrip = new System.Windows.Forms.ToolStrip();
      this._playButton = new System.Windows.Forms.ToolStripButton();
      this._stopButton = new System.Windows.Forms.ToolStripButton();
      this._panel = new System.Windows.Forms.Panel();
      this._previewControl = new TVClockDesigner.PreviewControl();
      this._mainToolStrip.SuspendLayout();
      this._panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _mainToolStrip
      // 
      resources.ApplyResources(this._mainToolStrip, "_mainToolStrip");
      this._mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._playButton,
            this._stopButton});
      this._mainToolStrip.Name = "_mainToolStrip";
      // 
      // _playButton
      // 
      resources.ApplyResources(this._playButton, "_playButton");
      this._playButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._playButton.Image = global::TVClockDesigner.Properties.Resources.start;
      this._playButton.Name = "_playButton";
      this._playButton.Click += new System.EventHandler(this._playButton_Click);
      // 
      // _stopButton
      // 
      resources.ApplyResources(this._stopButton, "_stopButton");
      this._stopButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._stopButton.Image = global::TVClockDesigner.Properties.Resources.stop;
      this._stopButton.Name = "_stopButton";
      this._stopButton.Click += new System.EventHandler(this._stopButton_Click);
      // 
      // _panel
      // 
      resources.ApplyResources(this._panel, "_panel");
      this._panel.Controls.Add(this._previewControl);
      this._panel.Name = "_panel";
      // 
      // _previewControl
      // 
      resources.ApplyResources(this._previewControl, "_previewControl");
      this._previewControl.Name = "_previewControl";
      this._previewControl.Project = null;
      // 
      // PreviewForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._panel);
      this.Controls.Add(this._mainToolStrip);
      this.HideOnClose = true;
      this.Name = "PreviewForm";
      this._mainToolStrip.ResumeLayout(false);
      this._mainToolStrip.PerformLayout();
      this._panel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
