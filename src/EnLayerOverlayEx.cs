/*
 * Exposes a layer whose native renderer calls back into managed code, and turns that callback into
 * a LayerRendered event carrying the render width and height. The constructor stores OnRender in a
 * delegate field, and Init passes a function pointer for that delegate to the native layer.
 * OnRender then builds the args and invokes the subscribers.
 */
using System;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CLRLiteC;

namespace EnChartPresentation
{
    public class LayerRenderEventArgs : EventArgs
    {
        private Int32 m_width;
        private Int32 m_height;

        public Int32 Width { get { return m_width; } set { m_width = value; } }
        public Int32 Height { get { return m_height; } set { m_height = value; } }
    }

    public class OverlayLayerEx : EncLayer
    {
        private unsafe _iencx.IEncOverlay* m_iOverlay;

        private LayerRenderEvent m_renderevent;

        /// <summary>
        /// Kept in a field for the object's lifetime because the native side holds only a raw
        /// function pointer made from this delegate. A collected delegate would leave that pointer
        /// invalid.
        /// </summary>
        private LayerRenderHandler m_renderHandler;

        /// <summary>
        /// OverlayLayerEx 생성자
        /// </summary>
        /// <param name="id">레이어 ID (필수!)</param>
        /// <param name="show">레이어 표시여부</param>
        public OverlayLayerEx(UInt32 id, Int16 show) : base(id, show)
        {
            try
            {
                // 렌더 이벤트 준비
                m_renderHandler = OnRender;
            }
            catch (Exception) { Dispose(true); throw; }
        }

        /// <summary>
        /// Creates the native layer and hands it m_renderHandler, so LayerRendered fires on each render.
        /// </summary>
        public override unsafe void Init(EnChartContext context)
        {
            // The base call comes first because the callback is registered on m_iLayer, which the
            // base Init sets up.
            base.Init(context);
            util.NativeSetLayerRender(m_iLayer, Marshal.GetFunctionPointerForDelegate(m_renderHandler));
        }

        public event LayerRenderEvent LayerRendered
        {
            add
            {
                m_renderevent += value;
                GC.KeepAlive(this);
            }
            remove
            {
                m_renderevent -= value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Lets outside code fire the event with its own args; the sender argument is not used, and
        /// this is passed instead.
        /// </summary>
        public void raise_LayerRendered(object sender, LayerRenderEventArgs args)
        {
            // Copying to a local means a handler that unsubscribes between the null check and the
            // call cannot cause a null invocation.
            LayerRenderEvent handler = m_renderevent;
            if (handler != null) handler(this, args);
        }

        /// <summary>
        /// Invoked by native code through the function pointer, with width and height passed
        /// straight through into the args.
        /// </summary>
        internal void OnRender(Int32 width, Int32 height)
        {
            LayerRenderEventArgs args = new LayerRenderEventArgs();
            args.Width = width;
            args.Height = height;
            if (m_renderevent != null) m_renderevent(this, args);
        }
    }
}
