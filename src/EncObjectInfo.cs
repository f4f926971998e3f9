/*
 * Read-only view of a native object pointer, as returned by EncLayerEditor.End. ID and Type are
 * read from the native object on every access through Module1.brg and Module1.brh, and a null
 * pointer gives uint.MaxValue and ObjType.None instead.
 */
using System;
using System.Runtime.InteropServices;
using _iencx;

namespace EnChartPresentation
{
	public class EncObjectInfo : IChartObjectInfo
	{
		private void ReleaseManaged()
		{
		}

		public virtual unsafe uint ID
		{
			get
			{
				if (this.m_iObj == null)
				{
					return uint.MaxValue;
				}
				return global::Module1.brg(this.m_iObj);
			}
		}

		public virtual unsafe ObjType Type
		{
			get
			{
				if (this.m_iObj == null)
				{
					return ObjType.None;
				}
				return (ObjType)global::Module1.brh(this.m_iObj);
			}
		}

		internal unsafe EncObjectInfo(IEncLayerObj* obj)
		{
			this.m_iObj = obj;
		}

		internal unsafe IEncLayerObj* NativeObject()
		{
			return this.m_iObj;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseManaged();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected unsafe IEncLayerObj* m_iObj;
	}
}
