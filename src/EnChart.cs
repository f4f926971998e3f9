/*
 * WPF content control that shows the chart engine's rendered frames. On Loaded, if a Context is
 * bound, it creates an Image child and bitmap, hooks resize, unload and the context's
 * ChartRendered event, and initialises each of the context's handlers on itself. Unloaded undoes
 * those hooks and releases the handlers. Size changes reach the context as whole pixels, and each
 * render copies the native BGRA frame into a WriteableBitmap that is recreated only when the frame
 * size changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CLRLiteC;

namespace EnChartPresentation
{
	/// <summary>海图控件</summary>
	public partial class EnChart : ContentControl, IDisposable
	{
		public EnChart()
		{
			// The delegates are stored once so the same instances can be unsubscribed later; only
			// Loaded is hooked here, and the rest wait until a Context is present.
			this.OnUnloadedHandler = new RoutedEventHandler(this.OnUnloaded);
			this.OnLoadedHandler = new RoutedEventHandler(this.OnLoaded);
			this.OnSizeChangedHandler = new SizeChangedEventHandler(this.OnSizeChanged);
			this.OnRenderHandler = new ChartRenderHandler(this.OnRender);
			base.Loaded += this.OnLoadedHandler;
		}

		private void ReleaseManaged()
		{
			this.ReleaseUnmanaged();
		}

		private void ReleaseUnmanaged()
		{
		}

		public EnChartContext Context
		{
			get
			{
				return (EnChartContext)base.GetValue(EnChart.ContextProperty);
			}
			set
			{
				base.SetValue(EnChart.ContextProperty, value);
			}
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// In the designer, or while no context is bound, nothing is initialised.
			if (DesignerProperties.GetIsInDesignMode(this) || this.Context == null)
			{
				return;
			}
			this.OnInitialize();
			base.SizeChanged += this.OnSizeChangedHandler;
			base.Unloaded += this.OnUnloadedHandler;
			this.Context.ChartRendered += this.OnRenderHandler;
			foreach (IChartHandler chartHandler in this.Context.m_handlers)
			{
				chartHandler.Init(this);
			}
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			// Loaded itself stays subscribed, so loading the control again re-adds these handlers,
			// and OnInitialize then returns early because the Image already exists.
			base.Unloaded -= this.OnUnloadedHandler;
			base.SizeChanged -= this.OnSizeChangedHandler;
			this.Context.ChartRendered -= this.OnRenderHandler;
			foreach (IChartHandler chartHandler in this.Context.m_handlers)
			{
				chartHandler.Release(this);
			}
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (this.Context == null)
			{
				return;
			}
			if (!e.WidthChanged && !e.HeightChanged)
			{
				return;
			}
			// Fractional sizes are truncated: a width of 300.7 becomes 300.
			int width = (int)e.NewSize.Width;
			int height = (int)e.NewSize.Height;
			this.Context.SetChartSize(width, height);
		}

		private void checkAndResizeBuffer(int width, int height)
		{
			// The bitmap is kept when the frame size matches, so most frames reuse it and the
			// Image source is reset only on a size change.
			if (this.mWriteableBitmap != null && this.mWriteableBitmap.PixelWidth == width && this.mWriteableBitmap.PixelHeight == height)
			{
				return;
			}
			// At 96 dpi one bitmap pixel is one device-independent unit; Bgra32 uses 4 bytes a
			// pixel, which matches the stride used in OnRender.
			this.mWriteableBitmap = new WriteableBitmap(width, height, 96.0, 96.0, PixelFormats.Bgra32, null);
			this.contentImage.Source = this.mWriteableBitmap;
		}

		/// <summary>
		/// Copies the engine's rendered frame into the bitmap, resizing it to the frame.
		/// </summary>
		private unsafe void OnRender(object sender, EventArgs e)
		{
			int width = 0;
			int height = 0;
			byte* frame = util.NativeFrame(this.Context.m_iChart, &width, &height);
			if (frame == null)
			{
				return;
			}
			this.checkAndResizeBuffer(width, height);
			// The stride is width*4 and the buffer size width*height*4, so a 200x100 frame gives
			// 800 bytes a row and 80000 in all.
			this.mWriteableBitmap.WritePixels(new Int32Rect(0, 0, width, height), (IntPtr)frame, width * height * 4, width * 4);
		}

		internal unsafe void OnInitialize()
		{
			if (this.Context == null)
			{
				return;
			}
			// An existing Image means initialisation has already run, so a second Loaded does not
			// rebuild the content.
			if (this.contentImage != null)
			{
				return;
			}
			int width;
			// A non-zero context size wins; otherwise the control's current layout size is used,
			// and that may be 0 before layout, when the bitmap waits for the first rendered frame.
			if (this.Context.Width != 0)
			{
				width = this.Context.Width;
			}
			else
			{
				width = (int)base.ActualWidth;
			}
			int height;
			if (this.Context.Height != 0)
			{
				height = this.Context.Height;
			}
			else
			{
				height = (int)base.ActualHeight;
			}
			this.contentImage = new Image();
			// Stretch.None shows the bitmap at its pixel size instead of scaling it to the
			// control.
			this.contentImage.Stretch = Stretch.None;
			base.Content = this.contentImage;
			if (width > 0 && height > 0)
			{
				this.checkAndResizeBuffer(width, height);
			}
			if (this.Context.m_iChart != null)
			{
				this.Context.SetChartSize(width, height);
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
				this.ReleaseUnmanaged();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private Image contentImage;

		private WriteableBitmap mWriteableBitmap;

		private RoutedEventHandler OnUnloadedHandler;

		private RoutedEventHandler OnLoadedHandler;

		private SizeChangedEventHandler OnSizeChangedHandler;

		private ChartRenderHandler OnRenderHandler;

		public static DependencyProperty ContextProperty = DependencyProperty.Register("Context", typeof(EnChartContext), typeof(EnChart), new PropertyMetadata());
	}
}
