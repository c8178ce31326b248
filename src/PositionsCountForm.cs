/*
 * Dialog that edits a positions count. The caller sets PositionsCount before showing it, OnLoad
 * copies that value into the numeric field, and OK copies the field back and closes with
 * DialogResult.OK. Cancel leaves the property unchanged.
 */
using System;
using System.Windows.Forms;

namespace TVClockDesigner
{
  public partial class PositionsCountForm : Form
  {
    public PositionsCountForm()
    {
      InitializeComponent();
    }

    public int PositionsCount
    {
      get { return _cPositions; }
      set { _cPositions = value; }
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The caller's value must lie within the field's Minimum and Maximum, or this assignment
      // throws.
      numericUpDown1.Value = _cPositions;
    }

    private void _okButton_Click(object sender, EventArgs e)
    {
      try
      {
        _cPositions = (int)numericUpDown1.Value;
      }
      catch
      {
        MessageBox.Show(this, Resources.Messages.InvalidPositionsCount, Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        numericUpDown1.Select();
        return;
      }

      DialogResult = DialogResult.OK;
      Close();
    }

    private int _cPositions = 60;
  }
}
