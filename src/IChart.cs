/*
 * Declares the contracts for layers, mouse handlers, chart objects, object info and the layer
 * editor, plus the delegates for render events. Layers and handlers each have a paired Init and
 * Release call: a layer gets the EnChartContext, while a handler takes any object as its source.
 */
using System;
using System.Windows;

namespace EnChartPresentation
{
    public delegate void ChartRenderHandler(object sender, EventArgs e);

    public delegate void LayerRenderEvent(object sender, LayerRenderEventArgs e);

    /// <summary>
    /// Render callback handed to the engine; it is called with the frame size.
    /// </summary>
    public delegate void LayerRenderHandler(int width, int height);

    public interface IChartLayer
    {
        uint ID { get; }

        void Init(EnChartContext context);

        void Release(EnChartContext context);
    }

    public interface IChartHandler
    {
        void Init(object source);

        void Release(object source);
    }

    public interface IChartObject
    {
        uint ID { get; }
    }

    public interface IChartObjectInfo
    {
        uint ID { get; }

        ObjType Type { get; }
    }

    public interface IChartLayerEditor
    {
        bool Select(Point target);

        bool RemovePoint(Point target);

        bool Remove();

        IChartObjectInfo End();
    }

    public interface IEncEdges
    {
        Point[] Edges { get; set; }

        /// <summary>
        /// Returning IEncEdges lets edge setting be chained in one expression.
        /// </summary>
        IEncEdges SetEdges(params Point[] points);
    }
}
