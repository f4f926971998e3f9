using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using _iencx;
using CLRLiteC;

namespace EnChartPresentation;

public partial class EnMiniMapContext : ContentControl, IDisposable
{
    /// <summary>
    ///     native pointer
    /// </summary>
    internal unsafe _iencx.IEncMinimap* m_iMinimap;

    /// <summary>
    ///     chart context manager
    /// </summary>
    internal EnChartContext m_context;

    /// <summary>
    ///     mini map options
    /// </summary>
    internal MinimapOptions m_options;

    /// <summary>
    ///     Mini map of the chart, created by the native chart from the options
    /// </summary>
    public unsafe EnMiniMapContext(EnChartContext context, MinimapOptions options)
    {
        m_context = context;
        m_options = options;
        m_iMinimap = util.NativeCreateMinimap(context.m_iChart, options.lon, options.lat, options.width, options.height, options.scale,
            options.dueTime, (int)options.position, options.isMove, options.isOwnship, options.isTrack, options.isShow);
    }

    /// <summary>
    /// Empty; both disposal paths end here, so no native minimap teardown happens in this code.
    /// </summary>
    private void Native_Shutdown()
    {
    }

    private void Native_Dispose()
    {
        Native_Shutdown();
    }

    /// <summary>
    ///     Show mini map
    /// </summary>
    /// <remarks>
    ///     boxShow : true<br />
    ///     symShow : true <br />
    ///     sideShow: true
    /// </remarks>
    /// <returns> result</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool SetShow()
    {
        // Shows the box, the symbols and the side.
        return SetShow(true, true, true);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool SetShow([MarshalAs(UnmanagedType.U1)] bool boxShow, [MarshalAs(UnmanagedType.U1)] bool symShow, [MarshalAs(UnmanagedType.U1)] bool sideShow)
    {
        _iencx.IEncMinimap* ptr = m_iMinimap;
        if (ptr == null) return false;
        var num = util.NativeMinimapShow(ptr, boxShow, symShow, sideShow);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    ///     Move map point<br />
    /// </summary>
    /// <remarks> default screen interpolate is false</remarks>
    /// <param name="origin">longitude and latitude distance</param>
    /// <returns>result</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Move(System.Windows.Point origin)
    {
        // Screen interpolation defaults to false.
        return Move(origin, false);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool Move(System.Windows.Point origin, [MarshalAs(UnmanagedType.U1)] bool interpolate)
    {
        _iencx.IEncMinimap* ptr = m_iMinimap;
        if (ptr == null) return false;
        var num = util.NativeMinimapMove(ptr, origin.X, origin.Y, interpolate);
        var result = num == 1;
        GC.KeepAlive(this);
        return result;
    }
    #region Dispose

    /// <summary>
    ///     Native object dipose
    /// </summary>
    /// <param name="disposing">true = An explicit invocation of a Dispose method did the disposal request</param>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Unlike EnChartContext, the disposing path calls Native_Dispose and the finalizer path
        // calls Native_Shutdown; both end in the same empty method.
        if (disposing)
        {
            Native_Dispose();
        }
        else
        {
            Native_Shutdown();
        }
    }

    /// <summary>
    ///     Native Object Dispose2
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
    #endregion
}

public class EnTraceMapContext : CLRViewModel, IDisposable
{
    /// <summary>
    ///     native pointer
    /// </summary>
    internal unsafe _iencx.IEncTracemap* m_iTracemap;

    /// <summary>
    ///     chart context manager
    /// </summary>
    internal EnChartContext m_context;

    /// <summary>
    ///     mini map options
    /// </summary>
    internal MinimapOptions m_options;

    /// <remarks>Not supported feature yet: the native trace map is not created</remarks>
    public EnTraceMapContext(EnChartContext context, MinimapOptions options)
    {
        m_context = context;
        m_options = options;
    }

    /// <summary>
    /// Both teardown methods are empty, so disposing this context releases nothing.
    /// </summary>
    private void Native_Shutdown()
    {
    }

    private void Native_Dispose()
    {
    }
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
            Native_Dispose();
        }
        else
        {
            Native_Shutdown();
        }
    }

    /// <summary>
    ///     Native Object Dispose2
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
    #endregion
}
