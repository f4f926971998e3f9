using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using _iencx;
using CLRLiteC;

namespace EnChartPresentation;

public partial class EnChartContext : CLRViewModel, IDisposable
{
    /// <summary>
    ///     config file fullpath
    /// </summary>
    private string configPath;

    private bool isInitializeRender;
    private Color background;
    private int maxWidth;
    private int maxHeight;
    private int width;
    private int height;

    /// <summary>
    ///     native objects
    /// </summary>
    internal unsafe IEnChart* m_iChart;

    internal unsafe IEncLayerMgr* m_iLayerMng;
    internal unsafe IEncSettings* m_iEnSetting;

    /// <summary>
    ///     Mouse Event handler
    /// </summary>
    internal List<IChartHandler> m_handlers;

    /// <summary>
    ///     layers
    /// </summary>
    private Dictionary<uint, IChartLayer> m_layers;

    /// <summary>
    ///     Initialize Event
    /// </summary>
    private EventHandler initializeHandler;

    /// <summary>
    ///     RenderChart Event
    /// </summary>
    private ChartRenderHandler renderedChartHandler;

    /// <summary>
    ///     render hook handed to the native chart; kept here so the engine's pointer stays valid
    /// </summary>
    private LayerRenderHandler renderHook;

    public EnChartContext()
    {
        m_handlers = new List<IChartHandler>();
        m_layers = new Dictionary<uint, IChartLayer>();
        renderHook = (width, height) => RenderChart();
    }

    ~EnChartContext()
    {
        Dispose(false);
    }

    /// <summary>
    ///     Create the native chart, initialize the layers added before and raise OnInitialized
    /// </summary>
    /// <returns> false when the native chart cannot be created</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool Initialize()
    {
        m_iChart = util.NativeCreateChart(configPath, maxWidth, maxHeight, InteropHelpers.ColorToInt(background));
        if (m_iChart == null) return false;
        m_iLayerMng = util.NativeLayerMgr(m_iChart);
        util.NativeSetRenderHook(m_iChart, Marshal.GetFunctionPointerForDelegate(renderHook));
        foreach (var layer in m_layers.Values) layer.Init(this);
        if (isInitializeRender) SetChartSize(width, height);
        raise_OnInitialized(this, EventArgs.Empty);
        GC.KeepAlive(this);
        return true;
    }

    /// <summary>
    ///     Release the recorded layers and destroy the native chart; safe to call again and from the finalizer
    /// </summary>
    private unsafe void Shutdown()
    {
        if (m_layers != null && m_iLayerMng != null)
        {
            foreach (var layer in m_layers.Values) layer.Release(this);
        }

        IEnChart* ptr = m_iChart;
        if (ptr != null) util.NativeDestroyChart(ptr);
        m_iChart = null;
        m_iLayerMng = null;
        GC.KeepAlive(this);
    }


    /// <summary>
    /// Reached from the explicit Dispose path; both disposal paths end in the same Shutdown call,
    /// so a change to teardown belongs in Shutdown.
    /// </summary>
    private void Native_Shutdown()
    {
        Shutdown();
    }

    /// <summary>
    /// Reached from the finalizer path; it runs the same Shutdown as an explicit Dispose, so
    /// Shutdown must tolerate being called without managed state in a known condition.
    /// </summary>
    private void Native_Dispose()
    {
        Shutdown();
    }
    #region Event

    /// <summary>
    ///     Initialize Event
    /// </summary>
    public event EventHandler OnInitialized
    {
        add
        {
            initializeHandler = (EventHandler)Delegate.Combine(initializeHandler, value);
            // KeepAlive holds this context reachable until the delegate is stored, so it cannot be
            // finalized and shut down mid-subscription.
            GC.KeepAlive(this);
        }
        remove
        {
            initializeHandler = (EventHandler)Delegate.Remove(initializeHandler, value);
            GC.KeepAlive(this);
        }
    }

    [SpecialName]
    public void raise_OnInitialized(object sender, EventArgs args)
    {
        // Copying the delegate to a local first means a concurrent unsubscribe cannot null it
        // between the check and the call.
        var eventHandler = initializeHandler;
        // Handlers always receive this context as sender and null args; the sender and args
        // parameters are ignored.
        if (eventHandler != null) eventHandler(this, null);
    }

    /// <summary>
    ///     RenderChart Event
    /// </summary>
    public event ChartRenderHandler ChartRendered
    {
        add
        {
            renderedChartHandler = (ChartRenderHandler)Delegate.Combine(renderedChartHandler, value);
            GC.KeepAlive(this);
        }
        remove
        {
            renderedChartHandler = (ChartRenderHandler)Delegate.Remove(renderedChartHandler, value);
            GC.KeepAlive(this);
        }
    }

    [SpecialName]
    public void raise_ChartRendered(object sender, EventArgs args)
    {
        var chartRenderHandler = renderedChartHandler;
        // Unlike OnInitialized, the caller's args are passed through, but the sender is still
        // always this context.
        if (chartRenderHandler != null) chartRenderHandler(this, args);
    }
    #endregion
    #region Property

    /// <summary>
    ///     config file fullpath
    /// </summary>
    public string ConfigPath
    {
        get => configPath;
        set => configPath = value;
    }

    /// <summary>
    ///     Initialize base map view
    /// </summary>
    /// <remarks>
    ///     if true then maxWidth maxHeight are ignored and the views size in native iEncChart object becomes
    ///     widthxheight
    /// </remarks>
    public bool IsInitializeRender
    {
        get => isInitializeRender;
        set => isInitializeRender = value;
    }

    public Color Background
    {
        get => background;
        set => background = value;
    }

    public int MaxWidth
    {
        get => maxWidth;
        set => maxWidth = value;
    }

    public int MaxHeight
    {
        get => maxHeight;
        set => maxHeight = value;
    }

    public int Width
    {
        get => width;
        set => width = value;
    }

    public int Height
    {
        get => height;
        set => height = value;
    }
    #endregion

    #region Method
    public uint ColorToInt(Color color)
    {
        // The conversion is delegated to InteropHelpers; the KeepAlive only keeps this context reachable for
        // the duration of the call.
        var result = InteropHelpers.ColorToInt(color);
        GC.KeepAlive(this);
        return result;
    }

    public uint ColorToInt(Color color, double opacity)
    {
        var result = InteropHelpers.ColorToInt(color, opacity);
        GC.KeepAlive(this);
        return result;
    }

    public Color IntToColor(uint color)
    {
        var result = InteropHelpers.IntToColor(color);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    ///     Adding EncOverlayLayer
    /// </summary>
    /// <param name="id"> layer id</param>
    /// <param name="show">
    ///     show mode - layer default show state<br />
    ///     1: show mode<br />
    ///     0: hide mode
    /// </param>
    /// <returns> EncOverlayLayer class</returns>
    public OverlayLayer CreateOverlayLayer(uint id, short show)
    {
        return new OverlayLayer(id, show);
    }

    /// <summary>
    ///     Adding EncOwnshipLayer
    /// </summary>
    /// <param name="id"> layer id</param>
    /// <param name="show">
    ///     show mode - layer default show state<br />
    ///     1: show mode<br />
    ///     0: hide mode
    /// </param>
    /// <returns> EncOwnshipLayer class</returns>
    public OwnshipLayer CreateOwnshipLayer(uint id, short show)
    {
        return new OwnshipLayer(id, show);
    }

    /// <summary>
    ///     Adding EncSymbolLayer
    /// </summary>
    /// <param name="id"> layer id</param>
    /// <param name="show">
    ///     show mode - layer default show state<br />
    ///     1: show mode<br />
    ///     0: hide mode
    /// </param>
    /// <returns> EncSymbolLayer class</returns>
    public SymbolLayer CreateSymbolLayer(uint id, short show)
    {
        return new SymbolLayer(id, show);
    }

    /// <summary>
    ///     Adding EncLayer
    /// </summary>
    /// <param name="id"> layer id</param>
    /// <param name="show">
    ///     show mode - layer default show state<br />
    ///     1: show mode<br />
    ///     0: hide mode
    /// </param>
    /// <returns> EncLayer class</returns>
    public EncLayer CreateLayer(uint id, short show)
    {
        return new EncLayer(id, show);
    }
    #region LayerMgr

    /// <summary>
    ///     Add Layer
    /// </summary>
    /// <param name="layer">layer object</param>
    /// <returns> EncChartContext</returns>
    public unsafe EnChartContext AddLayer(IChartLayer layer)
    {
        // A layer added before the native layer manager exists is only recorded, not initialized;
        // it stays uninitialized unless Init is called later.
        if (m_iLayerMng != null) layer.Init(this);
        // Dictionary.Add throws on a duplicate ID, so each layer ID may be added once until it is
        // removed.
        m_layers.Add(layer.ID, layer);
        GC.KeepAlive(this);
        return this;
    }

    /// <summary>
    ///     Remove Layer
    /// </summary>
    /// <param name="layer">layer object</param>
    /// <returns> EncChartContext</returns>
    public unsafe EnChartContext RemoveLayer(IChartLayer layer)
    {
        if (m_layers.ContainsKey(layer.ID))
        {
            // Release only runs when the native manager exists, mirroring AddLayer; an unknown ID
            // is silently ignored.
            if (m_iLayerMng != null) layer.Release(this);
            m_layers.Remove(layer.ID);
        }

        GC.KeepAlive(this);
        return this;
    }

    /// <summary>
    ///     Find layer object
    /// </summary>
    /// <param name="id">layer object id</param>
    /// <returns> IChartLayer layer object</returns>
    public IChartLayer FindLayer(uint id)
    {
        // Returns null for an unknown ID instead of throwing.
        if (m_layers.ContainsKey(id))
        {
            var result = m_layers[id];
            GC.KeepAlive(this);
            return result;
        }

        GC.KeepAlive(this);
        return default;
    }
    #endregion

    #region Event

    /// <summary>
    ///     Event Mouse Interaction App logic chage hanlder
    /// </summary>
    /// <param name="handler">handler object</param>
    /// <returns> EncChartContext</returns>
    /// <remarks>
    ///     IHandler object must delcare override OnRelease and OnInit method, base.OnRelease() method must be called at the end
    ///     of dispose
    /// </remarks>
    public EnChartContext AddHandler(IChartHandler handler)
    {
        // Duplicates are not checked; adding the same handler twice stores it twice, and each
        // RemoveHandler call removes one entry.
        m_handlers.Add(handler);
        GC.KeepAlive(this);
        return this;
    }

    /// <summary>
    ///     Remove Event Mouse Interaction App logic chage hanlder
    /// </summary>
    /// <param name="handler">handler object</param>
    /// <returns> EncChartContext</returns>
    public EnChartContext RemoveHandler(IChartHandler handler)
    {
        m_handlers.Remove(handler);
        GC.KeepAlive(this);
        return this;
    }
    #endregion
    #region Service
    /// <summary>
    ///     Create Mini map context manager
    /// </summary>
    /// <param name="options">minimap options</param>
    /// <returns> Mini map context</returns>
    public EnMiniMapContext CreateMinimap(MinimapOptions options)
    {
        return new EnMiniMapContext(this, options);
    }

    /// <summary>
    ///     Create Trace map context manager
    /// </summary>
    /// <param name="options">minimap options</param>
    /// <remarks>Not supported feature yet</remarks>
    /// <returns> Trace map context</returns>
    public EnTraceMapContext CreateTracemap(MinimapOptions options)
    {
        return new EnTraceMapContext(this, options);
    }
    #endregion

    /// <summary>
    ///     set origin point to lower left map
    /// </summary>
    /// <remarks> default screen interpolate is false</remarks>
    /// <param name="origin">longitude latitude point</param>
    /// <returns> result</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool SetLonLat(Point origin)
    {
        return SetLonLat(origin, false);
    }

    /// <summary>
    ///     move map point<br />
    ///     +x: left +y: up<br />
    ///     -x: right -y: down
    /// </summary>
    /// <remarks> default screen interpolate is true</remarks>
    /// <param name="origin">screen distance <br />
    ///     +x: left +y: up<br />
    ///     -x: right -y: down
    /// </param>
    /// <returns> result</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool MoveScreen(Point origin)
    {
        // Fractional screen offsets are truncated toward zero by the int cast, for example 2.7
        // becomes 2 and -2.7 becomes -2.
        var result = MoveScreen((int)origin.X, (int)origin.Y);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    ///     set the native view size to width x height
    /// </summary>
    public unsafe void SetChartSize(int width, int height)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return;
        util.NativeSetSize(ptr, width, height);
        GC.KeepAlive(this);
    }

    /// <summary>
    ///     set origin point to lower left map
    /// </summary>
    /// <param name="origin">longitude latitude point</param>
    /// <param name="isScreen">screen interpolate</param>
    /// <returns> result</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool SetLonLat(Point origin, [MarshalAs(UnmanagedType.U1)] bool isScreen)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeSetLonLat(ptr, origin.X, origin.Y, isScreen);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    ///     move map by screen distance: +x left +y up, -x right -y down
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool MoveScreen(int x, int y)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeMoveScreen(ptr, x, y);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    ///     Map zoom in
    /// </summary>
    /// <param name="time">zoom time 0: 2000ms, 1: 1000ms, 2: 500ms, 3: 1ms</param>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool ZoomIn(int time)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeZoomIn(ptr, time);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    ///     Map zoom out
    /// </summary>
    /// <param name="time">zoom time 0: 2000ms, 1: 1000ms, 2: 500ms, 3: 1ms</param>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool ZoomOut(int time)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeZoomOut(ptr, time);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool DragBegin(Point pos)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeDragBegin(ptr, (float)pos.X, (float)pos.Y);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool DragMove(Point pos)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeDragMove(ptr, (float)pos.X, (float)pos.Y);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool DragEnd()
    {
        IEnChart* ptr = m_iChart;
        // A null native chart returns false before any native call.
        if (ptr == null) return false;
        var num = util.NativeDragEnd(ptr);
        // Only a native result of exactly 1 counts as success; any other value maps to false.
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    ///     Map zoom in
    /// </summary>
    /// <remarks>
    ///     Default zoom time is 0 <br />
    ///     0: 2000ms<br />
    ///     1: 1000ms<br />
    ///     2: 500ms<br />
    ///     3: 1ms
    /// </remarks>
    /// <returns> result </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool ZoomIn()
    {
        // Zoom time 0 selects the 2000ms animation.
        return ZoomIn(0);
    }

    /// <summary>
    ///     Map zoom out
    /// </summary>
    /// <remarks>
    ///     Default zoom time is 0 <br />
    ///     0: 2000ms<br />
    ///     1: 1000ms<br />
    ///     2: 500ms<br />
    ///     3: 1ms
    /// </remarks>
    /// <returns> result </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool ZoomOut()
    {
        return ZoomOut(0);
    }

    /// <summary>
    ///     Begin distance measuring at a screen point
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool CalBegin(Point pos, DistanceCalculatorOptions options)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        _t_color_ color;
        var num = util.NativeCalBegin(ptr, (float)pos.X, (float)pos.Y, options.Color.ToNativeColor(&color), (int)options.UnitType, options.TextSize, (int)options.DistanceType);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool CalMove(Point pos)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeCalMove(ptr, (float)pos.X, (float)pos.Y);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool CalAddLoc(Point pos)
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeCalAddLoc(ptr, (float)pos.X, (float)pos.Y);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool CalEnd()
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeCalEnd(ptr);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool CalRemove()
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        var num = util.NativeCalRemove(ptr);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool SelectEnd()
    {
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        // The second argument is always passed as 0 here.
        var num = util.NativeSelectEnd(ptr, 0);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    ///     screen point to longitude (X) and latitude (Y)
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool XY2LL(float x, float y, out Point lonLat)
    {
        lonLat = default;
        IEnChart* ptr = m_iChart;
        if (ptr == null) return false;
        double lon = 0;
        double lat = 0;
        var num = util.NativeXY2LL(ptr, x, y, &lon, &lat);
        if (num == 1) lonLat = new Point(lon, lat);
        GC.KeepAlive(this);
        return num == 1;
    }
    #endregion
    #region render
    /// <summary>
    /// raise chart rendered event
    /// </summary>
    /// <remarks> hook event</remarks>
    public void RenderChart()
    {
        // Raises ChartRendered with null args, unlike raise_ChartRendered, which forwards the
        // caller's args.
        var chartRenderHandler = renderedChartHandler;
        if (chartRenderHandler != null) chartRenderHandler(this, null);
    }
    #endregion
    #region Dispose

    /// <summary>
    ///     Native object dipose
    /// </summary>
    /// <param name="disposing">true = An explicit invocation of a Dispose method did the disposal request</param>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            // Explicit dispose and finalizer both end in Shutdown; only the wrapper name differs.
            Native_Shutdown();
        }
        else
        {
            Native_Dispose();
        }
    }

    /// <summary>
    ///     Native Object Dispose2
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // Finalization is suppressed only after Shutdown has returned, so a throwing Shutdown
        // still leaves the finalizer to run it again.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
    #endregion
}
