/*
 * A properties panel bound to one FixedComponent. It has text boxes for Left and Top, read-only
 * boxes for Width and Height, and a list with one row per image slot showing the index, a
 * description and the loaded status. Left and Top are pushed into the component when focus leaves
 * their box. The component's PositionChanged and SizeChanged events write the values back, and
 * Dispose unhooks these events. The context menu loads, saves and clears images in the
 * ImagesSequence. After each action the code rewrites the status column, sub-item 2, itself,
 * because the list holds no link to the sequence. Selecting rows sets SelectedImage, which drives
 * the preview.
 */
using System;

namespace TVClockDesigner
{
	internal class FixedComponentPropertiesControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FixedComponentPropertiesControl));
			this._loadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._imagesListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this._imageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._loadAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._saveAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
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
			this._imageMenu.SuspendLayout();
			this._panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _loadMenuItem
			// 
			this._loadMenuItem.AccessibleDescription = null;
			this._loadMenuItem.AccessibleName = null;
			resources.ApplyResources(this._loadMenuItem, "_loadMenuItem");
			this._loadMenuItem.BackgroundImage = null;
			this._loadMenuItem.Name = "_loadMenuItem";
			this._loadMenuItem.ShortcutKeyDisplayString = null;
			this._loadMenuItem.Click += new System.EventHandler(this._loadMenuItem_Click);
			// 
			// _imagesListView
			// 
			this._imagesListView.AccessibleDescription = null;
			this._imagesListView.AccessibleName = null;
			resources.ApplyResources(this._imagesListView, "_imagesListView");
			this._imagesListView.BackgroundImage = null;
			this._imagesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this._panel.SetColumnSpan(this._imagesListView, 2);
			this._imagesListView.ContextMenuStrip = this._imageMenu;
			this._imagesListView.Font = null;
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
			this._imageMenu.AccessibleDescription = null;
			this._imageMenu.AccessibleName = null;
			resources.ApplyResources(this._imageMenu, "_imageMenu");
			this._imageMenu.BackgroundImage = null;
			this._imageMenu.Font = null;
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
			this._imageMenu.Opening += new System.ComponentModel.CancelEventHandler(this._imageMenu_Opening);
			// 
			// _loadAllMenuItem
			// 
			this._loadAllMenuItem.AccessibleDescription = null;
			this._loadAllMenuItem.AccessibleName = null;
			resources.ApplyResources(this._loadAllMenuItem, "_loadAllMenuItem");
			this._loadAllMenuItem.BackgroundImage = null;
			this._loadAllMenuItem.Name = "_loadAllMenuItem";
			this._loadAllMenuItem.ShortcutKeyDisplayString = null;
			this._loadAllMenuItem.Click += new System.EventHandler(this._loadAllMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.AccessibleDescription = null;
			this.toolStripSeparator1.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// _saveAllMenuItem
			// 
			this._saveAllMenuItem.AccessibleDescription = null;
			this._saveAllMenuItem.AccessibleName = null;
			resources.ApplyResources(this._saveAllMenuItem, "_saveAllMenuItem");
			this._saveAllMenuItem.BackgroundImage = null;
			this._saveAllMenuItem.Name = "_saveAllMenuItem";
			this._saveAllMenuItem.ShortcutKeyDisplayString = null;
			this._saveAllMenuItem.Click += new System.EventHandler(this._saveAllMenuItem_Click);
			// 
			// _saveAsMenuItem
			// 
			this._saveAsMenuItem.AccessibleDescription = null;
			this._saveAsMenuItem.AccessibleName = null;
			resources.ApplyResources(this._saveAsMenuItem, "_saveAsMenuItem");
			this._saveAsMenuItem.BackgroundImage = null;
			this._saveAsMenuItem.Name = "_saveAsMenuItem";
			this._saveAsMenuItem.ShortcutKeyDisplayString = null;
			this._saveAsMenuItem.Click += new System.EventHandler(this._saveAsMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.AccessibleDescription = null;
			this.toolStripSeparator2.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// _clearAllMenuItem
			// 
			this._clearAllMenuItem.AccessibleDescription = null;
			this._clearAllMenuItem.AccessibleName = null;
			resources.ApplyResources(this._clearAllMenuItem, "_clearAllMenuItem");
			this._clearAllMenuItem.BackgroundImage = null;
			this._clearAllMenuItem.Name = "_clearAllMenuItem";
			this._clearAllMenuItem.ShortcutKeyDisplayString = null;
			this._clearAllMenuItem.Click += new System.EventHandler(this._clearAllMenuItem_Click);
			// 
			// _clearMenuItem
			// 
			this._clearMenuItem.AccessibleDescription = null;
			this._clearMenuItem.AccessibleName = null;
			resources.ApplyResources(this._clearMenuItem, "_clearMenuItem");
			this._clearMenuItem.BackgroundImage = null;
			this._clearMenuItem.Name = "_clearMenuItem";
			this._clearMenuItem.ShortcutKeyDisplayString = null;
			this._clearMenuItem.Click += new System.EventHandler(this._clearMenuItem_Click);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// _panel
			// 
			this._panel.AccessibleDescription = null;
			this._panel.AccessibleName = null;
			resources.ApplyResources(this._panel, "_panel");
			this._panel.BackgroundImage = null;
			this._panel.Controls.Add(this.label1, 0, 0);
			this._panel.Controls.Add(this.label2, 0, 1);
			this._panel.Controls.Add(this._leftTextBox, 1, 0);
			this._panel.Controls.Add(this._topTextBox, 1, 1);
			this._panel.Controls.Add(this._imagesListView, 0, 4);
			this._panel.Controls.Add(this.label3, 0, 2);
			this._panel.Controls.Add(this.label4, 0, 3);
			this._panel.Controls.Add(this._widthTextBox, 1, 2);
			this._panel.Controls.Add(this._heightTextBox, 1, 3);
			this._panel.Font = null;
			this._panel.Name = "_panel";
			// 
			// _leftTextBox
			// 
			this._leftTextBox.AccessibleDescription = null;
			this._leftTextBox.AccessibleName = null;
			resources.ApplyResources(this._leftTextBox, "_leftTextBox");
			this._leftTextBox.BackgroundImage = null;
			this._leftTextBox.Font = null;
			this._leftTextBox.Name = "_leftTextBox";
			this._leftTextBox.Leave += new System.EventHandler(this._leftTextBox_Leave);
			// 
			// _topTextBox
			// 
			this._topTextBox.AccessibleDescription = null;
			this._topTextBox.AccessibleName = null;
			resources.ApplyResources(this._topTextBox, "_topTextBox");
			this._topTextBox.BackgroundImage = null;
			this._topTextBox.Font = null;
			this._topTextBox.Name = "_topTextBox";
			this._topTextBox.Leave += new System.EventHandler(this._topTextBox_Leave);
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// _widthTextBox
			// 
			this._widthTextBox.AccessibleDescription = null;
			this._widthTextBox.AccessibleName = null;
			resources.ApplyResources(this._widthTextBox, "_widthTextBox");
			this._widthTextBox.BackgroundImage = null;
			this._widthTextBox.Font = null;
			this._widthTextBox.Name = "_widthTextBox";
			this._widthTextBox.ReadOnly = true;
			this._widthTextBox.Leave += new System.EventHandler(this._topTextBox_Leave);
			// 
			// _heightTextBox
			// 
			this._heightTextBox.AccessibleDescription = null;
			this._heightTextBox.AccessibleName = null;
			resources.ApplyResources(this._heightTextBox, "_heightTextBox");
			this._heightTextBox.BackgroundImage = null;
			this._heightTextBox.Font = null;
			this._heightTextBox.Name = "_heightTextBox";
			this._heightTextBox.ReadOnly = true;
			this._heightTextBox.Leave += new System.EventHandler(this._topTextBox_Leave);
			// 
			// FixedComponentPropertiesControl
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this._panel);
			this.Font = null;
			this.Name = "FixedComponentPropertiesControl";
			this._imageMenu.ResumeLayout(false);
			this._panel.ResumeLayout(false);
			this._panel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The component being edited; its events are hooked in the constructor and must be
		/// unhooked in Dispose, otherwise the component keeps this control referenced.
		/// </summary>
		private FixedComponent _projectComponent;
		private System.Windows.Forms.ToolStripMenuItem _loadMenuItem;
		private System.Windows.Forms.ListView _imagesListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.TableLayoutPanel _panel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _leftTextBox;
		private System.Windows.Forms.TextBox _topTextBox;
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
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ToolStripMenuItem _saveAllMenuItem;

		public FixedComponentPropertiesControl(FixedComponent projectComponent)		// FixedComponentPropertiesControl
		{
			InitializeComponent();

			_projectComponent = projectComponent;
			_leftTextBox.Text = _projectComponent.Left.ToString();
			_topTextBox.Text = _projectComponent.Top.ToString();
			_projectComponent.PositionChanged += new EventHandler(_projectComponent_PositionChanged);

			_widthTextBox.Text = _projectComponent.Width.ToString();
			_heightTextBox.Text = _projectComponent.Height.ToString();
			_projectComponent.SizeChanged += new EventHandler(_projectComponent_SizeChanged);

			// Row i stands for slot i, and every handler below relies on ListViewItem.Index
			// matching the slot index and on sub-item 2 being the status text.
			for (int i = 0; i < _projectComponent.ImagesSequence.ImagesCount; i++)
			{	// fill image descriptions
				System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(i.ToString());
				item.SubItems.Add(_projectComponent.getImageDescription(i));
				if (_projectComponent.ImagesSequence.getImage(i) == null)
				{
					item.SubItems.Add(Resources.Strings.NotLoaded);
				}
				else
				{
					item.SubItems.Add(Resources.Strings.Loaded);
				}
				_imagesListView.Items.Add(item);
			}
		}

		private void _leftTextBox_Leave(object sender, EventArgs e)
		{
			try
			{
				_projectComponent.Left = Convert.ToInt32(_leftTextBox.Text);
			}
			catch
			{
				// A non-numeric or out-of-range entry makes Convert.ToInt32 throw, and the box
				// reverts to the component's current value.
				_leftTextBox.Text = _projectComponent.Left.ToString();	// restore correct value
			}
		}

		private void _topTextBox_Leave(object sender, EventArgs e)
		{
			try
			{
				_projectComponent.Top = Convert.ToInt32(_topTextBox.Text);
			}
			catch
			{
				_topTextBox.Text = _projectComponent.Top.ToString();	// restore correct value
			}
		}

		/// <summary>
		/// Activating a row, by double-click or Enter, loads an image into that one slot.
		/// </summary>
		private void _imagesListView_ItemActivate(object sender, EventArgs e)
		{
			loadImage();
		}

		private void _imagesListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete pressed with any modifier key is ignored; only a plain Delete clears the
			// selected slots.
			if (e.Alt || e.Control || e.Shift)
			{
				return;
			}

			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				clearSelectedImages();
			}
		}

		/// <summary>
		/// Load and Save As need exactly one selected row, and Save As also needs that slot loaded.
		/// Load All needs more than one slot. Save All and Clear All need at least one loaded
		/// image. Clear needs at least one selected row that is loaded, and the loop stops at the
		/// first such row.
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
				_saveAsMenuItem.Enabled = (_projectComponent.ImagesSequence.getImage(_imagesListView.SelectedIndices[0]) != null);
			}

			_loadAllMenuItem.Enabled = (_projectComponent.ImagesSequence.ImagesCount > 1);
			_saveAllMenuItem.Enabled = _clearAllMenuItem.Enabled = (_projectComponent.ImagesSequence.LoadedImagesCount > 0);
			bool loadedImagesSelected = false;
			for (int i = 0; i < _imagesListView.SelectedIndices.Count && !loadedImagesSelected; i++)
			{
				loadedImagesSelected = (_projectComponent.ImagesSequence.getImage(_imagesListView.SelectedIndices[i]) != null);
			}
			_clearMenuItem.Enabled = loadedImagesSelected;
		}

		/// <summary>
		/// The user picks the file for slot 0, whose name must end in "00". Every other slot's file
		/// is found by putting its own two-digit index in place of those digits. Picking
		/// C:\img\digit00.png loads digit00.png, digit01.png and so on, up to ImagesCount-1.
		/// </summary>
		private void _loadAllMenuItem_Click(object sender, EventArgs e)
		{
			string name = null;
			string extension = null;

			System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
			dialog.DefaultExt = "bmp";
			dialog.Filter = ImageUtils.ImportFilter;
			dialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			do
			{	// get name and extension
				// The dialog reopens after each invalid name until a valid name is picked or the
				// dialog is cancelled.
				if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}
				MainForm.Project.FileDialogDirectory = System.IO.Path.GetDirectoryName(dialog.FileName);
				name = System.IO.Path.GetFileNameWithoutExtension(dialog.FileName);
				string directory = System.IO.Path.GetDirectoryName(dialog.FileName);
				name = System.IO.Path.Combine(directory, name);
				extension = System.IO.Path.GetExtension(dialog.FileName);

				// The directory is joined back onto the name without its extension, so the last
				// two characters tested are the last two of the file name itself.
				if (name.Length < 2 || name[name.Length - 1] != '0' || name[name.Length - 2] != '0')
				{
					System.Windows.Forms.MessageBox.Show(null, Resources.Messages.LoadAllFileNameInvalid, Resources.Captions.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				}
				else
				{
					break;
				}
			} while (true);
			// The "00" is removed, leaving the path prefix that each slot index is appended to.
			name = name.Remove(name.Length - 2);	// remove ending digits

			// load images
			_projectComponent.ImagesSequence.clearAllImages();
			for (int i = 0; i < _projectComponent.ImagesSequence.ImagesCount; i++)
			{
				try
				{
					// "00" pads indexes below 10 to two digits; index 100 and above format with
					// three digits, as "100".
					string fileName = name + i.ToString("00") + extension;
					if (System.IO.File.Exists(fileName))
					{
						_projectComponent.ImagesSequence.setImage(i, ImageUtils.loadImage(fileName, _projectComponent.ImagesSequence.ImageWidth, _projectComponent.ImagesSequence.ImageHeight));
						_imagesListView.Items[i].SubItems[2].Text = Resources.Strings.Loaded;
						// continue skips the NotLoaded line below. A missing file, or any failure,
						// falls through to it. An error shows one message per slot, and the loop
						// goes on to the next slot.
						continue;
					}
				}
				catch (ExceptionForUser exc)
				{
					System.Windows.Forms.MessageBox.Show(null, exc.Message, Resources.Captions.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				catch (Exception exc)
				{
					System.Windows.Forms.MessageBox.Show(null, Resources.Messages.Error + exc.Message, Resources.Captions.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				_imagesListView.Items[i].SubItems[2].Text = Resources.Strings.NotLoaded;
			} // for
		}

		private void _loadMenuItem_Click(object sender, EventArgs e)
		{
			loadImage();
		}

		/// <summary>
		/// The chosen file name serves only as a pattern. With C:\out\d.png, slot 3 is written as
		/// C:\out\d03.png, and unloaded slots are skipped. The overwrite prompt is off, so the
		/// dialog does not ask about the pattern name itself.
		/// </summary>
		private void _saveAllMenuItem_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
			dialog.OverwritePrompt = false;
			dialog.Filter = ImageUtils.ExportFilter;
			dialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			MainForm.Project.FileDialogDirectory = System.IO.Path.GetDirectoryName(dialog.FileName);
			// The 1-based filter index the user chose is passed to ImageUtils.saveImage as its
			// format selector.
			int saveFormat = dialog.FilterIndex;
			string name = System.IO.Path.GetFileNameWithoutExtension(dialog.FileName);
			string directory = System.IO.Path.GetDirectoryName(dialog.FileName);
			string extension = System.IO.Path.GetExtension(dialog.FileName);

			// i is declared outside the try so the message can name the slot that failed; the
			// first failure ends the loop.
			int i = 0;
			try
			{
				for (; i < _projectComponent.ImagesSequence.ImagesCount; i++)
				{
					System.Drawing.Bitmap image = _projectComponent.ImagesSequence.getImage(i);
					if (image != null)
					{
						ImageUtils.saveImage(System.IO.Path.Combine(directory, name + i.ToString("00") + extension), image, saveFormat);
					}
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(null, string.Format(Resources.Messages.ImageNSavingFailed, i), Resources.Captions.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		private void _saveAsMenuItem_Click(object sender, EventArgs e)
		{
			// Exactly one selected row is assumed here, since _imageMenu_Opening enables this item
			// only in that case.
			System.Drawing.Bitmap image = _projectComponent.ImagesSequence.getImage(_imagesListView.SelectedIndices[0]);
			if (image == null)
			{
				return;
			}
			System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
			dialog.Filter = ImageUtils.ExportFilter;
			dialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			MainForm.Project.FileDialogDirectory = System.IO.Path.GetDirectoryName(dialog.FileName);
			int saveFormat = dialog.FilterIndex;

			try
			{
				ImageUtils.saveImage(dialog.FileName, image, saveFormat);
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(null, Resources.Messages.ImageSavingFailed, Resources.Captions.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Every row becomes NotLoaded, matching the emptied sequence.
		/// </summary>
		private void _clearAllMenuItem_Click(object sender, EventArgs e)
		{
			_projectComponent.ImagesSequence.clearAllImages();
			foreach (System.Windows.Forms.ListViewItem item in _imagesListView.Items)
			{
				item.SubItems[2].Text = Resources.Strings.NotLoaded;	// change loaded/not loaded
			}
		}

		private void _clearMenuItem_Click(object sender, EventArgs e)
		{
			clearSelectedImages();
		}

		private void _projectComponent_PositionChanged(object sender, EventArgs e)
		{
			_leftTextBox.Text = _projectComponent.Left.ToString();
			_topTextBox.Text = _projectComponent.Top.ToString();
		}

		private void _projectComponent_SizeChanged(object sender, EventArgs e)
		{
			_widthTextBox.Text = _projectComponent.Width.ToString();
			_heightTextBox.Text = _projectComponent.Height.ToString();
		}

		/// <summary>
		/// Shared by row activation and the Load menu item; it does nothing unless exactly one row
		/// is selected. The file is read through ImageUtils.loadImage, which is given the
		/// sequence's image width and height. The row is marked Loaded only after setImage returns
		/// without an exception.
		/// </summary>
		private void loadImage()
		{
			if (_imagesListView.SelectedItems.Count != 1)
			{
				return;
			}

			// get image
			System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
			dialog.DefaultExt = "bmp";
			dialog.Filter = ImageUtils.ImportFilter;
			dialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			MainForm.Project.FileDialogDirectory = System.IO.Path.GetDirectoryName(dialog.FileName);
			System.Windows.Forms.ListViewItem item = _imagesListView.SelectedItems[0];
			try
			{
				_projectComponent.ImagesSequence.setImage(item.Index, ImageUtils.loadImage(dialog.FileName, _projectComponent.ImagesSequence.ImageWidth, _projectComponent.ImagesSequence.ImageHeight));
				item.SubItems[2].Text = Resources.Strings.Loaded;	// change loaded/not loaded
			}
			catch (ExceptionForUser exc)
			{
				System.Windows.Forms.MessageBox.Show(null, exc.Message, Resources.Captions.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			catch (Exception exc)
			{
				// A message from ExceptionForUser is shown as it stands; any other failure gets
				// the generic loading and error prefixes.
				System.Windows.Forms.MessageBox.Show(null, Resources.Messages.ImagesLoadingFailed + Resources.Messages.Error + exc.Message, Resources.Captions.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}
			
		/// <summary>
		/// Used by both the Delete key and the Clear menu item; only the selected slots are cleared
		/// and marked NotLoaded.
		/// </summary>
		private void clearSelectedImages()
		{
			foreach (System.Windows.Forms.ListViewItem item in _imagesListView.SelectedItems)
			{
				_projectComponent.ImagesSequence.clearImage(item.Index);
				item.SubItems[2].Text = Resources.Strings.NotLoaded;	// change loaded/not loaded
			}
		}

		/// <summary>
		/// When several rows are selected, the first selected index is previewed; -1 turns the
		/// preview off.
		/// </summary>
		private void _imagesListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_imagesListView.SelectedIndices.Count > 0)
			{
				_projectComponent.SelectedImage = _imagesListView.SelectedIndices[0];
			}
			else
			{
				_projectComponent.SelectedImage = -1;
			}
		}

		/// <summary>
		/// A new EventHandler built from the same target and method compares equal to the one
		/// added, so these removals detach the handlers added in the constructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_projectComponent.PositionChanged -= new EventHandler(_projectComponent_PositionChanged);
				_projectComponent.SizeChanged -= new EventHandler(_projectComponent_SizeChanged);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

	} // class FixedComponentPropertiesControl
}
