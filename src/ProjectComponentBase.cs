/*
 * Abstract base for a project component: subclasses supply a name, a RIFF four-character code, a
 * properties control and binary load/save, while the base keeps an active flag and a state whose
 * changes raise StateChanged. The start, tick and stop hooks do nothing unless overridden.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TVClockDesigner
{
    abstract class ProjectComponentBase : IDisposable
    {
        public abstract string Name { get; }

        public abstract Fourcc RIFFHeader { get; }

        private ProjectComponentState _state;

        private bool _isActive = true;
        public bool IsActive { get => _isActive; set => _isActive = value; }

        protected bool _disposed;

        #region // Member Functions
        public ProjectComponentBase() { }

        ~ProjectComponentBase()
        {
            // Passes false so overrides can tell finalizer cleanup apart from an explicit Dispose
            // call.
            Dispose(false);
        }

        public ProjectComponentState State
        {
            get => _state;

            protected set
            {
                // StateChanged fires only on an actual change, with null event args.
                if (_state != value)
                {
                    _state = value;

                    if (StateChanged != null)
                        this.StateChanged(this, null);
                }
            }
        }
        public event EventHandler StateChanged;

        public abstract Control createPropertiesControl();

        public abstract void load(BinaryReader reader, int dataSize);

        public abstract void save(BinaryWriter writer);


        public virtual void onStart() { }
        public virtual void onTick(DateTime dateTime) { }
        public virtual void onStop() { }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is skipped because cleanup has already run.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call marks the object disposed; repeated calls do nothing here.
            if (!_disposed)
            {
                _disposed = true;
            }
        }
        #endregion
    }
}
