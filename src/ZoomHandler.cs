/*
 * Zooms charts by one step for each mouse-wheel event: a positive Delta zooms in, and zero or a
 * negative Delta zooms out. OnInit and OnRelease attach and detach the wheel handler on sources
 * whose exact type is EnChart. In sync mode one wheel event zooms every EnChart source; otherwise
 * it zooms only the chart that raised the event.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace EnChartPresentation
{
    public class ZoomHandler : HandlerBase
    {
        private MouseWheelEventHandler OnMouseWheelHandler;

        public ZoomHandler()
        {
            try
            {
                OnMouseWheelHandler = OnMouseWheel;
            }
            catch (Exception) { Dispose(true); throw; }
        }

        protected override void OnInit(object source)
        {
            // The exact type check means a subclass of EnChart is neither hooked nor unhooked.
            if (source.GetType() != typeof(EnChart)) return;
            ((EnChart)source).MouseWheel += OnMouseWheelHandler;
            GC.KeepAlive(this);
        }

        protected override void OnRelease(object source)
        {
            if (source.GetType() != typeof(EnChart)) return;
            ((EnChart)source).MouseWheel -= OnMouseWheelHandler;
            GC.KeepAlive(this);
        }

        void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e != null)
            {
                if (IsSyncMode)
                {
                    foreach (object source in sources)
                    {
                        // A source that is not exactly an EnChart is skipped.
                        if (source.GetType() != typeof(EnChart))
                        {
                            continue;
                        }
                        EnChart enChart = (EnChart)source;
                        // A Delta of exactly 0 falls into ZoomOut.
                        if (e.Delta > 0) enChart.Context.ZoomIn(1); else enChart.Context.ZoomOut(1);
                    }
                }
                else
                {
                    // The cast relies on the sender being an EnChart, which holds because OnInit
                    // attaches this handler only to EnChart sources.
                    EnChart enChart = (EnChart)sender;
                    if (e.Delta > 0) enChart.Context.ZoomIn(1); else enChart.Context.ZoomOut(1);
                }
                GC.KeepAlive(this);
            }
        }
    }
}
