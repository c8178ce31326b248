/*
 * Edits one DayInfo through a panel of text boxes, a leading-zero check box and a two-column list
 * with one row per slot of its ImagesSequence. The constructor copies the component's position,
 * size and flag into the controls and subscribes to PositionChanged and SizeChanged so the boxes
 * follow later changes, and Dispose removes those subscriptions. User edits go the other way:
 * leaving the Left or Top box, toggling the check box or changing the list selection writes
 * straight to the DayInfo. The context menu loads, saves and clears images, updating both the
 * sequence slot and the row's status text so the two stay in step. Every file dialog starts in
 * MainForm.Project.FileDialogDirectory and writes the chosen folder back to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using TVClockDesigner.Resources;

namespace TVClockDesigner
{
    class DayPropertiesControl : UserControl
    {
        /// <summary>
        /// The component being edited, set once in the constructor and read by every handler;
        /// Dispose removes this control's handlers from its events.
        /// </summary>
        private DayInfo _projectComponent;

        #region Designer
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripMenuItem _clearAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _clearMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel _panel;
		private System.Windows.Forms.TextBox _leftTextBox;
        private System.Windows.Forms.TextBox _topTextBox;
        private System.Windows.Forms.ListView _imagesListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ContextMenuStrip _imageMenu;
        private System.Windows.Forms.ToolStripMenuItem _loadAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _loadMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _saveAsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _widthTextBox;
        private System.Windows.Forms.TextBox _heightTextBox;
		private System.Windows.Forms.ToolStripMenuItem _saveAllNumbersMenuItem;
        private System.Windows.Forms.CheckBox _showLeadingZeroCheckBox;
        #endregion

        /// <summary>
        /// InitializeComponent must run first because the boxes and list view filled here are
        /// created there. Rows are added in slot order, so a row's index equals its image index,
        /// which every menu handler relies on when it passes Index or SelectedIndices to the
        /// sequence.
        /// </summary>
        public DayPropertiesControl(DayInfo projectComponent)
        {
            InitializeComponent();

            _projectComponent = projectComponent;
            //Init left and top coordinates
            _leftTextBox.Text = _projectComponent.Left.ToString();
            _topTextBox.Text = _projectComponent.Top.ToString();
            // Dispose removes this handler again, so it is paired with the unsubscription there.
            _projectComponent.PositionChanged += _projectComponent_PositionChanged;

            //Init width and height
            _widthTextBox.Text = _projectComponent.Width.ToString();
            _heightTextBox.Text = _projectComponent.Height.ToString();
            _projectComponent.SizeChanged += _projectComponent_SizeChanged;

            //Init showLeadingZero checkBox
            _showLeadingZeroCheckBox.Checked = _projectComponent.ShowLeadingZero;

            for(int i = 0; i < _projectComponent.ImagesSequence.ImagesCount; i++)
                addImageToList(i.ToString(),
                    _projectComponent.ImagesSequence.getImage(i));
        }

        /// <summary>
        /// Appends one row with the name in column 0 and Loaded or NotLoaded in column 1, chosen by
        /// whether the image is null. Other handlers later rewrite SubItems[1] in place, so every
        /// row needs exactly this second subitem.
        /// </summary>
        private void addImageToList(string name, Image image)
        {
            ListViewItem item = new ListViewItem(name);
            if (image == null)
                item.SubItems.Add(TVClockDesigner.Resources.Strings.NotLoaded);
            else
                item.SubItems.Add(TVClockDesigner.Resources.Strings.Loaded);
            _imagesListView.Items.Add(item);
        }

        /// <summary>
        /// Commits the typed Left value when focus leaves the box. Convert.ToInt32 throws on empty
        /// text, on non-numeric text and on values outside the Int32 range, and the catch also
        /// covers any exception from the setter. In each of these cases the box reverts to the
        /// component's current value, so typing 12a restores the previous number.
        /// </summary>
        private void _leftTextBox_Leave(object sender, EventArgs e)
        {
            try
            {
                _projectComponent.Left = Convert.ToInt32(_leftTextBox.Text);
            }
            catch
            {
                _leftTextBox.Text = _projectComponent.Left.ToString();
            }
        }

		/// <summary>
		/// Uses the same commit-or-revert rule as the Left box, applied to Top.
		/// </summary>
		private void _topTextBox_Leave(object sender, EventArgs e)
        {
            try
            {
                _projectComponent.Top = Convert.ToInt32(_topTextBox.Text);
            }
            catch
            {
                _topTextBox.Text = _projectComponent.Top.ToString();
            }
        }

        private void _imagesListView_ItemActivate(object sender, EventArgs e)
        {
            loadImage();
        }

        /// <summary>
        /// Only a bare Delete clears the selected slots; if any modifier is held, the key is
        /// ignored here.
        /// </summary>
        private void _imagesListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt || e.Control || e.Shift)
                return;

            if (e.KeyCode == Keys.Delete)
                clearSelectedImages();
        }

        private void _showLeadingZeroCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _projectComponent.ShowLeadingZero = _showLeadingZeroCheckBox.Checked;
        }

        // #############################################################
        // Image menu

        private void _imageMenu_Opening(object sender, CancelEventArgs e)
        {
            // Load and Save As act on a single slot, so they are disabled when zero rows or
            // several rows are selected. Save As also needs that slot to hold an image.
            if (_imagesListView.SelectedItems.Count != 1)
            {
                _loadMenuItem.Enabled = false;
                _saveAsMenuItem.Enabled = false;
            }
            else
            {
                _loadMenuItem.Enabled = true;
                _saveAsMenuItem.Enabled = _projectComponent.ImagesSequence.getImage(
                    _imagesListView.SelectedIndices[0]) != null;
            }
            // Save all and Clear all depend only on whether at least one slot is filled, not on
            // the selection.
            _saveAllNumbersMenuItem.Enabled = _clearAllMenuItem.Enabled =
                _projectComponent.ImagesSequence.LoadedImagesCount > 0;
            bool enabled = false;
            // Clear is enabled once any selected slot holds an image, and the loop stops at that
            // first hit. With nothing selected it stays disabled.
            for (int i = 0; i < _imagesListView.SelectedIndices.Count && !enabled; i++)
            {
                enabled = _projectComponent.ImagesSequence.getImage(_imagesListView.SelectedIndices[i]) != null;
            }
            _clearMenuItem.Enabled = enabled;
        }

        /// <summary>
        /// Loads every slot from a numbered file series, chosen by picking its 00 file. Cancelling
        /// the dialog returns before anything is cleared, so the current images stay untouched.
        /// </summary>
        private void _loadAllMenuItem_Click(object sender, EventArgs e)
        {
            string baseName = null;
            string extension = null;
            string path;
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.DefaultExt = "bmp";
            openFile.Filter = ImageUtils.ImportFilter;
            openFile.InitialDirectory = MainForm.Project.FileDialogDirectory;
            do
            {
                if (openFile.ShowDialog() != DialogResult.OK)
                    return;

                MainForm.Project.FileDialogDirectory = System.IO.Path.GetDirectoryName(openFile.FileName);
                baseName = Path.GetFileNameWithoutExtension(openFile.FileName);
                path = Path.GetDirectoryName(openFile.FileName);
                extension = Path.GetExtension(openFile.FileName);
                //Check file name ends with "00"
                if (baseName.Length >= 2 &&
                    baseName[baseName.Length - 1] == '0' &&
                    baseName[baseName.Length - 2] == '0')
                    break;
                else
                {
                    // A name that does not end in 00 shows this warning, and the loop then reopens
                    // the dialog.
                    MessageBox.Show(null, Messages.LoadAllFileNameInvalid,
                        Captions.Error, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

            } while (true);

            // Drops the two zeros and prefixes the folder. For example, img\digit00.bmp gives the
            // stem img\digit, which the loop extends to digit01.bmp, digit02.bmp and so on.
            baseName = Path.Combine(path, baseName.Substring(0, baseName.Length - 2));

            // All slots are cleared first, so a slot whose numbered file is missing ends up empty
            // rather than keeping its old image.
            _projectComponent.ImagesSequence.clearAllImages();

            for (int i = 0; i < _projectComponent.ImagesSequence.ImagesCount; i++)
            {
                try
                {
                    // The "00" format pads to two digits, so 5 becomes 05 while 100 stays 100. The
                    // extension from GetExtension includes its dot.
                    string fileName = baseName + i.ToString("00") + extension;
                    // Only an existing file that loads without throwing reaches continue and gets
                    // the Loaded text. A missing file, or one whose loading throws, falls through
                    // to NotLoaded below. An error shows one message box for that slot, and the
                    // loop then moves on to the next number.
                    if (File.Exists(fileName))
                    {
                        _projectComponent.ImagesSequence.setImage(i,
                            ImageUtils.loadImage(
                            fileName,
                            _projectComponent.ImagesSequence.ImageWidth,
                            _projectComponent.ImagesSequence.ImageHeight));
                        // Row i matches slot i because the constructor added one row per slot in
                        // order.
                        _imagesListView.Items[i].SubItems[1].Text =
                            TVClockDesigner.Resources.Strings.Loaded;
                        continue;
                    }
                }
                catch (ExceptionForUser ex)
                {
                    MessageBox.Show(null, ex.Message,
                        Captions.Error, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(null, Messages.Error + ex.Message,
                        Captions.Error, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                _imagesListView.Items[i].SubItems[1].Text =
                    TVClockDesigner.Resources.Strings.NotLoaded;
            }
        }

        private void _loadMenuItem_Click(object sender, EventArgs e)
        {
            loadImage();
        }

        /// <summary>
        /// Writes each filled slot as the base name plus a two-digit index plus the chosen
        /// extension. For example, picking digit.png with slots 0 and 3 filled saves digit00.png
        /// and digit03.png, and empty slots produce no file. OverwritePrompt is off, so the dialog
        /// does not ask about the picked name, which is never written itself.
        /// </summary>
        private void _saveAllNumbersMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.OverwritePrompt = false;
            saveFile.Filter = ImageUtils.ExportFilter;
            
            saveFile.InitialDirectory =  MainForm.Project.FileDialogDirectory;

            if (saveFile.ShowDialog() != DialogResult.OK)
                return;

            MainForm.Project.FileDialogDirectory =
                Path.GetDirectoryName(saveFile.FileName);
            // FilterIndex counts from 1 in the filter list and is passed to saveImage as the
            // format choice.
            int type = saveFile.FilterIndex;
            string baseName = Path.GetFileNameWithoutExtension(saveFile.FileName);
            string path = Path.GetDirectoryName(saveFile.FileName);
            string extension = Path.GetExtension(saveFile.FileName);
            // index is declared outside the loop so the catch can report which slot failed. The
            // first failure ends the loop, leaving later slots unsaved.
            int index = 0;
            try
            {
                for (; index < _projectComponent.ImagesSequence.ImagesCount; index++)
                {
                    Bitmap image = _projectComponent.ImagesSequence.getImage(index);
                    if (image != null)
                    {
                        ImageUtils.saveImage(Path.Combine(path,
                            baseName + index.ToString("00") + extension),
                            image, type);
                    }
                }

            }
            catch
            {
                MessageBox.Show(null, String.Format(Messages.ImageNSavingFailed, index),
                    Captions.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads SelectedIndices[0] without a check, relying on the Opening handler to enable this
        /// item only when exactly one row is selected. An empty slot returns before any dialog
        /// opens.
        /// </summary>
        private void _saveAsMenuItem_Click(object sender, EventArgs e)
        {
            Bitmap image = _projectComponent.ImagesSequence.getImage(
                _imagesListView.SelectedIndices[0]);
            if (image == null)
                return;

            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = ImageUtils.ExportFilter;

            saveFile.InitialDirectory = MainForm.Project.FileDialogDirectory;
           
            if (saveFile.ShowDialog() != DialogResult.OK)
                return;

            MainForm.Project.FileDialogDirectory =
                Path.GetDirectoryName(saveFile.FileName);
            int type = saveFile.FilterIndex;

            try
            {
                ImageUtils.saveImage(saveFile.FileName, image, type);
            }
            catch
            {
                MessageBox.Show(null, Messages.ImageSavingFailed,
                    Captions.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Empties every slot and marks every row NotLoaded, keeping the list and the sequence in
        /// step.
        /// </summary>
        private void _clearAllMenuItem_Click(object sender, EventArgs e)
        {
            _projectComponent.ImagesSequence.clearAllImages();
            foreach (ListViewItem item in _imagesListView.Items)
                item.SubItems[1].Text = TVClockDesigner.Resources.Strings.NotLoaded;
        }

        private void _clearMenuItem_Click(object sender, EventArgs e)
        {
            clearSelectedImages();
        }

        /// <summary>
        /// Refreshes both boxes whenever the DayInfo reports a position change, so the text shows
        /// the component's own values.
        /// </summary>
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
        /// Loads one file into the single selected slot; it is reached from Load and from
        /// activating a row. The image is loaded at the sequence's ImageWidth and ImageHeight. The
        /// row switches to Loaded only after setImage returns, so if loading fails the row's text
        /// stays unchanged.
        /// </summary>
        private void loadImage()
        {
            if (_imagesListView.SelectedItems.Count != 1)
                return;

            OpenFileDialog openFile = new OpenFileDialog();
            openFile.DefaultExt = "bmp";
            openFile.Filter = ImageUtils.ImportFilter;

            openFile.InitialDirectory = MainForm.Project.FileDialogDirectory;

            if (openFile.ShowDialog() != DialogResult.OK)
                return;

            MainForm.Project.FileDialogDirectory =
                Path.GetDirectoryName(openFile.FileName);

            // The selection is read after the dialog closes and is used both as the slot index and
            // as the row to update.
            ListViewItem item = _imagesListView.SelectedItems[0];

            try
            {
                _projectComponent.ImagesSequence.setImage(item.Index,
                    ImageUtils.loadImage(
                        openFile.FileName,
                        _projectComponent.ImagesSequence.ImageWidth,
                        _projectComponent.ImagesSequence.ImageHeight));
                item.SubItems[1].Text = TVClockDesigner.Resources.Strings.Loaded;
            }
            catch (ExceptionForUser ex)
            {
                // ExceptionForUser carries its own user-facing message, which is shown as it is;
                // any other exception gets the generic prefixes.
                MessageBox.Show(null, ex.Message,
                    Captions.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(null, Messages.ImagesLoadingFailed + Messages.Error + ex.Message,
                    Captions.Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears each selected slot and marks its row NotLoaded; with no selection nothing
        /// happens. item.Index is the slot number because rows and slots share order.
        /// </summary>
        private void clearSelectedImages()
        {
            foreach (ListViewItem item in _imagesListView.SelectedItems)
            {
                _projectComponent.ImagesSequence.clearImage(item.Index);
                item.SubItems[1].Text = TVClockDesigner.Resources.Strings.NotLoaded;
            }
        }

        /// <summary>
        /// Publishes the first selected row as SelectedImage, or -1 when nothing is selected.
        /// </summary>
        private void _imagesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_imagesListView.SelectedIndices.Count > 0)
                _projectComponent.SelectedImage = _imagesListView.SelectedIndices[0];
            else
                _projectComponent.SelectedImage = -1;
        }

        /// <summary>
        /// The event subscriptions are removed only when disposing is true. Without this, a DayInfo
        /// that outlives the control would keep calling handlers that write to disposed text boxes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //remove subscriptions to the events
            if (disposing)
            {
                _projectComponent.PositionChanged -= _projectComponent_PositionChanged;
                _projectComponent.SizeChanged -= _projectComponent_SizeChanged;

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Designer
        /// <summary>
        /// Builds the controls and places them in the table panel by column and row, with the list
        /// view spanning both columns at row 9. ApplyResources sets their text and layout from the
        /// control's resources. The context menu is attached only to the list view, so it opens
        /// only there.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DayPropertiesControl));
            this._clearAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._panel = new System.Windows.Forms.TableLayoutPanel();
            this._leftTextBox = new System.Windows.Forms.TextBox();
            this._topTextBox = new System.Windows.Forms.TextBox();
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
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._widthTextBox = new System.Windows.Forms.TextBox();
            this._heightTextBox = new System.Windows.Forms.TextBox();
            this._showLeadingZeroCheckBox = new System.Windows.Forms.CheckBox();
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
            this._panel.Controls.Add(this._imagesListView, 0, 9);
            this._panel.Controls.Add(this.label3, 0, 2);
            this._panel.Controls.Add(this.label4, 0, 3);
            this._panel.Controls.Add(this._widthTextBox, 1, 2);
            this._panel.Controls.Add(this._heightTextBox, 1, 3);
            this._panel.Controls.Add(this._showLeadingZeroCheckBox, 0, 8);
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
            resources.ApplyResources(this._imagesListView, "_imagesListView");
            this._imagesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this._panel.SetColumnSpan(this._imagesListView, 2);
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
            // _showLeadingZeroCheckBox
            // 
            resources.ApplyResources(this._showLeadingZeroCheckBox, "_showLeadingZeroCheckBox");
            this._panel.SetColumnSpan(this._showLeadingZeroCheckBox, 2);
            this._showLeadingZeroCheckBox.Name = "_showLeadingZeroCheckBox";
            this._showLeadingZeroCheckBox.UseVisualStyleBackColor = true;
            this._showLeadingZeroCheckBox.CheckedChanged += new System.EventHandler(this._showLeadingZeroCheckBox_CheckedChanged);
            // 
            // DayPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panel);
            this.Name = "DayPropertiesControl";
            this._panel.ResumeLayout(false);
            this._panel.PerformLayout();
            this._imageMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
