using System;
using System.Drawing;

namespace TVClockDesigner
{
  /// <summary>
  /// Класс, представляющий вывод элемента проекта.
  /// </summary>
  abstract class GraphicProjectComponent : ProjectComponentBase
  {
    /// <summary>
    /// Координата левого верхнего угла.
    /// </summary>
    public abstract int Left { get; set; }
    /// <summary>
    /// Координата левого верхнего угла.
    /// </summary>
    public abstract int Top { get; set; }
    /// <summary>
    /// Ширина элемента проекта.
    /// </summary>
    public abstract int Width { get; }
    /// <summary>
    /// Высота элемента проекта.
    /// </summary>
    public abstract int Height { get; }
    /// <summary>
    /// Квадрат области вывода компонента проекта.
    /// </summary>
    public Rectangle Rect
    {
      // Built anew on each get, so changing the returned rectangle does not move the component.
      get { return new Rectangle(Left, Top, Width, Height); }
    }
    /// <summary>
    /// Рисование компонента проекта.
    /// </summary>
    /// <param name="graphics">Контекст для отрисовки.</param>
    /// <param name="dateTime">Время, для которого рисуются компоненты.</param>
    public abstract void draw(Graphics graphics, DateTime dateTime);
    /// <summary>
    /// Рисование компонента проекта в предпросмотре.
    /// </summary>
    /// <param name="graphics">Контекст для отрисовки.</param>
    public abstract void drawPreview(Graphics graphics);
  }
}
