/*
 * Dockable list of the components in MainForm.Project, one row each, with a check box bound to
 * IsActive and a column naming the component's state. Each row's Tag holds the component's index,
 * which the check and state handlers use to find it. The selection is mirrored both ways between
 * the list and Project.SelectedComponent, with the project handler hooked in OnLoad and unhooked
 * in OnClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TVClockDesigner.Resources;
using WeifenLuo.WinFormsUI.Docking;

namespace TVClockDesigner
{
	internal class ComponentsForm : DockContent
	{
		private IContainer components;
		private ListView _componentsListView;
		private ColumnHeader _componentColumn;
		private ColumnHeader _stateColumn;

		public ComponentsForm()
		{
			InitializeComponent();
			UpdateProjectComponents();
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			MainForm.Project.SelectedComponentChanged += _project_SelectedComponentChanged;
		}

		protected override void OnClosing( CancelEventArgs e )
		{
			MainForm.Project.SelectedComponentChanged -= _project_SelectedComponentChanged;
			base.OnClosing( e );
		}

		/// <summary>
		/// Rebuilds every row and restores the project's selection. Removing the StateChanged
		/// handler before adding it again keeps repeated rebuilds from hooking the same component
		/// twice.
		/// </summary>
		public void UpdateProjectComponents()
		{
			_componentsListView.Items.Clear();
			for( int i = 0; i < MainForm.Project.ComponentsCount; i++ )
			{
				var projectComponent = MainForm.Project[i];
				var item = new ListViewItem( projectComponent.Name );
				item.Tag = i;
				item.Checked = projectComponent.IsActive;
				switch( projectComponent.State )
				{
					case ProjectComponentState.PartiallyInitialized:
						item.SubItems.Add( Strings.PartiallyInitialized );
						break;
					case ProjectComponentState.Initialized:
						item.SubItems.Add( Strings.Initialized );
						break;
					default:
						item.SubItems.Add( Strings.NotInitialized );
						break;
				}
				_componentsListView.Items.Add( item );
				projectComponent.StateChanged -= component_StateChanged;
				projectComponent.StateChanged += component_StateChanged;
			}
			if( MainForm.Project.SelectedComponent == -1 )
				_componentsListView.SelectedIndices.Clear();
			else
				_componentsListView.Items[MainForm.Project.SelectedComponent].Selected = true;
		}

		/// <summary>
		/// Finds the row whose tagged index refers to the sender and rewrites only that row's state
		/// text, stopping at the first match; a sender with no row changes nothing.
		/// </summary>
		private void component_StateChanged( object sender, EventArgs e )
		{
			var projectComponent = (ProjectComponentBase)sender;
			foreach( ListViewItem item in _componentsListView.Items )
			{
				if( MainForm.Project[(int)item.Tag] == projectComponent )
				{
					switch( projectComponent.State )
					{
						case ProjectComponentState.PartiallyInitialized:
							item.SubItems[1].Text = Strings.PartiallyInitialized;
							break;
						case ProjectComponentState.Initialized:
							item.SubItems[1].Text = Strings.Initialized;
							break;
						default:
							item.SubItems[1].Text = Strings.NotInitialized;
							break;
					}
					return;
				}
			}
		}

		/// <summary>
		/// Writes the check box directly to IsActive on the tagged component.
		/// </summary>
		private void _componentsListView_ItemChecked( object sender, ItemCheckedEventArgs e )
		{
			MainForm.Project[(int)e.Item.Tag].IsActive = e.Item.Checked;
		}

		/// <summary>
		/// MultiSelect is off, so at most one row is selected; having none is stored as -1.
		/// </summary>
		private void _componentsListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			if( _componentsListView.SelectedIndices.Count < 1 )
				MainForm.Project.SelectedComponent = -1;
			else
				MainForm.Project.SelectedComponent = _componentsListView.SelectedIndices[0];
		}

		private void _project_SelectedComponentChanged( object sender, EventArgs e )
		{
			if( MainForm.Project.SelectedComponent == -1 )
				_componentsListView.SelectedIndices.Clear();
			else
				_componentsListView.Items[MainForm.Project.SelectedComponent].Selected = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager( typeof( ComponentsForm ) );
			this._componentsListView = new ListView();
			this._componentColumn = new ColumnHeader();
			this._stateColumn = new ColumnHeader();
			this.SuspendLayout();
			// 
			// _componentsListView
			// 
			resources.ApplyResources( this._componentsListView, "_componentsListView" );
			this._componentsListView.CheckBoxes = true;
			this._componentsListView.Columns.AddRange( new ColumnHeader[] { this._componentColumn, this._stateColumn } );
			this._componentsListView.FullRowSelect = true;
			this._componentsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this._componentsListView.HideSelection = false;
			this._componentsListView.MultiSelect = false;
			this._componentsListView.Name = "_componentsListView";
			this._componentsListView.UseCompatibleStateImageBehavior = false;
			this._componentsListView.View = View.Details;
			this._componentsListView.ItemChecked += new ItemCheckedEventHandler( this._componentsListView_ItemChecked );
			this._componentsListView.SelectedIndexChanged += new EventHandler( this._componentsListView_SelectedIndexChanged );
			// 
			// _componentColumn
			// 
			resources.ApplyResources( this._componentColumn, "_componentColumn" );
			// 
			// _stateColumn
			// 
			resources.ApplyResources( this._stateColumn, "_stateColumn" );
			// 
			// ComponentsForm
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add( this._componentsListView );
			this.HideOnClose = true;
			this.Name = "ComponentsForm";
			this.ResumeLayout( false );

		}
	}
}
