/*
 * A WinForms user control that edits one DigitalClock: when built it copies the clock's position,
 * size, format flags and image slots into text boxes, check boxes and a two-column list, and its
 * event handlers write each edit back to the clock. The list's row index is the key every image
 * operation uses: rows 0 to 2 map to the separator, AM and PM images, and later rows map to the
 * clock's number sequence at row minus _numbersOffset. Context menu items load, save and clear one
 * row or the whole set, and the menu's Opening handler enables them based on the selection and on
 * which images are loaded. The constructor subscribes to the clock's PositionChanged and
 * SizeChanged so outside changes refresh the text boxes, and Dispose removes those handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace TVClockDesigner
{
	/// <summary>
	/// Properties control for Digital clock.
	/// </summary>
	class DigitalClockPropertiesControl : UserControl
	{
		#region Fields
		/// <summary>
		/// The clock being edited; every handler reads and writes it directly, and the clock's
		/// events reference this control until Dispose unsubscribes.
		/// </summary>
		private DigitalClock _digitalClock;
		/// <summary>
		/// The list's first three rows are separator, AM and PM, so digit image n sits in row n +
		/// 3.
		/// </summary>
		private int _numbersOffset = 3;
		#endregion


		#region User controls
		private System.Windows.Forms.ToolStripMenuItem _clearAllMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _clearMenuItem;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TableLayoutPanel _panel;
		private System.Windows.Forms.TextBox _leftTextBox;
		private System.Windows.Forms.TextBox _topTextBox;
		private System.Windows.Forms.ContextMenuStrip _imageMenu;
		private System.Windows.Forms.ToolStripMenuItem _loadAllMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _loadMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem _saveAsMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.CheckBox _formatCheckBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox _widthTextBox;
		private System.Windows.Forms.TextBox _heightTextBox;
		private System.Windows.Forms.ToolStripMenuItem _saveAllNumbersMenuItem;
		private System.Windows.Forms.CheckBox _showLeadingZeroCheckBox;
		private System.Windows.Forms.CheckBox _hoursCheckBox;
		private System.Windows.Forms.CheckBox _minutesCheckBox;
		private System.Windows.Forms.CheckBox _secondsCheckBox;
		private System.Windows.Forms.CheckBox _animateSeparatorsCheckBox;
		/// <summary>
		/// Each row index is an image slot; column 1 (SubItems[1]) holds the Loaded or NotLoaded
		/// text that every load and clear path updates by hand.
		/// </summary>
		private System.Windows.Forms.ListView _imagesListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary>
		/// Container handed to the context menu in InitializeComponent and disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion


		#region constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public DigitalClockPropertiesControl(DigitalClock digitalClock)
		{
			// Must run first, because every control field is null until InitializeComponent
			// creates it.
			InitializeComponent();

			_digitalClock = digitalClock;
			
			_leftTextBox.Text = _digitalClock.Left.ToString();
			_topTextBox.Text = _digitalClock.Top.ToString();
			// Keeps the Left and Top boxes in step when the clock is moved by other code; Dispose
			// removes this handler.
			_digitalClock.PositionChanged += new EventHandler(_digitalClock_PositionChanged);

			_widthTextBox.Text = _digitalClock.Width.ToString();
			_heightTextBox.Text = _digitalClock.Height.ToString();
			_digitalClock.SizeChanged += new EventHandler(this._digitalClock_SizeChanged);
			
			// Checked means 12-hour; any other format leaves the box unchecked. CheckedChanged
			// handlers are already wired, so these assignments fire them whenever a box changes
			// state, writing the clock's own value back to it.
			_formatCheckBox.Checked = (_digitalClock.Format == DigitalClockFormat.e12Hour);
			_showLeadingZeroCheckBox.Checked = _digitalClock.ShowLeadingZero;
			_animateSeparatorsCheckBox.Checked = _digitalClock.AnimateSeparators;
			_hoursCheckBox.Checked = _digitalClock.ShowHours;
			_minutesCheckBox.Checked = _digitalClock.ShowMinutes;
			_secondsCheckBox.Checked = _digitalClock.ShowSeconds;

			// Rows are added in a fixed order: separator, AM, PM, then digits 0 to ImagesCount-1.
			// getBitmapByIndex, loadImage, clearSelectedImages and _saveAsMenuItem_Click all
			// depend on this order, so digit 4 sits in row 7.
			addImageToList(Resources.Strings.Separator, _digitalClock.SeparatorImage);
			addImageToList(Resources.Strings.AM, _digitalClock.AMImage);
			addImageToList(Resources.Strings.PM, _digitalClock.PMImage);
			for (int i=0; i<_digitalClock.ImagesSequence.ImagesCount; ++i)
			{
				addImageToList(i.ToString(), _digitalClock.ImagesSequence.getImage(i));
			}
		}
		#endregion


		#region getBitmapByIndex
		/// <summary>
		/// Resolves a list row to the clock's current bitmap: rows 0, 1 and 2 are the fixed slots,
		/// and any other row goes to the sequence at row minus _numbersOffset, so row 5 reads
		/// sequence image 2.
		/// </summary>
		private Bitmap getBitmapByIndex(Int32 index)
		{
			switch (index)
			{
				case 0:
					{
						return _digitalClock.SeparatorImage;
					}
				case 1:
					{
						return _digitalClock.AMImage;
					}
				case 2:
					{
						return _digitalClock.PMImage;
					}
				default:
					{
						return _digitalClock.ImagesSequence.getImage(index-_numbersOffset);
					}
			}
		}
		#endregion


		#region addImageToList
		/// <summary>
		/// The status column reflects only whether the image was null at the moment the row was
		/// added; later changes must update SubItems[1] themselves.
		/// </summary>
		private void addImageToList(String name, System.Drawing.Image image)
		{
			ListViewItem item = new ListViewItem(name);

			if (image == null)
				item.SubItems.Add(Resources.Strings.NotLoaded);
			else
				item.SubItems.Add(Resources.Strings.Loaded);

			_imagesListView.Items.Add(item);
		}
		#endregion


		#region event handlers
		/// <summary>
		/// Convert.ToInt32 throws on text that is not a number or is outside the Int32 range. The
		/// setter may also throw. In either case the catch puts the clock's current Left back into
		/// the box, so text like "abc" reverts on leaving the field.
		/// </summary>
		private void _leftTextBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				_digitalClock.Left = Convert.ToInt32(_leftTextBox.Text);
			}
			catch
			{
				_leftTextBox.Text = _digitalClock.Left.ToString();
			}
		}


		/// <summary>
		/// Same commit-or-revert pattern as the Left box, applied to Top.
		/// </summary>
		private void _topTextBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				_digitalClock.Top = Convert.ToInt32(_topTextBox.Text);
			}
			catch
			{
				_topTextBox.Text = _digitalClock.Top.ToString();
			}
		}


		private void _imagesListView_ItemActivate(object sender, System.EventArgs e)
		{
			loadImage();
		}


		/// <summary>
		/// Only a plain Delete clears rows; any Alt, Ctrl or Shift combination is ignored.
		/// </summary>
		private void _imagesListView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Alt || e.Control || e.Shift)
				return;

			if (e.KeyCode == Keys.Delete)
				clearSelectedImages();
		}


		private void _formatCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_formatCheckBox.Checked)
				_digitalClock.Format = DigitalClockFormat.e12Hour;
			else
				_digitalClock.Format = DigitalClockFormat.e24Hour;
		}


		private void _showLeadingZeroCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_digitalClock.ShowLeadingZero = _showLeadingZeroCheckBox.Checked;
		}


		/// <summary>
		/// If the clock's setter throws, the box is reset to the clock's value. That reset fires
		/// this handler again, which simply writes back the value the clock already holds.
		/// </summary>
		private void _hoursCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				_digitalClock.ShowHours = _hoursCheckBox.Checked;
			}
			catch
			{
				_hoursCheckBox.Checked = _digitalClock.ShowHours;
			}
		}


		private void _minutesCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				_digitalClock.ShowMinutes = _minutesCheckBox.Checked;
			}
			catch
			{
				_minutesCheckBox.Checked = _digitalClock.ShowMinutes;
			}
		}


		private void _secondsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				_digitalClock.ShowSeconds = _secondsCheckBox.Checked;
			}
			catch
			{
				_secondsCheckBox.Checked = _digitalClock.ShowSeconds;
			}
		}


		/// <summary>
		/// Load and Save As need exactly one selected row, and Save As also needs that row's image
		/// to exist. Save All Numbers and Clear All are enabled if any of the separator, AM, PM or
		/// sequence images is loaded. Clear is enabled as soon as one selected row holds an image,
		/// and the scan stops there.
		/// </summary>
		private void _imageMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_imagesListView.SelectedItems.Count != 1)
			{
				_loadMenuItem.Enabled = false;
				_saveAsMenuItem.Enabled = false;
			}
			else
			{
				_loadMenuItem.Enabled = true;
				_saveAsMenuItem.Enabled = (getBitmapByIndex(_imagesListView.SelectedIndices[0]) != null);
			}

			_saveAllNumbersMenuItem.Enabled = _clearAllMenuItem.Enabled = 
				(_digitalClock.SeparatorImage != null || _digitalClock.AMImage != null || _digitalClock.PMImage != null 
				|| _digitalClock.ImagesSequence.LoadedImagesCount>0);

			Boolean exist = false;
			for (Int32 i=0; i<_imagesListView.SelectedIndices.Count && !exist; ++i)
				exist = (getBitmapByIndex(_imagesListView.SelectedIndices[i]) != null);
			_clearMenuItem.Enabled = exist;
		}


		/// <summary>
		/// Loads the whole number sequence from one chosen file whose name ends in "00". Picking
		/// digit00.png loads digit00.png, digit01.png and so on up to ImagesCount-1, with the same
		/// extension.
		/// </summary>
		private void _loadAllMenuItem_Click(object sender, System.EventArgs e)
		{
			String filename = null;
			String extension = null;
			String path = null;

			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.DefaultExt = "bmp";
			openFileDialog.Filter = ImageUtils.ImportFilter;
			openFileDialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			while (true)
			{
				// Cancelling the dialog returns before anything is cleared; a file name not ending
				// in "00" shows a warning and reopens the dialog.
				if (openFileDialog.ShowDialog() != DialogResult.OK)
					return;
				
				MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(openFileDialog.FileName);
				filename = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
				path = Path.GetDirectoryName(openFileDialog.FileName);
				extension = Path.GetExtension(openFileDialog.FileName);
				
				if (filename.Length >= 2 && filename[filename.Length-1] == '0' && filename[filename.Length-2] == '0')
					break;

				MessageBox.Show(null, Resources.Messages.LoadAllFileNameInvalid, Resources.Captions.Error, 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			
			// Drops the trailing "00" and joins the directory, leaving the prefix to which each
			// two-digit index is appended.
			filename = Path.Combine(path, filename.Substring(0, filename.Length-2));

			// The sequence is emptied first, so slots whose numbered file is missing end up empty
			// rather than keeping old images.
			_digitalClock.ImagesSequence.clearAllImages();
			for (Int32 i=0; i<_digitalClock.ImagesSequence.ImagesCount; ++i)
			{
				try
				{
					String fullfilename = filename+i.ToString("00")+extension;
					if (File.Exists(fullfilename))
					{
						_digitalClock.ImagesSequence.setImage(i, 
							ImageUtils.loadImage(
								fullfilename, 
								_digitalClock.ImagesSequence.ImageWidth, 
								_digitalClock.ImagesSequence.ImageHeight));
						_imagesListView.Items[i+_numbersOffset].SubItems[1].Text = Resources.Strings.Loaded;
						// Skips the NotLoaded line below, which marks missing files and failed
						// loads. A failed load shows a message and the loop moves on to the next
						// index.
						continue;
					}
				}
				catch (ExceptionForUser ex)
				{
					MessageBox.Show(null, ex.Message, Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (Exception ex)
				{
					MessageBox.Show(null, Resources.Messages.Error+ex.Message, Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				_imagesListView.Items[i+_numbersOffset].SubItems[1].Text = Resources.Strings.NotLoaded;
			}
		}


		private void _loadMenuItem_Click(object sender, System.EventArgs e)
		{
			loadImage();
		}


		/// <summary>
		/// The chosen name serves only as a prefix. Each loaded sequence image i is written as
		/// prefix + two-digit i + extension, and empty slots are skipped.
		/// </summary>
		private void _saveAllNumbersMenuItem_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			// Overwrite prompting is off because the selected file itself is not the one written;
			// the numbered files are.
			saveFileDialog.OverwritePrompt = false;
			saveFileDialog.Filter = ImageUtils.ExportFilter;
			saveFileDialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
				return;

			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(saveFileDialog.FileName);
			Int32 filterindex = saveFileDialog.FilterIndex;
			String filename = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
			String path = Path.GetDirectoryName(saveFileDialog.FileName);
			String extension = Path.GetExtension(saveFileDialog.FileName);

			// Declared outside the try so that the catch can report which index failed. The first
			// failure stops the remaining saves.
			Int32 i = 0;
			try
			{
				for (i=0; i<_digitalClock.ImagesSequence.ImagesCount; ++i)
				{
					Bitmap image = _digitalClock.ImagesSequence.getImage(i);
					if (image != null)
						ImageUtils.saveImage(Path.Combine(path, filename+i.ToString("00")+extension), image, filterindex);
				}
			}
			catch
			{
				MessageBox.Show(null, String.Format(Resources.Messages.ImageNSavingFailed, i), 
					Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Assumes exactly one selected row; the Opening handler enables this item only in that
		/// case. The row resolves to an image the same way as in getBitmapByIndex.
		/// </summary>
		private void _saveAsMenuItem_Click(object sender, System.EventArgs e)
		{
			Int32 selectedIndex = _imagesListView.SelectedIndices[0];

			Bitmap image = null;
			if (selectedIndex == 0)
				image = _digitalClock.SeparatorImage;
			else if (selectedIndex == 1)
				image = _digitalClock.AMImage;
			else if (selectedIndex == 2)
				image = _digitalClock.PMImage;
			else
				image = _digitalClock.ImagesSequence.getImage(_imagesListView.SelectedIndices[0]-_numbersOffset);
			// Nothing is saved for an empty slot.
			if (image == null)
				return;
			
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = ImageUtils.ExportFilter;
			saveFileDialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
				return;

			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(saveFileDialog.FileName);
			Int32 filterindex = saveFileDialog.FilterIndex;
			try
			{
				ImageUtils.saveImage(saveFileDialog.FileName, image, filterindex);
			}
			catch
			{
				MessageBox.Show(null, Resources.Messages.ImageSavingFailed, 
					Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Empties every slot on the clock and marks every row NotLoaded, keeping the list in step
		/// with the clock.
		/// </summary>
		private void _clearAllMenuItem_Click(object sender, System.EventArgs e)
		{
			_digitalClock.SeparatorImage = null;
			_digitalClock.AMImage = null;
			_digitalClock.PMImage = null;
			_digitalClock.ImagesSequence.clearAllImages();
			
			foreach (ListViewItem item in _imagesListView.Items)
				item.SubItems[1].Text = Resources.Strings.NotLoaded;
		}


		private void _clearMenuItem_Click(object sender, System.EventArgs e)
		{
			clearSelectedImages();
		}


		/// <summary>
		/// Fired by the clock; refreshes the text boxes without writing back, since the values came
		/// from the clock.
		/// </summary>
		private void _digitalClock_PositionChanged(object sender, System.EventArgs e)
		{
			_leftTextBox.Text = _digitalClock.Left.ToString();
			_topTextBox.Text = _digitalClock.Top.ToString();
		}


		private void _digitalClock_SizeChanged(object sender, System.EventArgs e)
		{
			_widthTextBox.Text = _digitalClock.Width.ToString();
			_heightTextBox.Text = _digitalClock.Height.ToString();
		}
		#endregion


		#region functions
		/// <summary>
		/// Load image.
		/// </summary>
		private void loadImage()
		{
			// Loads one file into the single selected row's slot; with zero or several rows
			// selected it does nothing.
			if (_imagesListView.SelectedItems.Count != 1)
				return;

			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.DefaultExt = "bmp";
			openFileDialog.Filter = ImageUtils.ImportFilter;
			openFileDialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (openFileDialog.ShowDialog() != DialogResult.OK)
				return;

			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(openFileDialog.FileName);
			ListViewItem item = _imagesListView.SelectedItems[0];

			try
			{
				// The separator is loaded with 0 and 0 as width and height.
				if (item.Index == 0)
					_digitalClock.SeparatorImage = ImageUtils.loadImage(openFileDialog.FileName, 0, 0);
				else if (item.Index == 1)
				{
					// AM is loaded with the PM image's width and height when a PM image exists,
					// otherwise with 0 and 0; PM is treated the same way against AM.
					if (_digitalClock.PMImage == null)
						_digitalClock.AMImage = ImageUtils.loadImage(openFileDialog.FileName, 0, 0);
					else
						_digitalClock.AMImage = ImageUtils.loadImage(openFileDialog.FileName, 
							_digitalClock.PMImage.Width, _digitalClock.PMImage.Height);
				}
				else if (item.Index == 2)
				{
					if (_digitalClock.AMImage == null)
						_digitalClock.PMImage = ImageUtils.loadImage(openFileDialog.FileName, 0, 0);
					else
						_digitalClock.PMImage = ImageUtils.loadImage(openFileDialog.FileName,
							_digitalClock.AMImage.Width, _digitalClock.AMImage.Height);
				}
				else
					_digitalClock.ImagesSequence.setImage(item.Index-_numbersOffset, 
						ImageUtils.loadImage(openFileDialog.FileName, 
							_digitalClock.ImagesSequence.ImageWidth, 
							_digitalClock.ImagesSequence.ImageHeight));
				// Reached only if loading and assignment did not throw, so a failed load leaves
				// the row's status as it was.
				item.SubItems[1].Text = Resources.Strings.Loaded;
			}
			catch (ExceptionForUser ex)
			{
				MessageBox.Show(null, ex.Message, Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(null, 
					Resources.Messages.ImagesLoadingFailed+Resources.Messages.Error+ex.Message, 
					Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Clear selected images.
		/// </summary>
		private void clearSelectedImages()
		{
			// Handles any number of selected rows, mapping each row to its slot by the same index
			// rule used everywhere else, and marks each one NotLoaded.
			foreach (ListViewItem item in _imagesListView.SelectedItems)
			{
				if (item.Index == 0)
					_digitalClock.SeparatorImage = null;
				else if (item.Index == 1)
					_digitalClock.AMImage = null;
				else if (item.Index == 2)
					_digitalClock.PMImage = null;
				else
					_digitalClock.ImagesSequence.clearImage(item.Index-_numbersOffset);
				item.SubItems[1].Text = Resources.Strings.NotLoaded;
			}
		}


		/// <summary>
		/// Passes the clock the first selected row's index, using the same row numbering, or -1
		/// when nothing is selected.
		/// </summary>
		private void _imagesListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_imagesListView.SelectedIndices.Count > 0)
				_digitalClock.SelectedImage = _imagesListView.SelectedIndices[0];
			else
				_digitalClock.SelectedImage = -1;
		}


		/// <summary>
		/// Writes the checkbox state straight to the clock, with no revert path.
		/// </summary>
		private void _animateSeparatorsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_digitalClock.AnimateSeparators = _animateSeparatorsCheckBox.Checked;
		}
		#endregion

		#region Освободить все используемые ресурсы.

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Unsubscribing with a new delegate works because delegates compare equal by target
			// and method. Without it, the clock's events would keep a reference to this disposed
			// control and keep calling its handlers.
			if( disposing )
			{
				_digitalClock.PositionChanged -= new EventHandler(_digitalClock_PositionChanged);
				_digitalClock.SizeChanged -= new EventHandler(this._digitalClock_SizeChanged);
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Base disposal runs on both paths, after the handlers and components are released.
			base.Dispose( disposing );
		}

		#endregion

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DigitalClockPropertiesControl));
			this._clearAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._panel = new System.Windows.Forms.TableLayoutPanel();
			this._leftTextBox = new System.Windows.Forms.TextBox();
			this._topTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._widthTextBox = new System.Windows.Forms.TextBox();
			this._heightTextBox = new System.Windows.Forms.TextBox();
			this._hoursCheckBox = new System.Windows.Forms.CheckBox();
			this._minutesCheckBox = new System.Windows.Forms.CheckBox();
			this._secondsCheckBox = new System.Windows.Forms.CheckBox();
			this._formatCheckBox = new System.Windows.Forms.CheckBox();
			this._showLeadingZeroCheckBox = new System.Windows.Forms.CheckBox();
			this._animateSeparatorsCheckBox = new System.Windows.Forms.CheckBox();
			this._imagesListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._imageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._loadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._loadAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._saveAllNumbersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._panel.SuspendLayout();
			this._imageMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// _clearAllMenuItem
			// 
			resources.ApplyResources(this._clearAllMenuItem, "_clearAllMenuItem");
			this._clearAllMenuItem.Name = "_clearAllMenuItem";
			this._clearAllMenuItem.Click += new System.EventHandler(this._clearAllMenuItem_Click);
			// 
			// _clearMenuItem
			// 
			resources.ApplyResources(this._clearMenuItem, "_clearMenuItem");
			this._clearMenuItem.Name = "_clearMenuItem";
			this._clearMenuItem.Click += new System.EventHandler(this._clearMenuItem_Click);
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
			this._panel.Controls.Add(this._hoursCheckBox, 0, 4);
			this._panel.Controls.Add(this._minutesCheckBox, 0, 5);
			this._panel.Controls.Add(this._secondsCheckBox, 0, 6);
			this._panel.Controls.Add(this._formatCheckBox, 0, 7);
			this._panel.Controls.Add(this._showLeadingZeroCheckBox, 0, 8);
			this._panel.Controls.Add(this._animateSeparatorsCheckBox, 0, 9);
			this._panel.Controls.Add(this._imagesListView, 0, 10);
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
			// _hoursCheckBox
			// 
			resources.ApplyResources(this._hoursCheckBox, "_hoursCheckBox");
			this._panel.SetColumnSpan(this._hoursCheckBox, 2);
			this._hoursCheckBox.Name = "_hoursCheckBox";
			this._hoursCheckBox.UseVisualStyleBackColor = true;
			this._hoursCheckBox.CheckedChanged += new System.EventHandler(this._hoursCheckBox_CheckedChanged);
			// 
			// _minutesCheckBox
			// 
			resources.ApplyResources(this._minutesCheckBox, "_minutesCheckBox");
			this._panel.SetColumnSpan(this._minutesCheckBox, 2);
			this._minutesCheckBox.Name = "_minutesCheckBox";
			this._minutesCheckBox.UseVisualStyleBackColor = true;
			this._minutesCheckBox.CheckedChanged += new System.EventHandler(this._minutesCheckBox_CheckedChanged);
			// 
			// _secondsCheckBox
			// 
			resources.ApplyResources(this._secondsCheckBox, "_secondsCheckBox");
			this._panel.SetColumnSpan(this._secondsCheckBox, 2);
			this._secondsCheckBox.Name = "_secondsCheckBox";
			this._secondsCheckBox.UseVisualStyleBackColor = true;
			this._secondsCheckBox.CheckedChanged += new System.EventHandler(this._secondsCheckBox_CheckedChanged);
			// 
			// _formatCheckBox
			// 
			resources.ApplyResources(this._formatCheckBox, "_formatCheckBox");
			this._panel.SetColumnSpan(this._formatCheckBox, 2);
			this._formatCheckBox.Name = "_formatCheckBox";
			this._formatCheckBox.UseVisualStyleBackColor = true;
			this._formatCheckBox.CheckedChanged += new System.EventHandler(this._formatCheckBox_CheckedChanged);
			// 
			// _showLeadingZeroCheckBox
			// 
			resources.ApplyResources(this._showLeadingZeroCheckBox, "_showLeadingZeroCheckBox");
			this._panel.SetColumnSpan(this._showLeadingZeroCheckBox, 2);
			this._showLeadingZeroCheckBox.Name = "_showLeadingZeroCheckBox";
			this._showLeadingZeroCheckBox.UseVisualStyleBackColor = true;
			this._showLeadingZeroCheckBox.CheckedChanged += new System.EventHandler(this._showLeadingZeroCheckBox_CheckedChanged);
			// 
			// _animateSeparatorsCheckBox
			// 
			resources.ApplyResources(this._animateSeparatorsCheckBox, "_animateSeparatorsCheckBox");
			this._panel.SetColumnSpan(this._animateSeparatorsCheckBox, 2);
			this._animateSeparatorsCheckBox.Name = "_animateSeparatorsCheckBox";
			this._animateSeparatorsCheckBox.UseVisualStyleBackColor = true;
			this._animateSeparatorsCheckBox.CheckedChanged += new System.EventHandler(this._animateSeparatorsCheckBox_CheckedChanged);
			// 
			// _imagesListView
			// 
			resources.ApplyResources(this._imagesListView, "_imagesListView");
			this._imagesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this._imagesListView.ContextMenuStrip = this._imageMenu;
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
			// _imageMenu
			// 
			resources.ApplyResources(this._imageMenu, "_imageMenu");
			this._imageMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._loadMenuItem,
            this._loadAllMenuItem,
            this.toolStripSeparator1,
            this._saveAllNumbersMenuItem,
            this._saveAsMenuItem,
            this.toolStripSeparator2,
            this._clearAllMenuItem,
            this._clearMenuItem});
			this._imageMenu.Name = "_imageMenu";
			this._imageMenu.Opening += new System.ComponentModel.CancelEventHandler(this._imageMenu_Opening);
			// 
			// _loadMenuItem
			// 
			resources.ApplyResources(this._loadMenuItem, "_loadMenuItem");
			this._loadMenuItem.Name = "_loadMenuItem";
			this._loadMenuItem.Click += new System.EventHandler(this._loadMenuItem_Click);
			// 
			// _loadAllMenuItem
			// 
			resources.ApplyResources(this._loadAllMenuItem, "_loadAllMenuItem");
			this._loadAllMenuItem.Name = "_loadAllMenuItem";
			this._loadAllMenuItem.Click += new System.EventHandler(this._loadAllMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// _saveAllNumbersMenuItem
			// 
			resources.ApplyResources(this._saveAllNumbersMenuItem, "_saveAllNumbersMenuItem");
			this._saveAllNumbersMenuItem.Name = "_saveAllNumbersMenuItem";
			this._saveAllNumbersMenuItem.Click += new System.EventHandler(this._saveAllNumbersMenuItem_Click);
			// 
			// _saveAsMenuItem
			// 
			resources.ApplyResources(this._saveAsMenuItem, "_saveAsMenuItem");
			this._saveAsMenuItem.Name = "_saveAsMenuItem";
			this._saveAsMenuItem.Click += new System.EventHandler(this._saveAsMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// DigitalClockPropertiesControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._panel);
			this.Name = "DigitalClockPropertiesControl";
			this._panel.ResumeLayout(false);
			this._panel.PerformLayout();
			this._imageMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
