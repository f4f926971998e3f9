/*
 * Editing operations on one EncLayer, each reading the layer's native pointer afresh and returning
 * false or null when that pointer is null. Select tests a screen point against the native layer.
 * RemovePoint first selects at the point and calls Module1.bpx only if that succeeds, while Remove
 * and End call Module1.bpy and Module1.bpz on the current state.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using _iencx;
using CLRLiteC;

namespace EnChartPresentation
{
	public partial class EncLayerEditor : IChartLayerEditor
	{
		public EncLayerEditor(EncLayer layer)
		{
			this.m_layer = layer;
		}

		/// <summary>
		/// Selects the object with a point nearest the screen point.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool Select(Point target)
		{
			if (this.m_layer.NativeLayer() == null)
			{
				return false;
			}
			return util.NativeSelect(this.m_layer.NativeLayer(), (float)target.X, (float)target.Y) == 1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool RemovePoint(Point target)
		{
			if (this.m_layer.NativeLayer() == null)
			{
				return false;
			}
			if (!this.Select(target))
			{
				return false;
			}
			return global::Module1.bpx(this.m_layer.NativeLayer()) == 1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool Remove()
		{
			if (this.m_layer.NativeLayer() == null)
			{
				return false;
			}
			return global::Module1.bpy(this.m_layer.NativeLayer()) == 1;
		}

		public virtual unsafe IChartObjectInfo End()
		{
			if (this.m_layer.NativeLayer() == null)
			{
				return null;
			}
			// The returned pointer is wrapped as is; a null pointer yields an info whose ID is
			// uint.MaxValue and whose Type is ObjType.None.
			void* obj = global::Module1.bpz(this.m_layer.NativeLayer());
			return new EncObjectInfo((IEncLayerObj*)obj);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		internal EncLayer m_layer;
	}
}
