/*
 * Managed wrapper around a native layer pointer that holds chart objects. Init creates the native
 * layer in the context's layer manager from the stored id, show flag and override flag. Until
 * then, or after Release, the pointer is null, and every object operation returns false,
 * ObjectStatus.None or no editor. Objects are added by having them build themselves against this
 * layer. Removal, selection and visibility calls pass object ids straight to the native layer and
 * read a result of 1 as success.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using _iencx;
using CLRLiteC;

namespace EnChartPresentation
{
	/// <summary>图层</summary>
	/// <remarks>图层用于组织海图上显示的对象，同一图层中的对象可以方便的关联处理，提供图层中的对象查询、新增、修改和删除等操作。</remarks>
	public partial class EncLayer : IChartLayer
	{
		internal unsafe EncLayer(IEncLayer* layer)
		{
			this.m_iLayer = layer;
		}

		public unsafe EncLayer()
		{
			this.m_iLayer = null;
		}

		public EncLayer(uint id, short show)
		{
			this._id = id;
			// Only a show value of exactly 1 makes the layer visible; 0, 2 and -1 all give false.
			this._show = (show == 1);
		}

		private void ReleaseManaged()
		{
		}

		public virtual bool IsOverrideRender
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.isOverrideRender;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.isOverrideRender = value;
			}
		}

		public virtual uint ID
		{
			get
			{
				return this._id;
			}
		}

		/// <summary>
		/// Creates the native layer in the context's layer manager.
		/// </summary>
		public virtual unsafe void Init(EnChartContext context)
		{
			this.m_iLayer = util.NativeAddLayer(context.m_iLayerMng, this._id, this._show, this.isOverrideRender);
		}

		public virtual unsafe void Release(EnChartContext context)
		{
			// A subclass can return false from OnRelease to keep the native layer, and the pointer
			// then stays set.
			if (this.OnRelease())
			{
				util.NativeRemoveLayer(context.m_iLayerMng, this.m_iLayer);
				this.m_iLayer = null;
			}
		}

		/// <summary>
		/// Gives the object its default paint when it has none and builds it on this layer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool AddObject(IChartObject item)
		{
			// The cast throws InvalidCastException for any IChartObject that is not an EncObject.
			EncObject obj = (EncObject)item;
			// Initialize must run before Build, because BuildNative reads the paint to fill the
			// native colour.
			obj.Initialize();
			return obj.Build(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool RemoveObject(uint id)
		{
			if (this.m_iLayer == null)
			{
				return false;
			}
			return util.NativeRemoveObject(this.m_iLayer, id) == 1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool RemovePeriodObject(uint id)
		{
			if (this.m_iLayer == null)
			{
				return false;
			}
			return util.NativeRemovePeriodObject(this.m_iLayer, id) == 1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool SelectClear(uint id, [MarshalAs(UnmanagedType.U1)] bool isAll)
		{
			if (this.m_iLayer == null)
			{
				return false;
			}
			return util.NativeSelectClear(this.m_iLayer, id, isAll) == 1;
		}

		public virtual unsafe ObjectStatus SetShowObject(uint id, [MarshalAs(UnmanagedType.U1)] bool show)
		{
			if (this.m_iLayer == null)
			{
				return ObjectStatus.None;
			}
			return (ObjectStatus)util.NativeSetShowObject(this.m_iLayer, id, show);
		}

		public virtual ObjectStatus SetShowObject(uint id)
		{
			return this.SetShowObject(id, true);
		}

		public virtual unsafe IChartLayerEditor CreateEditor()
		{
			if (this.m_iLayer == null)
			{
				return null;
			}
			// The editor keeps a reference to this layer and reads its pointer on every call, so
			// it sees a later Release.
			return new EncLayerEditor(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool RemoveObject(IChartObject item)
		{
			// Removal goes by the object's ID, and an object that has not been built still carries
			// the default uint.MaxValue.
			return this.RemoveObject(item.ID);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool RemovePeriodObject(IChartObject obj)
		{
			return this.RemovePeriodObject(obj.ID);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SelectClear(uint id)
		{
			return this.SelectClear(id, false);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool AddLabel(EncLabel options)
		{
			return this.AddObject(options);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool RemoveLabel(EncLabel options)
		{
			return this.RemoveObject(options);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool OnRelease()
		{
			return true;
		}

		internal unsafe IEncLayer* NativeLayer()
		{
			return this.m_iLayer;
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

		protected unsafe IEncLayer* m_iLayer;

		internal uint _id;

		internal bool _show;

		internal bool isOverrideRender;
	}
}
