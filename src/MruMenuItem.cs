using System;
using System.Windows.Forms;

namespace TVClockDesigner
{
  /// <summary>
  /// Пункт в меню открытия последнего открывавшегося файла.
  /// </summary>
  internal class MruMenuItem : ToolStripMenuItem
  {
    /// <summary>
    /// Конструктор пункта меню.
    /// </summary>
    public MruMenuItem()
    {
      // An empty path rather than null, so Filename is always a string on this item.
      Filename = "";
    }

    /// <summary>
    /// Конструктор пункта меню, открывающего последний открывавшся файл.
    /// </summary>
    /// <param name="filename">Имя файла.</param>
    /// <param name="text">Название файла.</param>
    /// <param name="onClick">Обработчик события нажатия на пункт.</param>
    public MruMenuItem(string filename, string text, EventHandler onClick)
      : base(text, null, onClick)
    {
      // The path is kept apart from the text shown in the menu.
      Filename = filename;
    }

    /// <summary>
    /// Свойство, хранящее путь до файла.
    /// </summary>
    public string Filename { get; set; }
  }
}
