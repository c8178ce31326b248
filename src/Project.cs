using System;
using System.Collections.Generic;
using System.IO;
using SoftLab.DirectSound;

namespace TVClockDesigner
{
	/// <summary>
	/// The clock face being designed: its size and its components, one of each kind in drawing
	/// order, so later ones are drawn on top. The file is a RIFF form of type MainHeader holding a
	/// Format chunk with the width and height, then one chunk per initialized component under its
	/// RIFFHeader.
	/// </summary>
	internal class Project
	{
		private List<ProjectComponentBase> _components;
		private int _width = 720;
		private int _height = 576;
		private int _selectedComponent = -1;
		private bool _isModified;

		public Project(Device soundDevice)
		{
			SoundDevice = soundDevice;
			_components = createComponents();
		}

		public Device SoundDevice { get; set; }

		public string FileDialogDirectory { get; set; }

		public event EventHandler ProjectModified;
		public event EventHandler SizeChanged;
		public event EventHandler SelectedComponentChanged;

		public bool IsModified
		{
			get { return _isModified; }
			set
			{
				_isModified = value;
				if (ProjectModified != null)
					ProjectModified(this, EventArgs.Empty);
			}
		}

		public int Width
		{
			get { return _width; }
		}

		public int Height
		{
			get { return _height; }
		}

		public int ComponentsCount
		{
			get { return _components.Count; }
		}

		public ProjectComponentBase this[int index]
		{
			get { return _components[index]; }
		}

		/// <summary>
		/// -1 means that nothing is selected.
		/// </summary>
		public int SelectedComponent
		{
			get { return _selectedComponent; }
			set
			{
				if (_selectedComponent != value)
				{
					_selectedComponent = value;
					if (SelectedComponentChanged != null)
						SelectedComponentChanged(this, EventArgs.Empty);
				}
			}
		}

		public void create(int width, int height)
		{
			replaceComponents(createComponents(), width, height);
		}

		public void setSize(int width, int height)
		{
			_width = width;
			_height = height;
			IsModified = true;
			if (SizeChanged != null)
				SizeChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Reads into new components, so a file that fails leaves the current project as it was.
		/// </summary>
		public void load(string fileName)
		{
			List<ProjectComponentBase> components = createComponents();
			try
			{
				int width, height;
				using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
				using (RiffChunkInfo riff = RiffChunkInfo.ReadChunk(reader, Fourcc.RIFF, Fourcc.MainHeader))
				{
					using (RiffChunkInfo format = RiffChunkInfo.ReadChunk(reader, Fourcc.Format))
					{
						width = reader.ReadInt32();
						height = reader.ReadInt32();
					}
					if (width <= 0 || height <= 0)
						throw new Exception("Invalid project size.");
					while (reader.BaseStream.Position < riff.Offset + riff.Size)
					{
						using (RiffChunkInfo chunk = RiffChunkInfo.ReadChunk(reader, null))
						{
							ProjectComponentBase component = components.Find(c => c.RIFFHeader == chunk.Id);
							if (component == null)
								throw new Exception("Unknown RIFF header.");
							component.load(reader, (int)chunk.Size);
						}
					}
				}
				replaceComponents(components, width, height);
			}
			catch
			{
				foreach (ProjectComponentBase component in components)
					component.Dispose();
				throw;
			}
		}

		public void save(string fileName)
		{
			using (BinaryWriter writer = new BinaryWriter(new FileStream(fileName, FileMode.Create, FileAccess.Write)))
			using (RiffChunkInfo.CreateChunk(writer, Fourcc.RIFF, Fourcc.MainHeader))
			{
				using (RiffChunkInfo.CreateChunk(writer, Fourcc.Format))
				{
					writer.Write(_width);
					writer.Write(_height);
				}
				foreach (ProjectComponentBase component in _components)
				{
					if (component.State == ProjectComponentState.Initialized)
					{
						using (RiffChunkInfo.CreateChunk(writer, component.RIFFHeader))
						{
							component.save(writer);
						}
					}
				}
			}
			_isModified = false;
		}

		/// <summary>
		/// An imported file has the layout of a project file; the project it gives is not saved yet.
		/// </summary>
		public void import(string fileName)
		{
			load(fileName);
			IsModified = true;
		}

		public bool isPartiallyInitalized()
		{
			return _components.Exists(c => c.State == ProjectComponentState.PartiallyInitialized);
		}

		public void UpdateSounds()
		{
			foreach (ProjectComponentBase component in _components)
			{
				SoundComponent sound = component as SoundComponent;
				if (sound != null)
					sound.UpdateSounds(SoundDevice);
			}
		}

		private static List<ProjectComponentBase> createComponents()
		{
			return new List<ProjectComponentBase>
			{
				new Background(),
				new DayInfo(),
				new DayOfWeekInfo(),
				new MonthInfo(),
				new YearInfo(),
				new DigitalClock(),
				new ClockHand(ClockHandType.HoursHand),
				new ClockHand(ClockHandType.MinutesHand),
				new ClockHand(ClockHandType.SecondsHand),
				new SoundComponent()
			};
		}

		/// <summary>
		/// The new components take the old ones' place, with nothing selected and nothing modified.
		/// </summary>
		private void replaceComponents(List<ProjectComponentBase> components, int width, int height)
		{
			SelectedComponent = -1;
			foreach (ProjectComponentBase component in _components)
				component.Dispose();
			_components = components;
			_width = width;
			_height = height;
			_isModified = false;
			if (SizeChanged != null)
				SizeChanged(this, EventArgs.Empty);
		}
	}
}
