/*
 * Drives an interactive distance measurement on an EnChart through mouse events. While idle, only
 * left-button-down is listened to. OnBegin starts the measurement with the options and swaps in
 * three listeners: a left click adds a point, a mouse move reports the pointer, and a right click
 * finishes and restores the idle listener. Handler maps an action code to the context's CalMove,
 * CalAddLoc, CalEnd or CalRemove. OnRelease detaches every listener and removes any measurement.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using _iencx;

namespace EnChartPresentation;

public class DistanceHandler : HandlerBase
{
    /// <summary>
    /// The stored reference is passed to CalBegin at each start, so changes made to this object
    /// apply to the next measurement.
    /// </summary>
    private DistanceCalculatorOptions options;

    /// <summary>
    /// Delegates are created once, so each -= removes the same instance that a += added.
    /// </summary>
    private MouseButtonEventHandler OnBeginHandler;
    private MouseEventHandler OnMoveHandler;
    private MouseButtonEventHandler OnAddHandler;
    private MouseButtonEventHandler OnEndHandler;

    public DistanceHandler(DistanceCalculatorOptions options)
    {
        var flag = false;
        try
        {
            this.options = options;
            OnBeginHandler = OnBegin;
            OnAddHandler = OnAdd;
            OnMoveHandler = OnMove;
            OnEndHandler = OnEnd;
            flag = true;
        }
        finally
        {
            if (!flag) Dispose(true);
        }
    }

    protected override void OnInit(object chart)
    {
        if (chart.GetType() != typeof(EnChart)) return;
        ((EnChart)chart).MouseLeftButtonDown += OnBeginHandler;
        GC.KeepAlive(this);
    }

    protected override void OnRelease(object chart)
    {
        if (chart.GetType() != typeof(EnChart)) return;
        var enChart = (EnChart)chart;
        enChart.MouseLeftButtonDown -= OnBeginHandler;
        enChart.MouseMove -= OnMoveHandler;
        enChart.MouseLeftButtonDown -= OnAddHandler;
        enChart.MouseRightButtonDown -= OnEndHandler;
        // Code 3 reaches the default branch, CalRemove, where the position is unused. Removing a
        // listener that was never added does nothing, so this works in both the idle and the
        // measuring state.
        Handler(enChart, 3, new Point(0.0, 0.0));
        GC.KeepAlive(this);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private bool Handler(EnChart chart, int type, Point pos)
    {
        // Returns false without calling the context when the chart or its context is missing.
        // Every case that is reached returns true, whatever the Cal* call reported.
        if (chart != null && chart.Context != null)
        {
            var instance = chart.Context;
            // Codes: 0 moves, 1 adds a point, 2 ends; any other value removes the measurement.
            switch (type)
            {
                case 0:
                    instance.CalMove(pos);
                    GC.KeepAlive(this);
                    return true;
                case 1:
                    instance.CalAddLoc(pos);
                    GC.KeepAlive(this);
                    return true;
                case 2:
                    instance.CalEnd();
                    GC.KeepAlive(this);
                    return true;
                default:
                    instance.CalRemove();
                    GC.KeepAlive(this);
                    return true;
            }
        }

        GC.KeepAlive(this);
        return false;
    }

    private void OnMove(object sender, MouseEventArgs e)
    {
        var enChart = (EnChart)sender;
        var mousePos = e.GetPosition(enChart);
        Handler(enChart, 0, mousePos);
    }

    private void OnBegin(object sender, MouseButtonEventArgs e)
    {
        var enChart = (EnChart)sender;
        if (enChart != null && enChart.Context != null)
        {
            var instance = enChart.Context;
            var mousePos = e.GetPosition(enChart);
            // The result of CalBegin is not checked, and the listeners switch to the measuring
            // state either way.
            instance.CalBegin(mousePos, options);
            enChart.MouseLeftButtonDown -= OnBeginHandler;
            enChart.MouseLeftButtonDown += OnAddHandler;
            enChart.MouseMove += OnMoveHandler;
            enChart.MouseRightButtonDown += OnEndHandler;
            GC.KeepAlive(this);
        }
        else
        {
            GC.KeepAlive(this);
        }
    }

    private void OnAdd(object sender, MouseButtonEventArgs e)
    {
        var enChart = (EnChart)sender;
        var mousePos = e.GetPosition(enChart);
        Handler(enChart, 1, mousePos);
    }

    private void OnEnd(object sender, MouseButtonEventArgs e)
    {
        var enChart = (EnChart)sender;
        var mousePos = e.GetPosition(enChart);
        // Detaching before CalEnd returns the chart to its idle state, where only OnBegin listens,
        // so the next left click starts a new measurement.
        enChart.MouseMove -= OnMoveHandler;
        enChart.MouseLeftButtonDown -= OnAddHandler;
        enChart.MouseRightButtonDown -= OnEndHandler;
        enChart.MouseLeftButtonDown += OnBeginHandler;
        Handler(enChart, 2, mousePos);
    }
}

public class DistanceCalculatorOptions
{
    /// <summary>
    /// CalBegin converts this to a native color and passes UnitType and DistanceType as their
    /// integer values.
    /// </summary>
    public EncPaint Color;
    public UnitType UnitType;
    public short TextSize;
    public DistanceType DistanceType;

    /// <summary>
    /// Defaults are UnitType.NM, text size 0 and DistanceType.Line.
    /// </summary>
    public DistanceCalculatorOptions()
    {
        Color = new EncPaint();
        UnitType = UnitType.NM;
        TextSize = 0;
        DistanceType = DistanceType.Line;
    }
}
