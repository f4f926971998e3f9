/*
 * Pans EnChart views by dragging with the middle mouse button. A middle press records the pointer
 * position per chart in movePosDict. The first move with the middle button held calls DragBegin
 * with that recorded position, later moves call DragMove with the current one, and a middle
 * release or leaving the chart calls DragEnd. In sync mode every EnChart in sources receives the
 * same calls, each with the pointer measured in its own coordinates. One isDragging flag is shared
 * by all charts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using _iencx;

namespace EnChartPresentation;

public class DragHandler : HandlerBase
{
    private MouseEventHandler OnMouseLeaveHandler;
    private MouseEventHandler OnMouseMoveHandler;
    private MouseButtonEventHandler OnMouseDownHandler;
    private MouseButtonEventHandler OnMouseUpHandler;

    /// <summary>
    /// Single flag for every attached chart. It is set by the first move with the button held and
    /// cleared by a middle release or a mouse leave.
    /// </summary>
    private bool isDragging;

    /// <summary>
    /// Press position per chart, overwritten on each middle press and kept after release.
    /// </summary>
    private Dictionary<EnChart, Point> movePosDict;

    public DragHandler()
    {
        var flag = false;
        try
        {
            movePosDict = new Dictionary<EnChart, Point>();
            OnMouseMoveHandler = OnMouseMove;
            OnMouseLeaveHandler = OnMouseLeave;
            OnMouseDownHandler = OnMouseDown;
            OnMouseUpHandler = OnMouseUp;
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
        var enChart = (EnChart)chart;
        enChart.MouseMove += OnMouseMoveHandler;
        enChart.MouseLeave += OnMouseLeaveHandler;
        enChart.MouseDown += OnMouseDownHandler;
        enChart.MouseUp += OnMouseUpHandler;
        GC.KeepAlive(this);
    }

    protected override void OnRelease(object chart)
    {
        if (chart.GetType() != typeof(EnChart)) return;
        var enChart = (EnChart)chart;
        enChart.MouseMove -= OnMouseMoveHandler;
        enChart.MouseLeave -= OnMouseLeaveHandler;
        enChart.MouseDown -= OnMouseDownHandler;
        enChart.MouseUp -= OnMouseUpHandler;
        GC.KeepAlive(this);
    }

    private void OnMouseLeave(object sender, MouseEventArgs e)
    {
        if (IsSyncMode)
        {
            foreach (var current in sources)
            {
                // A chart gets DragEnd only while a drag is in progress; a leave without a drag
                // just resets the flag below.
                if (isDragging && current.GetType() == typeof(EnChart)) ((EnChart)current).Context.DragEnd();
            }
        }
        else
        {
            var enChart = (EnChart)sender;
            if (isDragging) enChart.Context.DragEnd();
        }

        // Leaving the chart ends the drag, so the next middle-button move begins a fresh one.
        isDragging = false;
        GC.KeepAlive(this);
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (e.MiddleButton == MouseButtonState.Pressed)
        {
            if (IsSyncMode)
            {
                // The first move only begins the drag from the recorded press point and does not
                // move the map; movement starts with the next event.
                if (!isDragging)
                {
                    isDragging = true;
                    foreach (var current in sources)
                    {
                        if (current.GetType() == typeof(EnChart))
                        {
                            var enChart = (EnChart)current;
                            // A chart with no recorded press gets no DragBegin, but isDragging is
                            // still set, so the following moves go to DragMove.
                            if (movePosDict.ContainsKey(enChart))
                            {
                                var begin = movePosDict[enChart];
                                enChart.Context.DragBegin(begin);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var current in sources)
                    {
                        if (current.GetType() == typeof(EnChart))
                        {
                            var enChart = (EnChart)current;
                            // GetPosition is relative to each chart. Example: if a chart's left
                            // edge is 100 pixels right of the chart under the pointer, a pointer
                            // at x = 50 there is x = -50 here.
                            var mousePos = e.GetPosition(enChart);
                            enChart.Context.DragMove(mousePos);
                        }
                    }
                }
            }
            else
            {
                var enChart = (EnChart)sender;
                if (!isDragging)
                {
                    isDragging = true;
                    if (movePosDict.ContainsKey(enChart))
                    {
                        var begin = movePosDict[enChart];
                        enChart.Context.DragBegin(begin);
                    }
                }
                else
                {
                    var mousePos = e.GetPosition(enChart);
                    enChart.Context.DragMove(mousePos);
                }
            }
        }

        GC.KeepAlive(this);
    }

    private void OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (e.ChangedButton == MouseButton.Middle)
        {
            if (IsSyncMode)
            {
                foreach (var current in sources)
                {
                    if (current.GetType() == typeof(EnChart))
                    {
                        var enChart = (EnChart)current;
                        var pos = e.GetPosition(enChart);
                        // In sync mode a start point is recorded for every chart in sources, not
                        // only for the sender.
                        movePosDict[enChart] = pos;
                    }
                }
            }
            else
            {
                var enChart = (EnChart)sender;
                var mousePos = e.GetPosition(enChart);
                movePosDict[enChart] = mousePos;
            }
        }

        GC.KeepAlive(this);
    }

    private void OnMouseUp(object sender, MouseButtonEventArgs e)
    {
        // A release without a started drag is ignored, and the flag is cleared before the DragEnd
        // calls.
        if (e.ChangedButton == MouseButton.Middle && isDragging)
        {
            isDragging = false;
            if (IsSyncMode)
            {
                foreach (var current in sources)
                {
                    if (current.GetType() == typeof(EnChart)) ((EnChart)current).Context.DragEnd();
                }
            }
            else
            {
                ((EnChart)sender).Context.DragEnd();
            }
        }

        GC.KeepAlive(this);
    }
}
