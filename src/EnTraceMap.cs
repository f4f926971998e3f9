/*
 * A WPF control laid out like the mini map for a trace map. On Loaded it creates a Bgra32 bitmap
 * sized from Context.m_options inside an unstretched Image and subscribes to the context's
 * ChartRendered, and Unloaded reverses that subscription. Its render handler checks for a context
 * and a native trace map and then returns, so the bitmap keeps the contents it was created with.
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

namespace EnChartPresentation
{
    public partial class EnTraceMap : ContentControl, IDisposable
    {
        public static DependencyProperty ContextProperty = DependencyProperty.Register("Context", typeof(EnTraceMapContext), typeof(EnTraceMap),
            new PropertyMetadata());
        private Image contentImage;
        private WriteableBitmap mWriteableBitmap;

        private RoutedEventHandler OnUnloadedHandler;
        private RoutedEventHandler OnLoadedHandler;
        /// <summary>
        /// Kept in a field so the same delegate is added in OnLoaded and removed in OnUnloaded.
        /// </summary>
        private ChartRenderHandler OnRenderHandler;

        public EnTraceMap()
        {
            OnUnloadedHandler = OnUnloaded;
            OnLoadedHandler = OnLoaded;
            OnRenderHandler = OnRender;

            // Only Loaded is hooked at construction; the other hooks wait for a Context.
            Loaded += OnLoadedHandler;
        }

        private void OnFinalize()
        {
        }

        private void OnDispose()
        {
            OnFinalize();
        }

        public EnTraceMapContext Context
        {
            get { return (EnTraceMapContext)GetValue(ContextProperty); }
            set { SetValue(ContextProperty, value); }
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                OnInitialize();

                // Unloaded is hooked only when a Context exists, so a control loaded without one
                // subscribes to nothing but Loaded.
                if (Context != null)
                {
                    Unloaded += OnUnloadedHandler;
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
                // Unloaded unhooks itself, but the Loaded handler stays attached, so a reload
                // subscribes again.
                Unloaded -= OnUnloadedHandler;
            }
        }

        /// <summary>
        /// The trace map is not supported yet (EnChartContext.CreateTracemap): its native map is
        /// never created, so there is no frame to copy.
        /// </summary>
        unsafe void OnRender(object sender, EventArgs e)
        {
            // Whether or not these checks pass, the method returns without drawing anything.
            if (Context == null || Context.m_iTracemap == null) return;
        }

        void OnInitialize()
        {
            if (Context == null) return;

            // Created once per control, so later loads reuse the first size taken from the
            // options.
            if (mWriteableBitmap == null)
            {
                mWriteableBitmap = new WriteableBitmap(Context.m_options.width, Context.m_options.height, 96, 96, PixelFormats.Bgra32, null);
                contentImage = new Image();
                contentImage.Stretch = Stretch.None;
                contentImage.Source = mWriteableBitmap;
                Content = contentImage;
            }
        }

        #region "IDisposable 구현부"

        [HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            // Either branch reaches the empty OnFinalize, so disposal releases nothing here.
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
}
