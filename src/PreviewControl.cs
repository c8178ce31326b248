/*
 * Shows a project's components over a checkerboard and lets the user drag the active ones with the
 * mouse. Setting Project subscribes to its size changes and calls UpdateProject, which sizes the
 * control to the project and rebuilds two bitmaps: a fixed checkerboard background and an
 * off-screen drawing surface. Each paint copies the background into the drawing bitmap and adds
 * component boxes and the selection frame. It then adds the selected component's preview when
 * stopped, or each active component's live drawing when running, and copies the result to the
 * screen. A 10 ms timer throttles repaints to about 25 frames a second and, while running, also
 * calls onTick on every component.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TVClockDesigner
{
  /// <summary>Controllo utilizzato nella preview delle decorazioni</summary>
  internal class PreviewControl : UserControl
  {
    private IContainer components;
    private Timer _timer;

    /// <summary>
    /// Side of one checkerboard cell, in pixels.
    /// </summary>
    private int _backgroundCellSize = 8;
    private Bitmap _drawingBitmap;
    private Bitmap _backgroundBitmap;
    /// <summary>
    /// Drag state, set by trySelectComponent on mouse down; moveSelectedComponent adds the mouse
    /// offset since then to the component's starting position.
    /// </summary>
    private bool _bDragging;
    private int _startMouseX;
    private int _startMouseY;
    private int _startComponentX;
    private int _startComponentY;
    /// <summary>
    /// Kept as uint so that subtracting it from a later tick still gives the elapsed time after
    /// Environment.TickCount wraps around.
    /// </summary>
    private uint _lastUpdateTick;
    private Project _project;
    private bool _isRunning;

    private SolidBrush _textBrush = new SolidBrush(Color.Black);
    /// <summary>
    /// Alpha 150 makes the component boxes translucent, so the checkerboard shows through them.
    /// </summary>
    private SolidBrush _componentBackgroundBrush = new SolidBrush(Color.FromArgb(150, Color.Gray));
    private SolidBrush _darkChessBrush = new SolidBrush(Color.DarkGray);
    private SolidBrush _lightChessBrush = new SolidBrush(Color.LightGray);

    /// <summary>Costruttore</summary>
    public PreviewControl()
    {
      InitializeComponent();
    }
    /// <summary>Progetto associato al controllo</summary>
    public Project Project
    {
      get { return _project; }
      set
      {
        // Assigning the same project does nothing; the old project is unsubscribed so its size
        // changes no longer rebuild this control's bitmaps.
        if (_project != value)
        {
          if (_project != null)
            _project.SizeChanged -= _project_SizeChanged;
          _project = value;

          // Both bitmaps are released so UpdateProject builds them at the new project's size. With
          // a null project they stay null, and OnPaint draws nothing.
          if (_drawingBitmap != null)
            _drawingBitmap.Dispose();
          if (_backgroundBitmap != null)
            _backgroundBitmap.Dispose();
          _drawingBitmap = null;
          _backgroundBitmap = null;

          if (_project != null)
          {
            _project.SizeChanged += _project_SizeChanged;
            UpdateProject();
          }
        }
      }
    }



    /// <summary>vero se il componente è in fase di anteprima</summary>
    public bool IsRunning { get { return _isRunning; } }

    #region Gestione eventi base
    /// <summary>Gestisce l'evento OnLoad</summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // The timer starts on load and keeps repainting even when the preview is stopped, so
      // selection and dragging show up immediately.
      _timer.Start();
    }
    /// <summary>Eventi OnPaintBackground</summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
      // With a project, OnPaint covers the whole area with the drawing bitmap, so skipping the
      // erase avoids a flash of background color.
      if (_project == null)
        base.OnPaintBackground(e);
    }
    #endregion

    #region Aggiornamento bitmap
    /// <summary>Aggiorna la bitmap in base alla dimensione del progetto</summary>
    public void UpdateProject()
    {
      if (_project != null)
      {
        try
        {
          // The control matches the project size, so bitmap pixels map one to one onto the client
          // area.
          Size = new Size(_project.Width, _project.Height);
          if (_drawingBitmap != null)
          {
            try { _drawingBitmap.Dispose(); }
            catch { }
          }
          if (_backgroundBitmap != null)
          {
            try { _backgroundBitmap.Dispose(); }
            catch { }
          }
            
          _drawingBitmap = new Bitmap(_project.Width, _project.Height);
          _backgroundBitmap = new Bitmap(_project.Width, _project.Height);

          // This is ceiling division. The bitmap clips the last cell.
          int nCellRow = _project.Width / _backgroundCellSize;
          if (_project.Width > _backgroundCellSize * nCellRow)
            nCellRow++;

          int nCellCol = _project.Height / _backgroundCellSize;
          if (_project.Height > _backgroundCellSize * nCellCol)
            nCellCol++;

          // Draw a chess board on the background
          using (Graphics graphics = Graphics.FromImage(_backgroundBitmap))
          {
            using (SolidBrush darkChessBrush = new SolidBrush(Color.DarkGray))
            {
              using (SolidBrush lightChessBrush = new SolidBrush(Color.White))
              {
                // col runs across the width and row down the height. With a width of 100 and
                // 8-pixel cells, 100 / 8 = 12 and 96 < 100, so there are 13 columns, and the last
                // one is 4 pixels wide.
                for (int col = 0; col < nCellRow; col++)
                {
                  for (int row = 0; row < nCellCol; row++)
                  {
                    // Cells whose column and row have the same parity are dark: (0,0) and (1,1)
                    // are dark, while (1,0) and (0,1) are light.
                    if (col % 2 == row % 2)
                      graphics.FillRectangle(darkChessBrush, col * _backgroundCellSize, row * _backgroundCellSize, _backgroundCellSize, _backgroundCellSize);
                    else
                      graphics.FillRectangle(lightChessBrush, col * _backgroundCellSize, row * _backgroundCellSize, _backgroundCellSize, _backgroundCellSize);
                  }
                }
              }
            }
          }
        }
        catch
        { }
      }
    }
    #endregion

    #region Preview
    /// <summary>Avvia la preview dell'orologio</summary>
    public void Start()
    {
      // The flag is set before the components are notified, and every component gets onStart,
      // graphic or not.
      _isRunning = true;
      if (_project != null)
      {
        for (int i = 0; i < _project.ComponentsCount; i++)
          _project[i].onStart();
      }
    }
    /// <summary>Stoppa la preview dell'orologio</summary>
    public void Stop()
    {
      _isRunning = false;
      if (_project != null)
      {
        for (int i = 0; i < _project.ComponentsCount; i++)
          _project[i].onStop();
      }
    }
    #endregion

    #region Paint e related
    /// <summary>Gestisce l'evento Paint</summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      if (_project != null)
      {
        try
        {
          if (_project != null)
          {
            using (Graphics graphics = Graphics.FromImage(_drawingBitmap))
            {
              // Each frame starts from a fresh copy of the checkerboard, which erases everything
              // drawn in the previous frame.
              ImageUtils.DrawImage(graphics, 0, 0, _backgroundBitmap);

              // Draw components
              for (int i = 0; i < _project.ComponentsCount; i++)
              {
                GraphicProjectComponent graphicComponent = _project[i] as GraphicProjectComponent;
                if (graphicComponent != null && graphicComponent.IsActive)
                {
                  graphics.FillRectangle(_componentBackgroundBrush, graphicComponent.Left, graphicComponent.Top, graphicComponent.Width, graphicComponent.Height);
                  // The name is inset 5 pixels on each side of the component box.
                  graphics.DrawString(graphicComponent.Name, DefaultFont, _textBrush, new Rectangle(graphicComponent.Left + 5, graphicComponent.Top + 5, graphicComponent.Width - 10, graphicComponent.Height - 10));
                }
              }

              // Show selected component
              if (_project.SelectedComponent != -1)
              {
                GraphicProjectComponent graphicComponent = _project[_project.SelectedComponent] as GraphicProjectComponent;
                if (graphicComponent != null)
                {
                  if (graphicComponent.IsActive)
                  {
                    int iBorderWitdth = 3;
                    Rectangle rect = graphicComponent.Rect;
                    ControlPaint.DrawSelectionFrame(graphics, true, rect, Rectangle.Inflate(rect, -iBorderWitdth, -iBorderWitdth), Color.Black);
                  }
                  // Do not draw component in preview over the currently active
                  if (!_isRunning)
                    graphicComponent.drawPreview(graphics);
                }
              }


              // Execute the tick
              if (_isRunning)
              {
                // One timestamp is shared by all components, so they all show the same instant.
                DateTime now = DateTime.Now;
                for (int i = 0; i < _project.ComponentsCount; i++)
                {
                  GraphicProjectComponent graphicComponent = _project[i] as GraphicProjectComponent;
                  if (graphicComponent != null && graphicComponent.IsActive)
                    graphicComponent.draw(graphics, now);
                }
              }
            }
          }
          // Any exception in painting is swallowed, so a failing frame is simply skipped.
          ImageUtils.DrawImage(e.Graphics, 0, 0, _drawingBitmap);
        }
        catch
        { }
      }
    }
    #endregion

    #region Gestione Eventi

    private void _project_SizeChanged(object sender, EventArgs e)
    {
      UpdateProject();
    }

    /// <summary>Gestisce il timer principale di aggiornamento della preview</summary>
    private void _timer_Tick(object sender, EventArgs e)
    {
      uint tick = (uint)Environment.TickCount;
      // 1000 / 25 = 40 ms. The timer fires every 10 ms, so roughly every fourth tick gets through.
      if ((tick - _lastUpdateTick) < 1000 / 25)	//25 FPS
        return;

      if (_project != null)
      {
        // Update paints right away, so each frame is drawn before the components receive onTick.
        this.Invalidate();
        this.Update();
        try
        {
          if (_isRunning)
          {
            DateTime now = DateTime.Now;
            for (int i = 0; i < _project.ComponentsCount; i++)
              _project[i].onTick(now);
          }
        }
        catch
        { }
      }

      _lastUpdateTick = tick;
    }
    #endregion

    #region Funzioni di utilità per la gestione del mouse
    private void PreviewControl_MouseDown(object sender, MouseEventArgs e)
    {
      if (_project == null)
        return;
      // The selected component is tested first, so a click on it keeps it even where other
      // components overlap it.
      if (_project.SelectedComponent != -1 && trySelectComponent(_project.SelectedComponent, e.X, e.Y))
        return;

      // Components are tested from the last index down, so the highest index, which is drawn last
      // and so on top, wins.
      for (int i = _project.ComponentsCount - 1; i >= 0; i--)
        if (trySelectComponent(i, e.X, e.Y))
          return;

      // Previous selected component does not catch the mouse event, so deselect it
      _project.SelectedComponent = -1;
    }

    private void PreviewControl_MouseUp(object sender, MouseEventArgs e)
    {
      if (_bDragging)
      {
        moveSelectedComponent(e.X, e.Y);
        _bDragging = false;
      }
    }

    private void PreviewControl_MouseMove(object sender, MouseEventArgs e)
    {
      if (_bDragging)
        moveSelectedComponent(e.X, e.Y);
    }

    private bool trySelectComponent(int index, int mouseX, int mouseY)
    {
      GraphicProjectComponent component = _project[index] as GraphicProjectComponent;
      // The hit test includes the right and bottom edges.
      if (component != null && component.IsActive &&
        component.Left <= mouseX && component.Left + component.Width >= mouseX && 
        component.Top <= mouseY && component.Top + component.Height >= mouseY)
      {
        this._startMouseX = mouseX;
        this._startMouseY = mouseY;
        this._startComponentX = component.Left;
        this._startComponentY = component.Top;
        _project.SelectedComponent = index;
        _bDragging = true;
        return true;
      }
      return false;
    }

    private void moveSelectedComponent(int mouseX, int mouseY)
    {
      if (_project.SelectedComponent == -1)
        return;
      GraphicProjectComponent component = _project[_project.SelectedComponent] as GraphicProjectComponent;
      if (component == null)
        return;

      // Example: a component at left 10 pressed at x 50 and dragged to x 70 ends at left 30.
      int left = _startComponentX + mouseX - _startMouseX;
      int top = _startComponentY + mouseY - _startMouseY;

      // The right and bottom limits are checked before zero, so a component larger than the
      // project ends up at 0.
      if (left + component.Width > _project.Width)
        left = _project.Width - component.Width;
      if (left < 0)
        left = 0;
      if (top + component.Height > _project.Height)
        top = _project.Height - component.Height;
      if (top < 0)
        top = 0;

      component.Left = left;
      component.Top = top;
    }
    #endregion

    #region IDisposable Members
    /// <summary>Dispose</summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        _lightChessBrush.Dispose();
        _textBrush.Dispose();
        _darkChessBrush.Dispose();
        if (_drawingBitmap != null)
          _drawingBitmap.Dispose();
        _componentBackgroundBrush.Dispose();
        if (_backgroundBitmap != null)
          _backgroundBitmap.Dispose();
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Codice generato da Windows Form Designer
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._timer = new System.Windows.Forms.Timer(this.components);
      this.SuspendLayout();
			// 
			// _timer
			// 
      this._timer.Interval = 10;
      this._timer.Tick += new System.EventHandler(this._timer_Tick);
			// 
			// PreviewControl
			// 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "PreviewControl";
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PreviewControl_MouseDown);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PreviewControl_MouseMove);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PreviewControl_MouseUp);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
