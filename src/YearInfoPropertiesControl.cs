/*
 * Lets the user edit a YearInfo's position and display format, view its size, and manage the
 * images of its image sequence, with one list row per image index. The constructor copies the
 * YearInfo's values into the controls and subscribes to its PositionChanged and SizeChanged events
 * so the boxes follow changes made elsewhere; the designer-side Dispose unsubscribes both
 * handlers. Edits flow back into the YearInfo when a text box loses focus, when the format or the
 * list selection changes, or through the image context menu. Row i always stands for image i, and
 * column 2 of each row holds its loaded/not-loaded text, which every load or clear updates
 * together with the sequence.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using TVClockDesigner.Resources;

namespace TVClockDesigner
{
    internal partial class YearInfoPropertiesControl : UserControl
    {
        /// <summary>
        /// The object being edited, fixed for the control's lifetime; every handler reads and
        /// writes through it.
        /// </summary>
        YearInfo _yearInfo;

        public YearInfoPropertiesControl(YearInfo yearInfo)
        {
            InitializeComponent();
            _yearInfo = yearInfo;
            _leftTextBox.Text = _yearInfo.Left.ToString();
            _topTextBox.Text = _yearInfo.Top.ToString();
            _yearInfo.PositionChanged += _projectComponent_PositionChanged;
            _widthTextBox.Text = _yearInfo.Width.ToString();
            _heightTextBox.Text = _yearInfo.Height.ToString();
            _yearInfo.SizeChanged += _projectComponent_SizeChanged;
            // The cast assumes combo item i corresponds to YearFormat value i; setting
            // SelectedIndex here already fires _formatComboBox_SelectedIndexChanged, which writes
            // the same value back.
            _formatComboBox.SelectedIndex = (int)_yearInfo.Format;
            // Rows are added in index order, so a row's Index equals its image index, which
            // item.Index and SelectedIndices rely on in the handlers below.
            for (int i = 0; i < _yearInfo.ImagesSequence.ImagesCount; i++)
            {
                ListViewItem item = new ListViewItem(i.ToString());
                item.SubItems.Add(_yearInfo.getImageDescription(i));
                if (_yearInfo.ImagesSequence.getImage(i) == null)
                {
                    item.SubItems.Add(Strings.NotLoaded);
                }
                else
                {
                    item.SubItems.Add(Strings.Loaded);
                }
                _imagesListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Commits Left only when focus leaves the box; any failure, whether an empty or
        /// non-numeric text, a value outside Int32 range, or an exception from the setter, restores
        /// the text from the current Left, so "12a" reverts to the old value.
        /// </summary>
        private void _leftTextBox_Leave(object sender, EventArgs e)
        {
            try
            {
                _yearInfo.Left = Convert.ToInt32(_leftTextBox.Text);
            }
            catch
            {
                _leftTextBox.Text = _yearInfo.Left.ToString();
            }
        }

        /// <summary>
        /// Same commit-or-revert rule as the left box, applied to Top.
        /// </summary>
        private void _topTextBox_Leave(object sender, EventArgs e)
        {
            try
            {
                _yearInfo.Top = Convert.ToInt32(_topTextBox.Text);
            }
            catch
            {
                _topTextBox.Text = _yearInfo.Top.ToString();
            }
        }

        /// <summary>
        /// Activating a row opens the load dialog for it; loadImage ignores the call unless exactly
        /// one row is selected.
        /// </summary>
        private void _imagesListView_ItemActivate(object sender, EventArgs e)
        {
            loadImage();
        }

        /// <summary>
        /// Only a plain Delete clears the selection's images; any combination with Alt, Ctrl or
        /// Shift is ignored.
        /// </summary>
        private void _imagesListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt || e.Control || e.Shift)
                return;
            if (e.KeyCode == Keys.Delete)
            {
                clearSelectedImages();
            }
        }

        /// <summary>
        /// Sets the menu items from the current selection before the menu shows: Load needs exactly
        /// one selected row, Save As needs that row's image to be loaded, Save All and Clear All
        /// need at least one loaded image anywhere, and Clear needs at least one selected row with
        /// a loaded image.
        /// </summary>
        private void _imageMenu_Opening(object sender, CancelEventArgs e)
        {
            if (_imagesListView.SelectedItems.Count != 1)
            {
                _loadMenuItem.Enabled = false;
                _saveAsMenuItem.Enabled = false;
            }
            else
            {
                _loadMenuItem.Enabled = true;
                _saveAsMenuItem.Enabled = _yearInfo.ImagesSequence.getImage(_imagesListView.SelectedIndices[0]) != null;
            }
            _saveAllMenuItem.Enabled = _clearAllMenuItem.Enabled = _yearInfo.ImagesSequence.LoadedImagesCount > 0;
            bool anyLoaded = false;
            for (int i = 0; i < _imagesListView.SelectedIndices.Count; i++)
            {
                // The assignment in the condition stores the test result and stops at the first
                // loaded image; with no selection the loop never runs and Clear stays disabled.
                if (anyLoaded = _yearInfo.ImagesSequence.getImage(_imagesListView.SelectedIndices[i]) != null)
                    break;
            }
            _clearMenuItem.Enabled = anyLoaded;
        }

        /// <summary>
        /// Loads the whole sequence from files sharing a prefix and a two-digit index. The picked
        /// file's name must end in "00", such as "year00.png", and the dialog reopens after an
        /// error message until such a file is chosen or the user cancels.
        /// </summary>
        private void _loadAllMenuItem_Click(object sender, EventArgs e)
        {
            string fileName = null;
            string extension = null;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = "bmp";
            dlg.Filter = ImageUtils.ImportFilter;
            dlg.InitialDirectory = MainForm.Project.FileDialogDirectory;
            string path;
            do
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dlg.FileName);
                fileName = Path.GetFileNameWithoutExtension(dlg.FileName);
                path = Path.GetDirectoryName(dlg.FileName);
                extension = Path.GetExtension(dlg.FileName);
                if (fileName.Length < 2 || fileName[fileName.Length - 1] != '0' || fileName[fileName.Length - 2] != '0')
                    MessageBox.Show(null, Messages.LoadAllFileNameInvalid, Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else
                    break;
            }
            while (true);
            // Drops the trailing "00" to leave the directory plus prefix, so C:\img\year00.png
            // gives C:\img\year.
            fileName = Path.Combine(path, fileName.Substring(0, fileName.Length - 2));
            // Every image is cleared first, so an index with no matching file ends up empty
            // instead of keeping its old image.
            _yearInfo.ImagesSequence.clearAllImages();
            for (int i = 0; i < _yearInfo.ImagesSequence.ImagesCount; i++)
            {
                try 
	            {
                    // Index 7 gives "year07.png"; from index 100 on, the "00" format yields three
                    // digits.
                    string file = fileName + i.ToString("00") + extension;
                    if (File.Exists(file))
                    {
                        _yearInfo.ImagesSequence.setImage(i, ImageUtils.loadImage(file, _yearInfo.ImagesSequence.ImageWidth, _yearInfo.ImagesSequence.ImageHeight));
                        _imagesListView.Items[i].SubItems[2].Text = Strings.Loaded;
                        // Skips the not-loaded update below; a missing file or any load error
                        // falls through to it, and after an error the loop goes on with the next
                        // index.
                        continue;
                    }
                }
                catch (ExceptionForUser ue)
                {
                    MessageBox.Show(null, ue.Message, Captions.Error, 
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(null, Messages.Error + ex.Message, Captions.Error, 
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                _imagesListView.Items[i].SubItems[2].Text = Strings.NotLoaded;
            }
        }

        private void _loadMenuItem_Click(object sender, EventArgs e)
        {
            loadImage();
        }

        /// <summary>
        /// Saves every loaded image under the chosen directory, name and extension with a two-digit
        /// index appended. The chosen file itself is never written, so no overwrite prompt is shown
        /// for it. FilterIndex is passed to ImageUtils.saveImage together with each path.
        /// </summary>
        private void _saveAllMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.OverwritePrompt = false;
            dlg.Filter = ImageUtils.ExportFilter;
            dlg.InitialDirectory = MainForm.Project.FileDialogDirectory;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dlg.FileName);
            int filterIndex = dlg.FilterIndex;
            string fileName = Path.GetFileNameWithoutExtension(dlg.FileName);
            string directory = Path.GetDirectoryName(dlg.FileName);
            string extension = Path.GetExtension(dlg.FileName);
            // Declared outside the try so the error message can name the index that failed; the
            // first failure ends the loop, and later images are not saved.
            int i = 0;
            try
            {
                int imagesCount = _yearInfo.ImagesSequence.ImagesCount;
                for (; i < imagesCount; i++)
                {
                    Bitmap image = _yearInfo.ImagesSequence.getImage(i);
                    if (image != null)
                        ImageUtils.saveImage(Path.Combine(directory, fileName + i.ToString("00") + extension), image, filterIndex);
                }
            }
            catch
            {
                MessageBox.Show(null, string.Format(Messages.ImageNSavingFailed, i), Captions.Error, 
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The menu enables this item only for exactly one selected row with a loaded image; the
        /// null check repeats that condition.
        /// </summary>
        private void _saveAsMenuItem_Click(object sender, EventArgs e)
        {
            Bitmap image = _yearInfo.ImagesSequence.getImage(_imagesListView.SelectedIndices[0]);
            if (image == null)
                return;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = ImageUtils.ExportFilter;
            dlg.InitialDirectory = MainForm.Project.FileDialogDirectory;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dlg.FileName);
            int filterIndex = dlg.FilterIndex;
            try
            {
                ImageUtils.saveImage(dlg.FileName, image, filterIndex);
            }
            catch
            {
                MessageBox.Show(null, Messages.ImageSavingFailed, Captions.Error, 
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }            
        }

        /// <summary>
        /// Empties the sequence and marks every row not loaded, whatever is selected.
        /// </summary>
        private void _clearAllMenuItem_Click(object sender, EventArgs e)
        {
            _yearInfo.ImagesSequence.clearAllImages();
            foreach (ListViewItem item in _imagesListView.Items)
            {
                item.SubItems[2].Text = Strings.NotLoaded;
            }
        }

        private void _clearMenuItem_Click(object sender, EventArgs e)
        {
            clearSelectedImages();
        }

        /// <summary>
        /// Runs when the YearInfo reports a change, so the boxes show positions set elsewhere; the
        /// width and height boxes are read-only and change only through SizeChanged.
        /// </summary>
        private void _projectComponent_PositionChanged(object sender, EventArgs e)
        {
            _leftTextBox.Text = _yearInfo.Left.ToString();
            _topTextBox.Text = _yearInfo.Top.ToString();
        }

        private void _projectComponent_SizeChanged(object sender, EventArgs e)
        {
            _widthTextBox.Text = _yearInfo.Width.ToString();
            _heightTextBox.Text = _yearInfo.Height.ToString();
        }

        /// <summary>
        /// Shared by row activation and the Load item. The file is loaded at the sequence's
        /// ImageWidth and ImageHeight; on failure the row's status text is left as it was.
        /// </summary>
        private void loadImage()
        {
            if (_imagesListView.SelectedItems.Count != 1)
                return;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = "bmp";
            dlg.Filter = ImageUtils.ImportFilter;
            dlg.InitialDirectory = MainForm.Project.FileDialogDirectory;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dlg.FileName);
            ListViewItem item = _imagesListView.SelectedItems[0];
            try
            {
                _yearInfo.ImagesSequence.setImage(item.Index, ImageUtils.loadImage(dlg.FileName, _yearInfo.ImagesSequence.ImageWidth, _yearInfo.ImagesSequence.ImageHeight));
                item.SubItems[2].Text = Strings.Loaded;
            }
            catch (ExceptionForUser ue)
            {
                MessageBox.Show(null, ue.Message, Captions.Error,
                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                MessageBox.Show(null, Messages.ImagesLoadingFailed + Messages.Error + ex.Message, Captions.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Clears each selected row's image by row index and marks the row not loaded; used by both
        /// the Clear item and the Delete key.
        /// </summary>
        private void clearSelectedImages()
        {
            foreach (ListViewItem item in _imagesListView.SelectedItems)
            {
                _yearInfo.ImagesSequence.clearImage(item.Index);
                item.SubItems[2].Text = Strings.NotLoaded;
            }
        }

        /// <summary>
        /// Passes the first of the selected indices to the YearInfo, or -1 when the selection is
        /// empty.
        /// </summary>
        private void _imagesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_imagesListView.SelectedIndices.Count > 0)
                _yearInfo.SelectedImage = _imagesListView.SelectedIndices[0];
            else
                _yearInfo.SelectedImage = -1;
        }

        /// <summary>
        /// Applies the format as soon as the selection changes, using the same index-to-enum cast
        /// as the constructor.
        /// </summary>
        private void _formatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _yearInfo.Format = (YearFormat)_formatComboBox.SelectedIndex;
        }
    }
}
