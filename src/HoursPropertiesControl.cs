/*
 * A properties panel for a ClockHand whose number of images can change. Its list is rebuilt from
 * ImagesCount after each bulk load, format switch or clear, and it has no loaded-status column.
 * Left and Top edits are pushed into the hand when focus leaves their box. The hand's
 * PositionChanged and SizeChanged events refresh the boxes. A checkbox switches the hand between
 * the 12-hour and 24-hour formats. InitState stays true while the constructor fills the controls,
 * and the handlers ignore events raised during that time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using TVClockDesigner.Resources;

namespace TVClockDesigner
{
	internal class HoursPropertiesControl : UserControl
	{
		/// <summary>
		/// Set back to false in the constructor's finally block, even if setup throws, so that the
		/// handlers stop ignoring events.
		/// </summary>
		protected bool InitState { get; set; } = true;
		#region Constructor, Destructor

		public HoursPropertiesControl(ClockHand clockHand)
		{
			try
			{
				InitializeComponent();

				_clockHand = clockHand;

				_leftTextBox.Text = _clockHand.Left.ToString();
				_topTextBox.Text = _clockHand.Top.ToString();
				_clockHand.PositionChanged += _clockHand_PositionChanged;

				_widthTextBox.Text = _clockHand.Width.ToString();
				_heightTextBox.Text = _clockHand.Height.ToString();
				_clockHand.SizeChanged += _clockHand_SizeChanged;

				// Setting Checked can raise CheckedChanged, and InitState being true keeps that
				// from reassigning Format and rebuilding the list.
				_formatCheckBox.Checked = _clockHand.Format == ClockHandFormat.e24Hour;

				// Rows are index and description only; the row count always follows the hand's
				// ImagesCount.
				for (int i = 0; i < clockHand.ImagesCount; i++)
				{
					ListViewItem item = new ListViewItem(i.ToString());
					item.SubItems.Add(_clockHand.getImageDescription(i));
					_imagesListView.Items.Add(item);
				}
			}
			finally
			{
				InitState = false;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unhooked so the clock hand no longer calls into this disposed control.
				_clockHand.PositionChanged -= _clockHand_PositionChanged;
				_clockHand.SizeChanged -= _clockHand_SizeChanged;
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Event Handlers

		private void _leftTextBox_Leave(object sender, EventArgs e)
		{
			try
			{
				_clockHand.Left = Convert.ToInt32(_leftTextBox.Text);
			}
			catch
			{
				// An unparsable or out-of-range entry reverts the box to the hand's current Left.
				_leftTextBox.Text = _clockHand.Left.ToString();
			}
		}

		private void _topTextBox_Leave(object sender, EventArgs e)
		{
			try
			{
				_clockHand.Top = Convert.ToInt32(_topTextBox.Text);
			}
			catch
			{
				_topTextBox.Text = _clockHand.Top.ToString();
			}
		}

		private void _imageMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Save As needs exactly one selected row. Save All and Clear All need at least one
			// row, and rows exist only for the hand's images.
			_saveAsMenuItem.Enabled = _imagesListView.SelectedIndices.Count == 1;
			_saveAllMenuItem.Enabled = _imagesListView.Items.Count > 0;
			_clearAllMenuItem.Enabled = _imagesListView.Items.Count > 0;
		}

		/// <summary>
		/// Asks for one image file, then for a position count from PositionsCountForm.
		/// ClockHand.setImagesFromFirst builds the hand's images from these two. Cancelling either
		/// dialog changes nothing, not even the remembered directory. The list is rebuilt only if
		/// the call succeeds.
		/// </summary>
		private void _loadFirstMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.DefaultExt = "bmp";
			dialog.Filter = ImageUtils.ImportFilter;
			dialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			PositionsCountForm posDialog = new PositionsCountForm();
			if (posDialog.ShowDialog() != DialogResult.OK)
				return;

			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dialog.FileName);
			try
			{
				_clockHand.setImagesFromFirst(dialog.FileName, posDialog.PositionsCount);
				_imagesListView.Items.Clear();
				for (int i = 0; i < _clockHand.ImagesCount; i++)
				{
					ListViewItem item = new ListViewItem(i.ToString());
					item.SubItems.Add(_clockHand.getImageDescription(i));
					_imagesListView.Items.Add(item);
				}
			}
			catch
			{
				MessageBox.Show(null, Messages.ImagesLoadingFailed, Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void _loadAllMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Multiselect = true;
			dialog.DefaultExt = "bmp";
			dialog.Filter = ImageUtils.ImportFilter;
			dialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dialog.FileName);
			String[] names = new String[dialog.FileNames.Length];
			dialog.FileNames.CopyTo(names, 0);
			// The chosen names are copied and sorted with ns.StringLogicalComparer, so the load
			// order comes from that comparer and not from the dialog's order.
			Array.Sort(names, ns.StringLogicalComparer.Default);

			try
			{
				// The list is rebuilt after the load, since ImagesCount can differ from before.
				_clockHand.loadAllImages(names);
				_imagesListView.Items.Clear();
				for (int i = 0; i < _clockHand.ImagesCount; i++)
				{
					ListViewItem item = new ListViewItem(i.ToString());
					item.SubItems.Add(_clockHand.getImageDescription(i));
					_imagesListView.Items.Add(item);
				}
			}
			catch (ExceptionForUser ex)
			{
				MessageBox.Show(null, ex.Message, Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(null, Messages.ImagesLoadingFailed + Messages.Error + ex.Message, Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void _saveAsMenuItem_Click(object sender, System.EventArgs e)
		{
			// Exactly one selected row is assumed here, which _imageMenu_Opening enforces.
			Bitmap image = _clockHand.getImage(_imagesListView.SelectedIndices[0]);
			if (image == null)
				return;

			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = ImageUtils.ExportFilter;
			dialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dialog.FileName);
			int filterIndex = dialog.FilterIndex;
			try
			{
				ImageUtils.saveImage(dialog.FileName, image, filterIndex);
			}
			catch
			{
				MessageBox.Show(null, Messages.ImageSavingFailed, Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Every image is written, with no check for null, as the chosen name plus a zero-padded
		/// index plus the extension.
		/// </summary>
		private void _saveAllMenuItem_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.OverwritePrompt = false;
			dialog.Filter = ImageUtils.ExportFilter;
			dialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (dialog.ShowDialog() != DialogResult.OK)
				return;

			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dialog.FileName);
			int filterIndex = dialog.FilterIndex;
			String fileNameWOE = Path.GetFileNameWithoutExtension(dialog.FileName);
			String dirName = Path.GetDirectoryName(dialog.FileName);
			String extention = Path.GetExtension(dialog.FileName);
			// i is declared outside the try so the message can report the index that failed; the
			// first failure ends the loop.
			int i = 0;
			try
			{
				int count = _clockHand.ImagesCount;
				// The padding grows with the image count: 12 images give name00 to name11, 150
				// give name000 to name149, and 2000 give name0000 to name1999.
				String iMask = "";
				if (count < 100)
					iMask = "00";
				else if (count < 1000)
					iMask = "000";
				else if (count < 10000)
					iMask = "0000";
				else
					iMask = "00000";

				for (i = 0; i < count; i++)
				{
					ImageUtils.saveImage(Path.Combine(dirName, fileNameWOE + i.ToString(iMask) + extention), _clockHand.getImage(i), filterIndex);
				}
			}
			catch
			{
				MessageBox.Show(null, string.Format(Messages.ImageNSavingFailed, i), Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void _clearAllMenuItem_Click(object sender, System.EventArgs e)
		{
			_clockHand.clearAllImages();
			// Rows are removed, not marked, because this list has no status column.
			_imagesListView.Items.Clear();
		}

		private void _clockHand_PositionChanged(object sender, System.EventArgs e)
		{
			// Ignored while the constructor is still filling the boxes.
			if (InitState)
				return;

			_leftTextBox.Text = _clockHand.Left.ToString();
			_topTextBox.Text = _clockHand.Top.ToString();
		}

		private void _clockHand_SizeChanged(object sender, System.EventArgs e)
		{
			if (InitState)
				return;

			_widthTextBox.Text = _clockHand.Width.ToString();
			_heightTextBox.Text = _clockHand.Height.ToString();
		}

		private void _imagesListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignored during construction; otherwise the first selected index is previewed, or -1
			// when nothing is selected.
			if (InitState)
				return;

			if (_imagesListView.SelectedIndices.Count > 0)
				_clockHand.SelectedImage = _imagesListView.SelectedIndices[0];
			else
				_clockHand.SelectedImage = -1;
		}

		private void _formatCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (InitState)
				return;

			// The list is rebuilt after the format change, because the count and the descriptions
			// are read from the hand again.
			_clockHand.Format = _formatCheckBox.Checked ? ClockHandFormat.e24Hour : ClockHandFormat.e12Hour;
			_imagesListView.Items.Clear();
			for (int i = 0; i < _clockHand.ImagesCount; i++)
			{
				ListViewItem item = new ListViewItem(i.ToString());
				item.SubItems.Add(_clockHand.getImageDescription(i));
				_imagesListView.Items.Add(item);
			}
			Invalidate();
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HoursPropertiesControl));
			this._panel = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._leftTextBox = new System.Windows.Forms.TextBox();
			this._topTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._widthTextBox = new System.Windows.Forms.TextBox();
			this._heightTextBox = new System.Windows.Forms.TextBox();
			this._imagesListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._imageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._loadFirstMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._loadAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._saveAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._clearAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._formatCheckBox = new System.Windows.Forms.CheckBox();
			this._panel.SuspendLayout();
			this._imageMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// _panel
			// 
			resources.ApplyResources(this._panel, "_panel");
			this._panel.Controls.Add(this.label1, 0, 0);
			this._panel.Controls.Add(this.label2, 0, 1);
			this._panel.Controls.Add(this._leftTextBox, 1, 0);
			this._panel.Controls.Add(this._topTextBox, 1, 1);
			this._panel.Controls.Add(this.label3, 0, 2);
			this._panel.Controls.Add(this.label4, 0, 3);
			this._panel.Controls.Add(this._widthTextBox, 1, 2);
			this._panel.Controls.Add(this._heightTextBox, 1, 3);
			this._panel.Controls.Add(this._imagesListView, 1, 5);
			this._panel.Controls.Add(this._formatCheckBox, 0, 5);
			this._panel.Name = "_panel";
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
			this._widthTextBox.Leave += new System.EventHandler(this._leftTextBox_Leave);
			// 
			// _heightTextBox
			// 
			resources.ApplyResources(this._heightTextBox, "_heightTextBox");
			this._heightTextBox.Name = "_heightTextBox";
			this._heightTextBox.ReadOnly = true;
			this._heightTextBox.Leave += new System.EventHandler(this._leftTextBox_Leave);
			// 
			// _imagesListView
			// 
			this._imagesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this._panel.SetColumnSpan(this._imagesListView, 2);
			this._imagesListView.ContextMenuStrip = this._imageMenu;
			resources.ApplyResources(this._imagesListView, "_imagesListView");
			this._imagesListView.FullRowSelect = true;
			this._imagesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._imagesListView.HideSelection = false;
			this._imagesListView.Name = "_imagesListView";
			this._imagesListView.UseCompatibleStateImageBehavior = false;
			this._imagesListView.View = System.Windows.Forms.View.Details;
			this._imagesListView.SelectedIndexChanged += new System.EventHandler(this._imagesListView_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// _imageMenu
			// 
			this._imageMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._loadFirstMenuItem,
            this._loadAllMenuItem,
            this.toolStripSeparator1,
            this._saveAllMenuItem,
            this._saveAsMenuItem,
            this.toolStripSeparator2,
            this._clearAllMenuItem});
			this._imageMenu.Name = "_imageMenu";
			resources.ApplyResources(this._imageMenu, "_imageMenu");
			this._imageMenu.Opening += new System.ComponentModel.CancelEventHandler(this._imageMenu_Opening);
			// 
			// _loadFirstMenuItem
			// 
			this._loadFirstMenuItem.Name = "_loadFirstMenuItem";
			resources.ApplyResources(this._loadFirstMenuItem, "_loadFirstMenuItem");
			this._loadFirstMenuItem.Click += new System.EventHandler(this._loadFirstMenuItem_Click);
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
			// _formatCheckBox
			// 
			resources.ApplyResources(this._formatCheckBox, "_formatCheckBox");
			this._panel.SetColumnSpan(this._formatCheckBox, 2);
			this._formatCheckBox.Name = "_formatCheckBox";
			this._formatCheckBox.UseVisualStyleBackColor = true;
			this._formatCheckBox.CheckedChanged += new System.EventHandler(this._formatCheckBox_CheckedChanged);
			// 
			// HoursPropertiesControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._panel);
			this.Name = "HoursPropertiesControl";
			this._panel.ResumeLayout(false);
			this._panel.PerformLayout();
			this._imageMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The hand being edited; its position and size events are hooked in the constructor and
		/// unhooked in Dispose.
		/// </summary>
		private ClockHand _clockHand;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _panel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _leftTextBox;
		private System.Windows.Forms.TextBox _topTextBox;
		private System.Windows.Forms.ListView _imagesListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ContextMenuStrip _imageMenu;
		private System.Windows.Forms.ToolStripMenuItem _saveAsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _loadFirstMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _loadAllMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem _clearAllMenuItem;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox _widthTextBox;
		private System.Windows.Forms.TextBox _heightTextBox;
		private System.Windows.Forms.ToolStripMenuItem _saveAllMenuItem;
		private System.Windows.Forms.CheckBox _formatCheckBox;
	}
}
