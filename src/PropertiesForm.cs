/*
 * Dockable panel that shows the properties editor of whichever project component is selected.
 * UpdateProjectComponents builds one hidden, fill-docked control per component, in the project's
 * index order. The selection handler is subscribed in OnLoad and removed in OnClosing; it hides
 * the previously shown control, shows the one at the selected index and retitles the tab.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TVClockDesigner
{
    internal class PropertiesForm : DockContent
    {
        public PropertiesForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            MainForm.Project.SelectedComponentChanged += _project_SelectedComponentChanged;
            // Builds the per-component controls on first load.
            UpdateProjectComponents();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            MainForm.Project.SelectedComponentChanged -= _project_SelectedComponentChanged;
            base.OnClosing(e);
        }

        /// <summary>
        /// The selection handler indexes this array by the project's component index, so the array
        /// has to be rebuilt whenever the project's component list changes. The previous controls
        /// are removed and disposed first, and nothing is shown until the next selection event.
        /// </summary>
        public void UpdateProjectComponents()
        {
            Controls.Clear();
            if (_propertiesControls != null)
                foreach (Control control in _propertiesControls)
                    control.Dispose();
            _propertiesControls = null;
            _shownControl = null;

            int count = MainForm.Project.ComponentsCount;
            _propertiesControls = new Control[count];
            for (int i = 0; i < count; i++)
            {
                var com = MainForm.Project[i];
                Control control = com.createPropertiesControl();
                _propertiesControls[i] = control;

                control.Hide();
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
        }

        void _project_SelectedComponentChanged(object sender, EventArgs e)
        {
            // -1 means no selection; the caption is reset only if a control was showing.
            if (MainForm.Project.SelectedComponent == -1)
            {
                if (_shownControl != null)
                {
                    _shownControl.Hide();
                    _shownControl = null;
                    TabText = Resources.Captions.NoProperties;
                }
            }
            else
            {
                if (_shownControl != null)
                {
                    _shownControl.Hide();
                }
                _shownControl = _propertiesControls[MainForm.Project.SelectedComponent];

                _shownControl.Show();
                TabText = string.Format(Resources.Captions.Properties, MainForm.Project[MainForm.Project.SelectedComponent].Name);
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesForm));
            this.SuspendLayout();
            // 
            // PropertiesForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Font = null;
            this.HideOnClose = true;
            this.Name = "PropertiesForm";
            this.ToolTipText = null;
            this.ResumeLayout(false);

        }
        #endregion

        private Control _shownControl;
        private Control[] _propertiesControls;
    }
}
