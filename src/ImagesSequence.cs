using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace TVClockDesigner
{
  /// <summary>
  /// Набор одинаковых по размеру изображений.
  /// </summary>
  class ImagesSequence : IDisposable
  {
    /// <summary>
    /// Создание пустого набора изображений.
    /// </summary>
    /// <param name="cImages">Количество изображений.</param>
    public ImagesSequence(int cImages)
    {
      // All slots start empty, and the size stays 0x0 until the first image is set.
      _images = new Bitmap[cImages];
      for (int i = 0; i < _images.Length; ++i)
      {
        _images[i] = null;
      }
    }
    /// <summary>
    /// Деструктор.
    /// </summary>
    ~ImagesSequence()
    {
      // The finalizer passes false, so the bitmaps are left to their own finalizers.
      Dispose(false);
    }
    /// <summary>
    /// Количество изображений в наборе.
    /// </summary>
    public int ImagesCount
    {
      get { return _images.Length; }
    }
    /// <summary>
    /// Количество изображений в наборе, для которых загружены данные.
    /// </summary>
    public int LoadedImagesCount
    {
      get { return _cLoadedImages; }
    }
    /// <summary>
    /// Ширина одного изображения.
    /// </summary>
    public int ImageWidth
    {
      get { return _imageWidth; }
    }
    /// <summary>
    /// Высота одного изображения.
    /// </summary>
    public int ImageHeight
    {
      get { return _imageHeight; }
    }
    /// <summary>
    /// Событие об изменении набора изображений.
    /// </summary>
    public event EventHandler Changed;
    /// <summary>
    /// Событие об изменении размера изображений.
    /// </summary>
    public event EventHandler SizeChanged;
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    protected virtual void Dispose(bool disposing)
    {
      if (_disposed == false)
      {
        if (disposing)
        {
          if (_images != null)
          {
            for (int i = 0; i < _images.Length; ++i)
            {
              try
              {
                if (_images[i] != null)
                {
                  _images[i].Dispose();
                }
              }
              catch
              {
              }
            }
          }
        }
        // Marked disposed on the finalizer path too, so a later Dispose does nothing.
        _disposed = true;
      }
    }

    /// <summary>
    /// Получение изображения по номеру.
    /// </summary>
    /// <param name="position">Номер изображения.</param>
    public Bitmap getImage(int position)
    {
      return _images[position];
    }
    /// <summary>
    /// Установка изображения в позицию.
    /// </summary>
    /// <param name="position">Номер позиции.</param>
    /// <param name="image">Изображение для сохранения в указанную позицию.</param>
    /// <returns>
    /// true - если позиция изменена.
    /// false - если указанное изображение не подошло по размерам.
    /// </returns>
    public bool setImage(int position, Bitmap image)
    {
      if (image == null)
      {
        return false;
      }
      bool bSizeChanged = false;
      // The first image fixes the size for the whole set.
      if (_imageWidth == 0 || _imageHeight == 0)
      {
        _imageWidth = image.Width;
        _imageHeight = image.Height;
        bSizeChanged = true;
      }
      else if (_imageWidth != image.Width || _imageHeight != image.Height)
      {
        return false;
      }
      // The count rises only when an empty slot is filled.
      if (_images[position] == null)
      {
        ++(_cLoadedImages);
      }
      else if (_images[position] != image)
      {
        try
        {
          _images[position].Dispose();
        }
        catch
        {
        }
      }
      // The sequence now owns the bitmap and disposes it on replace, clear or Dispose, so callers
      // must not dispose it.
      _images[position] = image;
      if (bSizeChanged && SizeChanged != null)
      {
        SizeChanged(this, null);
      }
      if (Changed != null)
      {
        Changed(this, null);
      }
      return true;
    }
    /// <summary>
    /// Очищение указанной позиции.
    /// </summary>
    /// <param name="position">Позиция.</param>
    public void clearImage(int position)
    {
      if (_images[position] != null)
      {
        --(_cLoadedImages);
        try
        {
          _images[position].Dispose();
        }
        catch
        {
        }
        _images[position] = null;
        // Clearing the last image resets the size to 0x0, so the next image may have any size.
        if (_cLoadedImages <= 0)
        {
          _imageWidth = _imageHeight = 0;
          if (SizeChanged != null)
          {
            SizeChanged(this, null);
          }
        }
        if (Changed != null)
        {
          Changed(this, null);
        }
      }
    }
    /// <summary>
    /// Очистка всех хранимых изображений.
    /// </summary>
    public void clearAllImages()
    {
      // No event is raised when nothing is loaded.
      if (_cLoadedImages > 0)
      {
        disposeAllImages();
        if (SizeChanged != null)
        {
          SizeChanged(this, null);
        }
        if (Changed != null)
        {
          Changed(this, null);
        }
      }
    }

    /// <summary>
    /// Чтение данных из потока.
    /// </summary>
    /// <param name="reader">Поток.</param>
    /// <param name="width">Ширина одного изображения.</param>
    /// <param name="height">Высота одного изображения.</param>
    /// <param name="dataSize">Размер занимаемых данных.</param>
    public void load(BinaryReader reader, int width, int height, int dataSize)
    {
      List<Bitmap> images = new List<Bitmap>();
      try
      {
        // Each record is a four-byte tag and a four-byte length before cSize bytes.
        for (int readed = 0; readed < dataSize; )
        {
          long startPos = reader.BaseStream.Position;
          if (reader.ReadFourcc() != Fourcc.Image)
          {
            // A tag that is not an image is left unread for the caller.
            reader.BaseStream.Seek(startPos, SeekOrigin.Begin);
            break;
          }
          int cSize = reader.ReadInt32();
          startPos = reader.BaseStream.Position;
          try
          {
            byte[] encoded = reader.ReadBytes(cSize);
            images.Add(ImageUtils.decodeWithRLE(encoded, width, height));
          }
          finally
          {
            // Moves past the chunk even if decoding throws, counting from the byte after the
            // length.
            reader.BaseStream.Position = startPos + cSize;
          }
          readed += 8 + cSize;
        }
        // The stream must hold exactly one image per slot; otherwise the current images are kept.
        if (_images.Length != images.Count)
        {
          throw new Exception("Invalid images count.");
        }
        disposeAllImages();
        _images = images.ToArray();
        _imageWidth = width;
        _imageHeight = height;
        _cLoadedImages = _images.Length;
      }
      catch
      {
        // On failure the new bitmaps are disposed and the exception rethrown, leaving the previous
        // images in place.
        foreach (Bitmap bitmap in images)
        {
          try
          {
            bitmap.Dispose();
          }
          catch
          {
          }
        }
        throw;
      }
    }
    /// <summary>
    /// Запись данных в поток.
    /// </summary>
    /// <param name="writer">Поток.</param>
    public void save(BinaryWriter writer)
    {
      // Nothing is written unless every slot is filled.
      if (_cLoadedImages != _images.Length)
      {
        return;
      }
      // One buffer serves every image since all share one size.
      byte[] encoded = new byte[4 * _images[0].Width * _images[0].Height]; // Данные в формате ARGB.
      Rectangle bitmapRect = new Rectangle(0, 0, _images[0].Width, _images[0].Height);
      for (int i = 0; i < _images.Length; ++i)
      {
        // Each image goes in its own chunk under the tag that load expects.
        using (RiffChunkInfo.CreateChunk(writer, Fourcc.Image, null))
        {
          // Locked as 32bpp ARGB whatever the source format; such rows need no padding, so
          // width*height*4 bytes cover the image.
          System.Drawing.Imaging.BitmapData bitmap = _images[i].LockBits(bitmapRect, System.Drawing.Imaging.ImageLockMode.ReadOnly,
            System.Drawing.Imaging.PixelFormat.Format32bppArgb);
          try
          {
            System.Runtime.InteropServices.Marshal.Copy(bitmap.Scan0, encoded, 0, encoded.Length);
          }
          finally
          {
            _images[i].UnlockBits(bitmap);
          }
          ImageUtils.encodeWithRLE(encoded, writer);
        }
      }
    }

    /// <summary>
    /// Освободить все загруженные данные.
    /// </summary>
    private void disposeAllImages()
    {
      // Resets size and count but keeps the number of slots.
      _imageWidth = _imageHeight = _cLoadedImages = 0;
      for (int i = 0; i < _images.Length; ++i)
      {
        if (_images[i] != null)
        {
          try
          {
            _images[i].Dispose();
          }
          catch
          {
          }
          _images[i] = null;
        }
      }
    }

    private int _cLoadedImages;     // Количество слитов, для которых загружены данные.
    private Bitmap[] _images;       // Набор слитов.
    private bool _disposed;         // Флаг того, что элемент освобождён.
    private int _imageWidth;        // Ширина одного изображения.
    private int _imageHeight;       // Высота одного изображения.
  }
}
