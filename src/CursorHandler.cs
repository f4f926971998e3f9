/*
 * Tracks the mouse over an EnChart and exposes the pointer's longitude and latitude as a bindable
 * string. OnInit attaches the cached mouse-move delegate to the chart, and OnRelease detaches that
 * same delegate. Each move converts the pointer through the chart context's XY2LL and assigns
 * CursorValue, whose setter raises PropertyChanged for "CursorValue".
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace EnChartPresentation;

/// <summary>
///     just cursor postion class
/// </summary>
public class CursorHandler : HandlerBase, INotifyPropertyChanged
{
    /// <summary>
    /// Combined delegate list behind PropertyChanged. Because of the Synchronized attribute, add
    /// and remove run under a lock on this instance.
    /// </summary>
    private PropertyChangedEventHandler propertyChangedHandler;

    /// <summary>
    /// Created once, so OnInit and OnRelease add and remove the same delegate instance.
    /// </summary>
    private MouseEventHandler OnMouseMoveHandler;

    private string _cursorValue;

    public CursorHandler()
    {
        var flag = false;
        try
        {
            OnMouseMoveHandler = OnMouseMove;
            flag = true;
        }
        finally
        {
            // If the assignment throws, Dispose(true) runs before the exception leaves the
            // constructor.
            if (!flag) Dispose(true);
        }
    }
    #region INotifyPropertyChanged

    /// <summary>
    ///     PropertyChanged event object
    /// </summary>
    public virtual event PropertyChangedEventHandler PropertyChanged
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            propertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedHandler, value);
            GC.KeepAlive(this);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            propertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedHandler, value);
            GC.KeepAlive(this);
        }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Copying to a local means an unsubscribe on another thread between the null check and the
        // call cannot leave the handler null.
        var propertyChangedEventHandler = propertyChangedHandler;
        if (propertyChangedEventHandler != null) propertyChangedEventHandler(sender, e);
    }

    /// <summary>
    ///     PropertyChanged raise method
    /// </summary>
    /// <param name="info"> propery name</param>
    public void OnPropertyChanged(string info)
    {
        raise_PropertyChanged(this, new PropertyChangedEventArgs(info));
    }
    #endregion

    /// <summary>
    ///     override IChart class
    /// </summary>
    /// <remarks>Not working because MouseMove Move is used IEncLayerMgr</remarks>
    /// <param name="source"></param>
    protected override void OnInit(object source)
    {
        // The type comparison is exact, so a subclass of EnChart, or any other source, is left
        // unattached.
        if (source.GetType() == typeof(EnChart)) ((EnChart)source).MouseMove += OnMouseMoveHandler;
        GC.KeepAlive(this);
    }

    /// <summary>
    ///     override IChart class
    /// </summary>
    /// <remarks>Not working because MouseMove Move is used IEncLayerMgr</remarks>
    /// <param name="source"></param>
    protected override void OnRelease(object source)
    {
        if (source.GetType() == typeof(EnChart)) ((EnChart)source).MouseMove -= OnMouseMoveHandler;

        GC.KeepAlive(this);
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        var enChart = (EnChart)sender;
        if (enChart != null && enChart.Context != null)
        {
            var pos = e.GetPosition(enChart);
            // XY2LL returns false when the native chart is missing or the conversion fails, and
            // CursorValue then keeps its previous text. On success the text is the Point's string
            // form of (longitude, latitude).
            if (enChart.Context.XY2LL((float)pos.X, (float)pos.Y, out var lonLat)) CursorValue = lonLat.ToString();

            GC.KeepAlive(this);
        }
        else
        {
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    ///     binging property
    /// </summary>
    public string CursorValue
    {
        get => _cursorValue;
        set
        {
            // Raises on every assignment, even when the value is unchanged.
            _cursorValue = value;
            raise_PropertyChanged(this, new PropertyChangedEventArgs("CursorValue"));
        }
    }
}
