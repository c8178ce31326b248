/*
 * A dialog for a project's width and height. The caller sets ProjectWidth and ProjectHeight,
 * OnLoad copies them into the text boxes, and OK writes parsed values back only when both lie in 1
 * to MaxSize. Cancel closes through the designer-set CancelButton and leaves both properties
 * unchanged.
 */
using System;
using System.Windows.Forms;

namespace TVClockDesigner
{
  public partial class ProjectPropertiesForm : Form
  {
    private const int MaxSize = 4096;

    public ProjectPropertiesForm()
    {
      InitializeComponent();
    }

    public int ProjectWidth { get; set; }

    public int ProjectHeight { get; set; }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      _widthTextBox.Text = ProjectWidth.ToString();
      _heightTextBox.Text = ProjectHeight.ToString();
    }

    /// <summary>
    /// A size outside 1..MaxSize is refused and the dialog stays open on the box that holds it.
    /// </summary>
    private void _okButton_Click(object sender, EventArgs e)
    {
      int width, height;
      // Width is checked first, so when both boxes are invalid, only the width error appears.
      if (!Int32.TryParse(_widthTextBox.Text, out width) || width < 1 || width > MaxSize)
      {
        MessageBox.Show(this, String.Format(Resources.Messages.InvalidWidth, MaxSize), Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        _widthTextBox.Select();
        return;
      }
      if (!Int32.TryParse(_heightTextBox.Text, out height) || height < 1 || height > MaxSize)
      {
        MessageBox.Show(this, String.Format(Resources.Messages.InvalidHeight, MaxSize), Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        _heightTextBox.Select();
        return;
      }

      ProjectWidth = width;
      ProjectHeight = height;
      DialogResult = DialogResult.OK;
      Close();
    }
  }
}
