/*
 * Replaces a form's cursor with the wait cursor and puts the saved cursor back on RestoreCursor or
 * Dispose, so a using block also restores it when an exception leaves the block.
 */
using System;
using System.Windows.Forms;

namespace TVClockDesigner
{
	internal class WaitCursorHelper : IDisposable
	{
		public WaitCursorHelper(Form form)
		{
			this.form = form;
		}

		public void ShowWaitCursor()
		{
			// A second call is ignored so the saved cursor stays the one the form had before.
			if (origCursor != null)
				return;
			origCursor = form.Cursor;
			form.Cursor = Cursors.WaitCursor;
		}

		public void RestoreCursor()
		{
			if (origCursor != null)
			{
				form.Cursor = origCursor;
				origCursor = null;
			}
		}

		#region Finalizing and disposing

		~WaitCursorHelper()
		{
			Dispose(false);
		}
		
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual void Dispose(bool disposing)
		{
			if (_disposed)
				return;
			if (disposing)
			{
				// Restoring only on the explicit Dispose path keeps the finalizer from touching
				// the form.
				RestoreCursor();
			}
			_disposed = true;
		}

		#endregion

		private Form form;
		private Cursor origCursor;
		private bool _disposed;
	}

	internal class AutoWaitCursor : WaitCursorHelper
	{
		public AutoWaitCursor(Form form)
			: base(form)
		{
			// Shows the wait cursor at construction, so a using statement covers exactly its
			// block.
			ShowWaitCursor();
		}
	}
}
