/*
 * Shows and edits one clock hand: its position and size in text boxes, and its images in a list
 * view with a context menu to load, save and clear them. The constructor copies the hand's values
 * into the controls and hooks its PositionChanged and SizeChanged events, which Dispose unhooks.
 * Position edits go back to the hand when a box loses focus, and the list selection goes to the
 * hand's SelectedImage. Every file dialog starts in, and updates, the project's shared
 * FileDialogDirectory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using TVClockDesigner.Resources;
using Messages = TVClockDesigner.Resources.Messages;

namespace TVClockDesigner
{
	internal class ClockHandPropertiesControl : UserControl
	{
		/// <summary>
		/// The hand being edited; it publishes the two events hooked in the constructor, so it
		/// keeps a reference to this control until Dispose unhooks them.
		/// </summary>
		private ClockHand _clockHand;
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel _panel;
		private Label label1;
		private Label label2;
		private TextBox _leftTextBox;
		private TextBox _topTextBox;
		private ListView _imagesListView;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ContextMenuStrip _imageMenu;
		private ToolStripMenuItem _saveAsMenuItem;
		private ToolStripMenuItem _loadFirstMenuItem;
		private ToolStripMenuItem _loadAllMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem _clearAllMenuItem;
		private Label label3;
		private Label label4;
		private TextBox _widthTextBox;
		private TextBox _heightTextBox;
		private ToolStripMenuItem _saveAllMenuItem;

		public ClockHandPropertiesControl( ClockHand clockHand )
		{
			InitializeComponent();

			_clockHand = clockHand;
			_leftTextBox.Text = _clockHand.Left.ToString();
			_topTextBox.Text = _clockHand.Top.ToString();
			_clockHand.PositionChanged += _clockHand_PositionChanged;

			_widthTextBox.Text = _clockHand.Width.ToString();
			_heightTextBox.Text = _clockHand.Height.ToString();
			_clockHand.SizeChanged += _clockHand_SizeChanged;

			// One row per image, holding the index as text and the hand's description; each load
			// rebuilds the rows the same way.
			for( int i = 0; i < clockHand.ImagesCount; i++ )
			{
				var item = new ListViewItem( i.ToString() );
				item.SubItems.Add( _clockHand.getImageDescription( i ) );
				_imagesListView.Items.Add( item );
			}
		}

		/// <summary>
		/// Commits the typed Left when focus leaves. Convert.ToInt32 throws on text such as "12a"
		/// or on a value outside the Int32 range, and the catch then restores the hand's current
		/// Left, so the box never keeps a value the hand did not take.
		/// </summary>
		private void _leftTextBox_Leave( object sender, EventArgs e )
		{
			try
			{
				_clockHand.Left = Convert.ToInt32( _leftTextBox.Text );
			}
			catch
			{
				_leftTextBox.Text = _clockHand.Left.ToString();
			}
		}

		/// <summary>
		/// Same commit-or-revert rule, for Top.
		/// </summary>
		private void _topTextBox_Leave( object sender, EventArgs e )
		{
			try
			{
				_clockHand.Top = Convert.ToInt32( _topTextBox.Text );
			}
			catch
			{
				_topTextBox.Text = _clockHand.Top.ToString();
			}
		}

		/// <summary>
		/// Save As reads SelectedIndices[0], so it needs exactly one selected row; Save All and
		/// Clear All need at least one row.
		/// </summary>
		private void _imageMenu_Opening( object sender, System.ComponentModel.CancelEventArgs e )
		{
			_saveAsMenuItem.Enabled = _imagesListView.SelectedIndices.Count == 1;
			_saveAllMenuItem.Enabled = _imagesListView.Items.Count > 0;
			_clearAllMenuItem.Enabled = _imagesListView.Items.Count > 0;
		}

		/// <summary>
		/// Builds the image set from one file and a position count. Cancelling either dialog
		/// changes nothing, not even the remembered folder. After a failure only a message is
		/// shown, and the rows are not rebuilt.
		/// </summary>
		private void _loadFirstMenuItem_Click( object sender, EventArgs e )
		{
			var openFileDialog = new OpenFileDialog();
			openFileDialog.DefaultExt = "bmp";
			openFileDialog.Filter = ImageUtils.ImportFilter;
			openFileDialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if( openFileDialog.ShowDialog() != DialogResult.OK )
				return;

			var positionsCountForm = new PositionsCountForm();
			if( positionsCountForm.ShowDialog() != DialogResult.OK )
				return;
			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName( openFileDialog.FileName );

			try
			{
				_clockHand.setImagesFromFirst( openFileDialog.FileName, positionsCountForm.PositionsCount );
				_imagesListView.Items.Clear();
				for( int i = 0; i < _clockHand.ImagesCount; i++ )
				{
					var item = new ListViewItem( i.ToString() );
					item.SubItems.Add( _clockHand.getImageDescription( i ) );
					_imagesListView.Items.Add( item );
				}
			}
			catch
			{
				MessageBox.Show( null, Messages.ImagesLoadingFailed, Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Loads one image per selected file, in the order given by StringLogicalComparer.Default
		/// rather than the order of selection. An ExceptionForUser shows only its own message; any
		/// other exception adds its message to the generic failure text.
		/// </summary>
		private void _loadAllMenuItem_Click( object sender, EventArgs e )
		{
			var openFileDialog = new OpenFileDialog();
			openFileDialog.Multiselect = true;
			openFileDialog.DefaultExt = "bmp";
			openFileDialog.Filter = ImageUtils.ImportFilter;
			openFileDialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if( openFileDialog.ShowDialog() != DialogResult.OK )
				return;
			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName( openFileDialog.FileName );

			var imageFileNames = new string[openFileDialog.FileNames.Length];
			openFileDialog.FileNames.CopyTo( imageFileNames, 0 );
			Array.Sort( imageFileNames, ns.StringLogicalComparer.Default );

			try
			{
				_clockHand.loadAllImages( imageFileNames );
				_imagesListView.Items.Clear();
				for( int i = 0; i < _clockHand.ImagesCount; i++ )
				{
					var item = new ListViewItem( i.ToString() );
					item.SubItems.Add( _clockHand.getImageDescription( i ) );
					_imagesListView.Items.Add( item );
				}
			}
			catch( ExceptionForUser ex )
			{
				MessageBox.Show( null, ex.Message, Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			catch( Exception ex )
			{
				MessageBox.Show( null, Messages.ImagesLoadingFailed + Messages.Error + ex.Message,
					Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

		}

		/// <summary>
		/// The menu enables this item only for a single selected row, so index 0 exists. A null
		/// image ends the method before any dialog opens. The chosen FilterIndex goes to saveImage
		/// with the name.
		/// </summary>
		private void _saveAsMenuItem_Click( object sender, EventArgs e )
		{
			var image = _clockHand.getImage( _imagesListView.SelectedIndices[0] );
			if( image == null )
				return;

			var saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = ImageUtils.ExportFilter;
			saveFileDialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if( saveFileDialog.ShowDialog() != DialogResult.OK )
				return;
			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName( saveFileDialog.FileName );

			int filterIndex = saveFileDialog.FilterIndex;
			try
			{
				ImageUtils.saveImage( saveFileDialog.FileName, image, filterIndex );
			}
			catch
			{
				MessageBox.Show( null, Messages.ImageSavingFailed, Captions.Error,
					MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Saves each image to its own file, named from the chosen name plus a zero-padded index.
		/// The chosen name is only a prefix and is never written itself, so the overwrite prompt is
		/// off. For "hand.png" and 60 images this gives hand00.png to hand59.png, and for 150
		/// images hand000.png to hand149.png.
		/// </summary>
		private void _saveAllMenuItem_Click( object sender, EventArgs e )
		{
			var saveFileDialog = new SaveFileDialog();
			saveFileDialog.OverwritePrompt = false;
			saveFileDialog.Filter = ImageUtils.ExportFilter;
			saveFileDialog.InitialDirectory = MainForm.Project.FileDialogDirectory;
			if( saveFileDialog.ShowDialog() != DialogResult.OK )
				return;
			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName( saveFileDialog.FileName );

			int filterIndex = saveFileDialog.FilterIndex;
			string fileNamePrefix = Path.GetFileNameWithoutExtension( saveFileDialog.FileName );
			string folderPath = Path.GetDirectoryName( saveFileDialog.FileName );
			string extension = Path.GetExtension( saveFileDialog.FileName );

			// Declared outside the try so the catch can report the failing index. Saving stops at
			// the first failure, and files already written stay.
			Int32 imageNumber = 0;
			try
			{
				int imagesCount = _clockHand.ImagesCount;
				// Padding grows with the count so the names sort in position order.
				string numFormat = imagesCount < 100 ? "00" : imagesCount < 1000 ? "000" : imagesCount < 10000 ? "0000" : "00000";
				for( imageNumber = 0; imageNumber < imagesCount; imageNumber++ )
				{
					ImageUtils.saveImage( Path.Combine( folderPath, fileNamePrefix + imageNumber.ToString( numFormat ) + extension ),
						_clockHand.getImage( imageNumber ), filterIndex );
				}
			}
			catch
			{
				MessageBox.Show( null, String.Format( Messages.ImageNSavingFailed, imageNumber ), Captions.Error,
					MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Clears the hand and the rows together, so no rebuild is needed.
		/// </summary>
		private void _clearAllMenuItem_Click( object sender, EventArgs e )
		{
			_clockHand.clearAllImages();
			_imagesListView.Items.Clear();
		}

		/// <summary>
		/// Keeps both position boxes in step with the hand, whatever changed it.
		/// </summary>
		private void _clockHand_PositionChanged( object sender, EventArgs e )
		{
			_leftTextBox.Text = _clockHand.Left.ToString();
			_topTextBox.Text = _clockHand.Top.ToString();
		}

		private void _clockHand_SizeChanged( object sender, EventArgs e )
		{
			_widthTextBox.Text = _clockHand.Width.ToString();
			_heightTextBox.Text = _clockHand.Height.ToString();
		}

		/// <summary>
		/// Passes the first selected index to the hand, or -1 when nothing is selected.
		/// </summary>
		private void _imagesListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			if( _imagesListView.SelectedIndices.Count > 0 )
				_clockHand.SelectedImage = _imagesListView.SelectedIndices[0];
			else
				_clockHand.SelectedImage = -1;
		}

		/// <summary>
		/// Unhooks the hand's events first; otherwise the hand would go on referencing and updating
		/// a disposed control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				_clockHand.PositionChanged -= _clockHand_PositionChanged;
				_clockHand.SizeChanged -= _clockHand_SizeChanged;

				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ClockHandPropertiesControl ) );
			this._panel = new TableLayoutPanel();
			this.label1 = new Label();
			this.label2 = new Label();
			this._leftTextBox = new TextBox();
			this._topTextBox = new TextBox();
			this._imagesListView = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this._imageMenu = new ContextMenuStrip( this.components );
			this._loadFirstMenuItem = new ToolStripMenuItem();
			this._loadAllMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this._saveAllMenuItem = new ToolStripMenuItem();
			this._saveAsMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this._clearAllMenuItem = new ToolStripMenuItem();
			this.label3 = new Label();
			this.label4 = new Label();
			this._widthTextBox = new TextBox();
			this._heightTextBox = new TextBox();
			this._panel.SuspendLayout();
			this._imageMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// _panel
			// 
			resources.ApplyResources( this._panel, "_panel" );
			this._panel.Controls.Add( this.label1, 0, 0 );
			this._panel.Controls.Add( this.label2, 0, 1 );
			this._panel.Controls.Add( this._leftTextBox, 1, 0 );
			this._panel.Controls.Add( this._topTextBox, 1, 1 );
			this._panel.Controls.Add( this._imagesListView, 0, 4 );
			this._panel.Controls.Add( this.label3, 0, 2 );
			this._panel.Controls.Add( this.label4, 0, 3 );
			this._panel.Controls.Add( this._widthTextBox, 1, 2 );
			this._panel.Controls.Add( this._heightTextBox, 1, 3 );
			this._panel.Name = "_panel";
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			// 
			// _leftTextBox
			// 
			resources.ApplyResources( this._leftTextBox, "_leftTextBox" );
			this._leftTextBox.Name = "_leftTextBox";
			this._leftTextBox.Leave += new EventHandler( this._leftTextBox_Leave );
			// 
			// _topTextBox
			// 
			resources.ApplyResources( this._topTextBox, "_topTextBox" );
			this._topTextBox.Name = "_topTextBox";
			this._topTextBox.Leave += new EventHandler( this._topTextBox_Leave );
			// 
			// _imagesListView
			// 
			resources.ApplyResources( this._imagesListView, "_imagesListView" );
			this._imagesListView.Columns.AddRange( new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2} );
			this._panel.SetColumnSpan( this._imagesListView, 2 );
			this._imagesListView.ContextMenuStrip = this._imageMenu;
			this._imagesListView.FullRowSelect = true;
			this._imagesListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this._imagesListView.HideSelection = false;
			this._imagesListView.Name = "_imagesListView";
			this._imagesListView.UseCompatibleStateImageBehavior = false;
			this._imagesListView.View = View.Details;
			this._imagesListView.SelectedIndexChanged += new EventHandler( this._imagesListView_SelectedIndexChanged );
			// 
			// columnHeader1
			// 
			resources.ApplyResources( this.columnHeader1, "columnHeader1" );
			// 
			// columnHeader2
			// 
			resources.ApplyResources( this.columnHeader2, "columnHeader2" );
			// 
			// _imageMenu
			// 
			resources.ApplyResources( this._imageMenu, "_imageMenu" );
			this._imageMenu.Items.AddRange( new ToolStripItem[] {
            this._loadFirstMenuItem,
            this._loadAllMenuItem,
            this.toolStripSeparator1,
            this._saveAllMenuItem,
            this._saveAsMenuItem,
            this.toolStripSeparator2,
            this._clearAllMenuItem} );
			this._imageMenu.Name = "_imageMenu";
			this._imageMenu.Opening += new System.ComponentModel.CancelEventHandler( this._imageMenu_Opening );
			// 
			// _loadFirstMenuItem
			// 
			resources.ApplyResources( this._loadFirstMenuItem, "_loadFirstMenuItem" );
			this._loadFirstMenuItem.Name = "_loadFirstMenuItem";
			this._loadFirstMenuItem.ShortcutKeyDisplayString = null;
			this._loadFirstMenuItem.Click += new EventHandler( this._loadFirstMenuItem_Click );
			// 
			// _loadAllMenuItem
			// 
			resources.ApplyResources( this._loadAllMenuItem, "_loadAllMenuItem" );
			this._loadAllMenuItem.Name = "_loadAllMenuItem";
			this._loadAllMenuItem.ShortcutKeyDisplayString = null;
			this._loadAllMenuItem.Click += new EventHandler( this._loadAllMenuItem_Click );
			// 
			// toolStripSeparator1
			// 
			resources.ApplyResources( this.toolStripSeparator1, "toolStripSeparator1" );
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// _saveAllMenuItem
			// 
			resources.ApplyResources( this._saveAllMenuItem, "_saveAllMenuItem" );
			this._saveAllMenuItem.Name = "_saveAllMenuItem";
			this._saveAllMenuItem.ShortcutKeyDisplayString = null;
			this._saveAllMenuItem.Click += new EventHandler( this._saveAllMenuItem_Click );
			// 
			// _saveAsMenuItem
			// 
			resources.ApplyResources( this._saveAsMenuItem, "_saveAsMenuItem" );
			this._saveAsMenuItem.Name = "_saveAsMenuItem";
			this._saveAsMenuItem.ShortcutKeyDisplayString = null;
			this._saveAsMenuItem.Click += new EventHandler( this._saveAsMenuItem_Click );
			// 
			// toolStripSeparator2
			// 
			resources.ApplyResources( this.toolStripSeparator2, "toolStripSeparator2" );
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// _clearAllMenuItem
			// 
			resources.ApplyResources( this._clearAllMenuItem, "_clearAllMenuItem" );
			this._clearAllMenuItem.Name = "_clearAllMenuItem";
			this._clearAllMenuItem.ShortcutKeyDisplayString = null;
			this._clearAllMenuItem.Click += new EventHandler( this._clearAllMenuItem_Click );
			// 
			// label3
			// 
			resources.ApplyResources( this.label3, "label3" );
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources( this.label4, "label4" );
			this.label4.Name = "label4";
			// 
			// _widthTextBox
			// 
			resources.ApplyResources( this._widthTextBox, "_widthTextBox" );
			this._widthTextBox.Name = "_widthTextBox";
			this._widthTextBox.ReadOnly = true;
			this._widthTextBox.Leave += new EventHandler( this._leftTextBox_Leave );
			// 
			// _heightTextBox
			// 
			resources.ApplyResources( this._heightTextBox, "_heightTextBox" );
			this._heightTextBox.Name = "_heightTextBox";
			this._heightTextBox.ReadOnly = true;
			this._heightTextBox.Leave += new EventHandler( this._leftTextBox_Leave );
			// 
			// ClockHandPropertiesControl
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add( this._panel );
			this.Name = "ClockHandPropertiesControl";
			this._panel.ResumeLayout( false );
			this._panel.PerformLayout();
			this._imageMenu.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion
	}
}
