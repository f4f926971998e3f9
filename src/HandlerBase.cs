/*
 * Tracks the sources a handler is attached to, so that each one is hooked once and unhooked on
 * disposal. Init calls OnInit and records the source only when the handler is not disposed, the
 * source is non-null and it is not already present; Release calls OnRelease and drops the source.
 * After Dispose, Init and Release do nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace EnChartPresentation
{
	public abstract class HandlerBase : IChartHandler
	{
		public HandlerBase()
		{
			this.isDisposed = false;
			this.isSyncMode = false;
			this.sources = new List<object>();
		}

		protected abstract void OnInit(object source);

		protected abstract void OnRelease(object source);

		private void ReleaseManaged()
		{
			// Each source is detached before the list is cleared, since Release does nothing
			// afterwards.
			foreach (object source in this.sources)
			{
				// Passing false leaves the list unchanged while it is being enumerated, because
				// removing items inside the foreach would throw.
				this.Release(source, false);
			}
			this.ReleaseSources();
		}

		private void ReleaseSources()
		{
			this.sources.Clear();
			this.isDisposed = true;
		}

		public virtual bool IsSyncMode
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.isSyncMode;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.isSyncMode = value;
			}
		}

		public virtual void Init(object source)
		{
			if (this.isDisposed || source == null)
			{
				return;
			}
			if (this.sources.Contains(source))
			{
				return;
			}
			// OnInit runs before the source is recorded, so if it throws, the source is not added
			// and a later Init tries again.
			this.OnInit(source);
			this.sources.Add(source);
		}

		private void Release(object source, [MarshalAs(UnmanagedType.U1)] bool isRemoved)
		{
			this.OnRelease(source);
			if (isRemoved)
			{
				this.sources.Remove(source);
			}
		}

		public virtual void Release(object source)
		{
			if (!this.isDisposed && source != null)
			{
				this.Release(source, true);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseManaged();
			}
			else
			{
				// Dispose(false) only clears the list and sets isDisposed, without calling
				// OnRelease for any source.
				this.ReleaseSources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected List<object> sources;

		protected bool isDisposed;

		protected bool isSyncMode;
	}
}
