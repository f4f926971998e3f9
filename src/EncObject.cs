/*
 * Base for chart objects that carry their own paint, owner id, draw order and show/select flags,
 * and turn them into a native object on a layer. A subclass's Build packs its own fields into
 * point and value arrays and calls BuildNative, which sends them with this shared state and stores
 * the returned native object and the id the engine assigns. The defaults mark the object as
 * unbuilt and unowned: id and owner are uint.MaxValue and order is -1.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using _iencx;
using CLRLiteC;

namespace EnChartPresentation
{
	/// <summary>海图对象</summary>
	/// <remarks>对象可以显示在海图上。
	/// 引擎内置了若干显示对象，能够满足基本的地图显示功能。如果用户的项目需要扩展地图显示，可以继承对象并重载相应虚方法实现。</remarks>
	public abstract class EncObject : IChartObject
	{
		public EncObject()
		{
			this._id = uint.MaxValue;
			this._owner = uint.MaxValue;
			this._order = -1;
			this._isShow = true;
			this._isSelect = false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool Build(EncLayer layer);

		/// <summary>
		/// Builds this object on the layer's native layer with its paint and flags; points are
		/// longitude/latitude pairs. The engine's id is kept, so a later Build replaces the object.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected unsafe bool BuildNative(EncLayer layer, ObjType type, double[] points, double[] values, params string[] texts)
		{
			IEncLayer* native = layer.NativeLayer();
			if (native == null)
			{
				return false;
			}
			_t_color_ color;
			// The paint must already be set, which EncLayer.AddObject ensures through Initialize;
			// the colour struct is a local that exists only for this call.
			IEncLayerObj* obj = util.NativeAddObject(native, this._id, (int)type, this._owner, this._order, this._isShow, this._isSelect, this.paint.ToNativeColor(&color), points, values, texts);
			// m_iObj is overwritten even on failure, so a failed build leaves it null while _id
			// keeps its previous value.
			this.m_iObj = obj;
			if (obj == null)
			{
				return false;
			}
			this._id = global::Module1.brg(obj);
			return true;
		}

		/// <summary>
		/// Longitude/latitude pairs of the points (X = longitude); null for no points.
		/// </summary>
		internal static double[] LonLat(Point[] points)
		{
			if (points == null)
			{
				return null;
			}
			// Each point takes two slots, so three points give a six-element array laid out lon,
			// lat, lon, lat, lon, lat.
			double[] result = new double[points.Length * 2];
			for (int i = 0; i < points.Length; i++)
			{
				result[i * 2] = points[i].X;
				result[i * 2 + 1] = points[i].Y;
			}
			return result;
		}

		private void ReleaseManaged()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SetPaint(EncPaint paint)
		{
			// A null paint is refused and the current paint is kept.
			if (paint == null)
			{
				return false;
			}
			this.paint = paint;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SetOwner(uint id)
		{
			this._owner = id;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SetOwner(IChartObject owner)
		{
			// A null owner resets to uint.MaxValue, the value an unowned object starts with.
			this._owner = (owner != null) ? owner.ID : uint.MaxValue;
			return true;
		}

		public virtual int Order
		{
			get
			{
				return this._order;
			}
			set
			{
				this._order = value;
			}
		}

		public virtual bool IsShow
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this._isShow;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this._isShow = value;
			}
		}

		public virtual bool IsSelect
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this._isSelect;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this._isSelect = value;
			}
		}

		public virtual uint ID
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		internal void Initialize()
		{
			if (this.paint == null)
			{
				this.paint = new EncPaint();
			}
		}

		internal unsafe void* NativeObject()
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

		protected unsafe void* m_iObj;

		internal uint _id;

		internal uint _owner;

		internal int _order;

		internal bool _isShow;

		internal bool _isSelect;

		internal EncPaint paint;
	}
}
