/*
 * A WPF control that shows a mini map frame drawn by the native engine. On Loaded, outside the
 * designer, it creates a Bgra32 WriteableBitmap sized from Context.m_options and shows it in an
 * unstretched Image. It then subscribes to the chart context's ChartRendered, and each render
 * while subscribed copies the engine's mini map pixels into that bitmap. Unloaded removes that
 * subscription and then unhooks itself. MinimapOptions holds the size and display values that the
 * context reads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.ComponentModel;
using System.Windows.Media.Animation;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using CLRLiteC;

namespace EnChartPresentation
{
    public partial class EnMiniMap : ContentControl, IDisposable
    {
        public static DependencyProperty ContextProperty = DependencyProperty.Register("Context", typeof(EnMiniMapContext), typeof(EnMiniMap),
            new PropertyMetadata());
        internal Image contentImage;
        internal WriteableBitmap mWriteableBitmap;

        /// <summary>
        /// Handlers are stored in fields so the same delegate instances are used to subscribe and
        /// unsubscribe.
        /// </summary>
        internal RoutedEventHandler OnUnloadedHandler;
        internal RoutedEventHandler OnLoadedHandler;
        internal ChartRenderHandler OnRenderHandler;

        public EnMiniMap()
        {
            OnUnloadedHandler = OnUnloaded;
            OnLoadedHandler = OnLoaded;
            OnRenderHandler = OnRender;

            // Only Loaded is hooked here; Unloaded and ChartRendered are hooked in OnLoaded once a
            // Context is present.
            Loaded += OnLoadedHandler;
        }

        /// <summary>
        /// Empty, so neither Dispose path does any cleanup; the ChartRendered subscription is
        /// removed only by OnUnloaded.
        /// </summary>
        private void OnFinalize()
        {
        }

        private void OnDispose()
        {
            OnFinalize();
        }

        public EnMiniMapContext Context
        {
            get { return (EnMiniMapContext)GetValue(ContextProperty); }
            set { SetValue(ContextProperty, value); }
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                OnInitialize();

                // With no Context at load, nothing else is subscribed, and a Context set later is
                // picked up only on a later Loaded.
                if (Context != null)
                {
                    Unloaded += OnUnloadedHandler;
                    // Ties this control to the chart context's render event so the mini map is
                    // refreshed after each chart render.
                    Context.m_context.ChartRendered += OnRenderHandler;
                }

                GC.KeepAlive(this);
            }
        }

        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (Context != null)
            {
                Context.m_context.ChartRendered -= OnRenderHandler;
                Unloaded -= OnUnloadedHandler;
            }
        }

        /// <summary>
        /// Copies the engine's mini map frame into the bitmap.
        /// </summary>
        unsafe void OnRender(object sender, EventArgs e)
        {
            int width = 0;
            int height = 0;
            // The native call writes the frame's size into width and height; a null frame means
            // there is nothing to copy.
            byte* frame = util.NativeMinimapFrame(Context.m_iMinimap, &width, &height);
            if (frame == null) return;
            // Assumes 4 bytes per pixel. For example, a 256 x 256 frame is 262144 bytes in rows of
            // 1024. The rect uses the reported size, so the frame has to fit within the bitmap
            // made from m_options.
            mWriteableBitmap.WritePixels(new Int32Rect(0, 0, width, height), (IntPtr)frame, width * height * 4, width * 4);
        }

        void OnInitialize()
        {
            if (Context == null) return;

            // The bitmap is built once per control, so changing the options' width or height
            // afterwards does not resize it.
            if (mWriteableBitmap == null)
            {
                mWriteableBitmap = new WriteableBitmap(Context.m_options.width, Context.m_options.height, 96, 96, PixelFormats.Bgra32, null);
                contentImage = new Image();
                // At 96 DPI with Stretch.None, each bitmap pixel maps to one device-independent
                // unit, so the default image is 256 x 256.
                contentImage.Stretch = Stretch.None;
                contentImage.Source = mWriteableBitmap;
                Content = contentImage;
            }
        }

        #region "IDisposable 구현부"

        [HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            // Both branches end in the empty OnFinalize.
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                OnFinalize();
            }
        }

        unsafe public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }

    /// <summary>
    /// MinimapControl에 적용할 옵션 구조체.
    /// </summary>
    public class MinimapOptions
    {
        public double lon = 127;                                        //call-up position longitude.
        public double lat = 34;                                         //call-up position latitude
        public Int32 width = 256;                                       //mini-map width;
        public Int32 height = 256;                                      //mini-map height;
        /// <summary>
        /// scale and dueTime are plain values with defaults 10000 and 1; this class does not use
        /// them.
        /// </summary>
        public double scale = 10000;
        public Int32 dueTime = 1;
        public MinimapPosition position = MinimapPosition.RightBottom;  //call-up position (default: right-bottom)
        public bool isMove = true;                                      //move-able (default: true)
        public bool isOwnship = true;                                   //display ownship position. (default: true)
        public bool isTrack = true;                                     //display track position. (default: true)
        public bool isShow = true;                                      //display. (default:true)
    }
}
