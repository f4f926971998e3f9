/*
 * Builds the chart in code and runs it as a WPF application. Main configures one EnChartContext,
 * attaches four mouse handlers and a symbol layer and an own-ship layer, and sets the view and
 * adds objects only after Initialize succeeds. The chart and a mini map share one Grid cell, with
 * the mini map in the bottom right corner over the chart. The context is disposed once Run
 * returns, after the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EnChartPresentation;

namespace EnChartExample
{
    /// <summary>
    /// A chart with two tracks, own ship, a mini map and the mouse handlers: wheel zoom,
    /// middle-button drag, cursor position (in the title) and distance measuring.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF creates windows only on a single-threaded apartment thread, so Main needs this
        /// attribute.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var context = new EnChartContext
            {
                ConfigPath = "enc.cfg",
                MaxWidth = 1920,
                MaxHeight = 1080,
                Width = 800,
                Height = 600,
                Background = Colors.LightSteelBlue,
                IsInitializeRender = true
            };
            var cursor = new CursorHandler();
            context.AddHandler(new ZoomHandler()).AddHandler(new DragHandler()).AddHandler(cursor)
                .AddHandler(new DistanceHandler(new DistanceCalculatorOptions()));
            var symbols = context.CreateSymbolLayer(1, 1);
            var ownship = context.CreateOwnshipLayer(2, 1);
            context.AddLayer(symbols).AddLayer(ownship);
            if (!context.Initialize()) return;

            context.SetLonLat(new Point(123, 31));
            symbols.AddSymbol(new EncTrack { lon = 126.5, lat = 33.5 });
            symbols.AddSymbol(new EncTrack { lon = 127.5, lat = 34.5, trackType = TrackType.Air });
            ownship.AddOwnship(new EncOwnship());

            var grid = new Grid();
            grid.Children.Add(new EnChart { Context = context });
            grid.Children.Add(new EnMiniMap
            {
                Context = context.CreateMinimap(new MinimapOptions()),
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Bottom
            });
            var window = new Window { Title = "EnChartPresentation", Width = 816, Height = 639, Content = grid };
            // The title is replaced on every property change, whichever property changed.
            cursor.PropertyChanged += (sender, e) => window.Title = cursor.CursorValue;
            new Application().Run(window);
            context.Dispose();
        }
    }
}
