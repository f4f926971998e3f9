using System.Runtime.InteropServices;
using _iencx;

namespace EnChartPresentation;

/// <summary>
///     Overlay layer class
/// </summary>
public class OverlayLayer : EncLayer
{
    /// <summary>
    /// Kept private and declared only; this class adds no behaviour beyond EncLayer.
    /// </summary>
    private unsafe _iencx.IEncOverlay* m_iOverlay;

    /// <summary>
    ///     OverlayLayer derived
    /// </summary>
    /// <param name="id"> layer id </param>
    /// <param name="show">
    ///     show mode - layer default show state<br />
    ///     1: show mode<br />
    ///     0: hide mode
    /// </param>
    /// <remarks>applied to move mouse pointer, your ship position ect...</remarks>
    public OverlayLayer(uint id, short show) : base(id, show)
    {
    }
}

/// <summary>
/// Layer for symbol objects such as buoys and AIS tracks.
/// </summary>
public class SymbolLayer : EncLayer
{
    private unsafe _iencx.IEncSymbol* m_iSymbol;

    /// <summary>
    ///     SymbolLayer derived
    /// </summary>
    /// <param name="id"> layer id </param>
    /// <param name="show">
    ///     show mode - layer default show state<br />
    ///     1: show mode<br />
    ///     0: hide mode
    /// </param>
    /// <remarks>applied to buoy, AIS, ect...</remarks>
    public SymbolLayer(uint id, short show) : base(id, show)
    {
    }
    #region GetObjects

    /// <summary>
    ///     Add Symbol Object
    /// </summary>
    /// <param name="track">vessle track marker(AIS)</param>
    /// <returns> result</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool AddSymbol(EncTrack track)
    {
        // Returns whatever the base AddObject reports; no extra check is made on the track here.
        return AddObject(track);
    }
    #endregion
}
