using System.Drawing;

using TVClockDesigner.Resources;

namespace TVClockDesigner
{
  /// <summary>Rappresenta il mese con immagini di periferica</summary>
  internal class MonthInfo : FixedComponent
  {
    /// <summary>Costruttore</summary>
    public MonthInfo()
      : base(12)
    { }

    /// <summary>Immagine di anteprima da assegnare nell'editor</summary>
    public override string getImageDescription(int nImage)
    {
      // The index is the zero-based month, from 0 for January to 11 for December. This matches
      // draw, which picks image Month - 1.
      switch (nImage)
      {
        case  0: return Strings.January;
        case  1: return Strings.February;
        case  2: return Strings.March;
        case  3: return Strings.April;
        case  4: return Strings.May;
        case  5: return Strings.June;
        case  6: return Strings.July;
        case  7: return Strings.August;
        case  8: return Strings.September;
        case  9: return Strings.October;
        case 10: return Strings.November;
        case 11: return Strings.December;
      }
      // An index outside 0..11 has no month, so the description is null.
      return null;
    }
    /// <summary>Nome del componente</summary>
    public override string Name { get { return Strings.MonthInfo; } }

    /// <summary>Tag RIFF utilizzato nel file del progetto</summary>
    public override Fourcc RIFFHeader { get { return Fourcc.Month; } }

    /// <summary>Esegue il disegno del componente e di tutte le sue risorse</summary>
    public override void draw(Graphics graphics, System.DateTime dateTime)
    {
      //verifica se il numero di immagini è corretto
      if (this.ImagesSequence.LoadedImagesCount != this.ImagesSequence.ImagesCount)
        return;

      //esegue il disegno di immagine
      graphics.DrawImage(ImagesSequence.getImage(dateTime.Month - 1), Left, Top, ImagesSequence.ImageWidth, ImagesSequence.ImageHeight);
    }
  }
}
