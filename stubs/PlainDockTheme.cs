// Stand-in for a DockPanelSuite theme package, none of which is served here: a plain theme written
// from the library's public API, in system colours only: a tab row (with a close mark in the
// document row), a caption with its close button, window splitters, an auto-hide strip and window,
// a drag outline that draws nothing and plain indicators.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace TVClockDesigner
{
	internal class PlainDockTheme : ThemeBase
	{
		public PlainDockTheme()
		{
			PlainDockFactories factories = new PlainDockFactories();
			Extender.DockPaneStripFactory = factories;
			Extender.DockPaneCaptionFactory = factories;
			Extender.DockWindowFactory = factories;
			Extender.WindowSplitterControlFactory = factories;
			Extender.DockPaneSplitterControlFactory = factories;
			Extender.AutoHideStripFactory = factories;
			Extender.AutoHideWindowFactory = factories;
			Extender.DockOutlineFactory = factories;
			Extender.DockIndicatorFactory = factories;
			Extender.PaneIndicatorFactory = factories;
			Extender.PanelIndicatorFactory = factories;
		}
	}

	internal class PlainDockFactories : DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
		DockPanelExtender.IDockWindowFactory, DockPanelExtender.IWindowSplitterControlFactory,
		DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IAutoHideStripFactory,
		DockPanelExtender.IAutoHideWindowFactory, DockPanelExtender.IDockOutlineFactory,
		DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IPaneIndicatorFactory,
		DockPanelExtender.IPanelIndicatorFactory
	{
		public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new PlainPaneStrip(pane); }
		public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new PlainPaneCaption(pane); }
		public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new PlainDockWindow(dockPanel, dockState); }
		public SplitterBase CreateSplitterControl(ISplitterHost host) { return new PlainWindowSplitter(host); }
		public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
		public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new PlainAutoHideStrip(panel); }
		public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new PlainAutoHideWindow(panel); }
		public DockOutlineBase CreateDockOutline() { return new PlainDockOutline(); }
		public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) { return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler); }
		public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return new PlainIndicator(); }
		public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return new PlainIndicator(); }
	}

	internal class PlainPaneStrip : DockPaneStripBase
	{
		public PlainPaneStrip(DockPane pane) : base(pane)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		// A tool window with one content shows its title in the caption only.
		protected override int MeasureHeight()
		{
			return Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1 ? 0 : Font.Height + 8;
		}

		private Rectangle tabBounds(int index)
		{
			int x = 0;
			for (int i = 0; i < index; i++)
				x += tabWidth(Tabs[i]);
			return new Rectangle(x, 0, tabWidth(Tabs[index]), Height);
		}

		private int tabWidth(Tab tab)
		{
			return TextRenderer.MeasureText(tab.Content.DockHandler.TabText, Font).Width + 16;
		}

		// Only the document row has a close mark.
		private Rectangle closeBounds
		{
			get { return Appearance == DockPane.AppearanceStyle.Document ? new Rectangle(Width - Height, 0, Height, Height) : Rectangle.Empty; }
		}

		protected override Rectangle GetTabBounds(Tab tab) { return tabBounds(Tabs.IndexOf(tab)); }

		protected override int HitTest(Point point)
		{
			for (int i = 0; i < Tabs.Count; i++)
				if (tabBounds(i).Contains(point))
					return i;
			return -1;
		}

		protected override void EnsureTabVisible(IDockContent content) { }

		public override GraphicsPath GetOutline(int index)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(RectangleToScreen(tabBounds(index)));
			return path;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(SystemColors.Control);
			for (int i = 0; i < Tabs.Count; i++)
			{
				Rectangle bounds = tabBounds(i);
				e.Graphics.FillRectangle(Tabs[i].Content == DockPane.ActiveContent ? SystemBrushes.Window : SystemBrushes.Control, bounds);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
				TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText);
			}
			if (!closeBounds.IsEmpty)
				TextRenderer.DrawText(e.Graphics, "X", Font, closeBounds, SystemColors.ControlText);
		}

		// The close mark hides the active content, or closes it when it does not hide on close.
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left && closeBounds.Contains(e.Location))
				DockPane.CloseActiveContent();
		}

		protected override void OnRefreshChanges() { Invalidate(); }
	}

	internal class PlainPaneCaption : DockPaneCaptionBase
	{
		public PlainPaneCaption(DockPane pane) : base(pane)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		private Rectangle closeBounds
		{
			get { return new Rectangle(Width - Height, 0, Height, Height); }
		}

		protected override int MeasureHeight() { return Font.Height + 8; }

		protected override void OnPaint(PaintEventArgs e)
		{
			bool active = DockPane.IsActivated;
			Color textColor = active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
			e.Graphics.FillRectangle(active ? SystemBrushes.ActiveCaption : SystemBrushes.InactiveCaption, ClientRectangle);
			TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 0, Width - Height - 4, Height), textColor,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			TextRenderer.DrawText(e.Graphics, "X", Font, closeBounds, textColor);
		}

		// The close mark hides the active content, or closes it when it does not hide on close.
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left && closeBounds.Contains(e.Location))
				DockPane.CloseActiveContent();
		}

		protected override void OnRefreshChanges() { Invalidate(); }
	}

	internal class PlainDockWindow : DockWindow
	{
		public PlainDockWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
	}

	/// <summary>
	/// Moves the splitter by the distance the mouse went between press and release.
	/// </summary>
	internal class PlainWindowSplitter : SplitterBase
	{
		private readonly ISplitterHost _host;
		private Point _dragStart;
		private bool _dragging;

		public PlainWindowSplitter(ISplitterHost host)
		{
			_host = host;
		}

		protected override int SplitterSize { get { return 4; } }

		protected override void StartDrag()
		{
			_dragStart = MousePosition;
			_dragging = true;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!_dragging)
				return;
			_dragging = false;
			_host.MoveSplitter(_host.IsVertical ? MousePosition.X - _dragStart.X : MousePosition.Y - _dragStart.Y);
		}
	}

	internal class PlainAutoHideStrip : AutoHideStripBase
	{
		private static readonly DockState[] _states = { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide };

		public PlainAutoHideStrip(DockPanel panel) : base(panel)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override int MeasureHeight() { return Font.Height + 8; }

		private IEnumerable<KeyValuePair<Tab, Rectangle>> tabs()
		{
			foreach (DockState state in _states)
			{
				Rectangle strip = GetTabStripRectangle(state);
				bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
				int offset = 0;
				foreach (Pane pane in GetPanes(state))
				{
					foreach (Tab tab in pane.AutoHideTabs)
					{
						int length = TextRenderer.MeasureText(tab.Content.DockHandler.TabText, Font).Width + 16;
						yield return new KeyValuePair<Tab, Rectangle>(tab, vertical ?
							new Rectangle(strip.X, strip.Y + offset, strip.Width, length) :
							new Rectangle(strip.X + offset, strip.Y, length, strip.Height));
						offset += length;
					}
				}
			}
		}

		protected override Rectangle GetTabBounds(Tab tab)
		{
			foreach (KeyValuePair<Tab, Rectangle> pair in tabs())
				if (pair.Key == tab)
					return pair.Value;
			return Rectangle.Empty;
		}

		protected override IDockContent HitTest(Point point)
		{
			foreach (KeyValuePair<Tab, Rectangle> pair in tabs())
				if (pair.Value.Contains(point))
					return pair.Key.Content;
			return null;
		}

		// Mono ignores Region on child controls: the strip covers the whole panel, so it stays behind.
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			SendToBack();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (StringFormat vertical = new StringFormat(StringFormatFlags.DirectionVertical))
			{
				foreach (KeyValuePair<Tab, Rectangle> pair in tabs())
				{
					e.Graphics.FillRectangle(SystemBrushes.Control, pair.Value);
					e.Graphics.DrawRectangle(SystemPens.ControlDark, pair.Value.X, pair.Value.Y, pair.Value.Width - 1, pair.Value.Height - 1);
					e.Graphics.DrawString(pair.Key.Content.DockHandler.TabText, Font, SystemBrushes.ControlText, pair.Value,
						pair.Value.Height > pair.Value.Width ? vertical : StringFormat.GenericDefault);
				}
			}
		}

		protected override void OnRefreshChanges() { Invalidate(); }
	}

	internal class PlainAutoHideWindow : DockPanel.AutoHideWindowControl
	{
		public PlainAutoHideWindow(DockPanel panel) : base(panel) { }

		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (DockState == DockState.DockLeftAutoHide)
				m_splitter.Dock = DockStyle.Right;
			else if (DockState == DockState.DockRightAutoHide)
				m_splitter.Dock = DockStyle.Left;
			else if (DockState == DockState.DockTopAutoHide)
				m_splitter.Dock = DockStyle.Bottom;
			else if (DockState == DockState.DockBottomAutoHide)
				m_splitter.Dock = DockStyle.Top;
			foreach (Control control in Controls)
			{
				DockPane pane = control as DockPane;
				if (pane != null)
					pane.Bounds = pane == ActivePane ? DisplayingRectangle : Rectangle.Empty;
			}
			base.OnLayout(levent);
		}
	}

	internal class PlainDockOutline : DockOutlineBase
	{
		protected override void OnShow() { }
		protected override void OnClose() { }
	}

	internal class PlainIndicator : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator
	{
		public GraphicsPath DisplayingGraphicsPath
		{
			get
			{
				GraphicsPath path = new GraphicsPath();
				path.AddRectangle(ClientRectangle);
				return path;
			}
		}

		public DockStyle Status { get; set; }

		public DockStyle HitTest(Point pt)
		{
			return ClientRectangle.Contains(PointToClient(pt)) ? DockStyle.Fill : DockStyle.None;
		}
	}
}
