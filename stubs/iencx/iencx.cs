// Stand-in for the native chart engine (_iencx, CLRLiteC.util, Module1), which cannot be had here.
// It keeps the engine's state (view, layers, objects, measuring, selection, mini maps) and draws no
// chart: a render fills the frame with the background colour and calls the render callbacks.
// Zoom times and screen interpolation are taken but the stand-in changes the view at once.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using _iencx;
using CLRLiteC;

namespace _iencx
{
    // Opaque handles: a pointer to one of these is a key in util's handle table, never dereferenced.
    public struct IEnChart { }

    public struct IEncLayerMgr { }

    public struct IEncSettings { }

    public struct IEncMinimap { }

    public struct IEncTracemap { }

    public struct IEncLayer { }

    public struct IEncOverlay { }

    public struct IEncSymbol { }

    public struct IEncLayerObj { }

    /// <summary>
    /// Paint as the engine takes it: colours packed as ARGB, styles as numbers.
    /// </summary>
    public struct _t_color_
    {
        public bool IsStroke;
        public uint LineColor;
        public float StrokeWidth;
        public int StrokeType;
        public int StrokeStyle;
        public short UserStrokeStyle;
        public bool IsFill;
        public uint FillColor;
        public int FillType;
        public int FillStyle;
        public short UserFillStyle;
    }
}

namespace CLRLiteC
{
    internal sealed class Chart
    {
        internal nint Handle;
        internal nint LayerMgr;
        internal string Config;
        internal uint Background;
        internal int Width;
        internal int Height;
        // The view: lower-left corner in degrees and degrees per pixel.
        internal double Lon;
        internal double Lat;
        internal double Res = 0.01;
        internal byte[] Frame = Array.Empty<byte>();
        internal IntPtr RenderHook;
        internal bool Destroyed;
        internal float[] DragFrom;
        internal List<double[]> Measure;
        internal bool Measuring;
        internal _t_color_ MeasurePaint;
        internal int MeasureUnit;
        internal short MeasureTextSize;
        internal int MeasureType;
        internal readonly List<Layer> Layers = new List<Layer>();
        internal readonly List<Minimap> Minimaps = new List<Minimap>();
    }

    internal sealed class Layer
    {
        internal nint Handle;
        internal Chart Chart;
        internal uint Id;
        internal bool Show;
        internal bool OverrideRender;
        internal IntPtr Render;
        internal Obj Selected;
        internal int SelectedPoint;
        internal readonly List<Obj> Objects = new List<Obj>();
    }

    internal sealed class Obj
    {
        internal nint Handle;
        internal uint Id;
        internal int Type;
        internal uint Owner;
        internal int Order;
        internal bool Show;
        internal bool Select;
        internal _t_color_ Paint;
        // Longitude/latitude pairs.
        internal List<double> Points;
        internal double[] Values;
        internal string[] Texts;
        internal byte[] Image;
        internal int ImageWidth;
        internal int ImageHeight;
    }

    internal sealed class Minimap
    {
        internal nint Handle;
        internal Chart Chart;
        internal double Lon;
        internal double Lat;
        internal double Scale;
        internal int DueTime;
        internal int Position;
        internal bool IsMove;
        internal bool IsOwnship;
        internal bool IsTrack;
        internal bool IsShow;
        internal bool BoxShow;
        internal bool SymShow;
        internal bool SideShow;
        internal int Width;
        internal int Height;
        internal byte[] Frame;
    }

    public static unsafe class util
    {
        private const double SelectRadius = 5;

        private static readonly Dictionary<nint, object> handles = new Dictionary<nint, object>();

        private static nint lastHandle;

        private static nint AddHandle(object item)
        {
            lock (handles)
            {
                handles[++lastHandle] = item;
                return lastHandle;
            }
        }

        internal static T Get<T>(void* handle) where T : class
        {
            lock (handles)
            {
                return handles.TryGetValue((nint)handle, out var item) ? item as T : null;
            }
        }

        private static void FreeHandle(nint handle)
        {
            lock (handles)
            {
                handles.Remove(handle);
            }
        }

        #region Chart

        public static IEnChart* NativeCreateChart(string config, int width, int height, uint background)
        {
            // The engine cannot start without a configuration; the file itself is not read.
            if (string.IsNullOrEmpty(config)) return null;
            var chart = new Chart { Config = config, Background = background };
            chart.Handle = AddHandle(chart);
            chart.LayerMgr = AddHandle(chart);
            Resize(chart, width, height);
            return (IEnChart*)chart.Handle;
        }

        public static int NativeDestroyChart(IEnChart* handle)
        {
            var chart = Get<Chart>(handle);
            if (chart == null) return 0;
            chart.Destroyed = true;
            foreach (var layer in chart.Layers) FreeLayer(layer);
            foreach (var minimap in chart.Minimaps) FreeHandle(minimap.Handle);
            chart.Layers.Clear();
            chart.Minimaps.Clear();
            FreeHandle(chart.LayerMgr);
            FreeHandle(chart.Handle);
            return 1;
        }

        public static IEncLayerMgr* NativeLayerMgr(IEnChart* handle)
        {
            var chart = Get<Chart>(handle);
            return chart == null ? null : (IEncLayerMgr*)chart.LayerMgr;
        }

        public static int NativeSetRenderHook(IEnChart* handle, IntPtr render)
        {
            var chart = Get<Chart>(handle);
            if (chart == null) return 0;
            chart.RenderHook = render;
            return 1;
        }

        public static int NativeSetSize(IEnChart* handle, int width, int height)
        {
            var chart = Get<Chart>(handle);
            if (chart == null || width < 0 || height < 0) return 0;
            Resize(chart, width, height);
            return Changed(chart);
        }

        public static int NativeSetLonLat(IEnChart* handle, double lon, double lat, bool isScreen)
        {
            var chart = Get<Chart>(handle);
            if (chart == null) return 0;
            chart.Lon = lon;
            chart.Lat = lat;
            return Changed(chart);
        }

        /// <summary>
        /// Moves the map by pixels: +x left, +y up.
        /// </summary>
        public static int NativeMoveScreen(IEnChart* handle, int x, int y)
        {
            var chart = Get<Chart>(handle);
            if (chart == null) return 0;
            chart.Lon += x * chart.Res;
            chart.Lat -= y * chart.Res;
            return Changed(chart);
        }

        public static int NativeZoomIn(IEnChart* handle, int time)
        {
            return Zoom(Get<Chart>(handle), 0.5);
        }

        public static int NativeZoomOut(IEnChart* handle, int time)
        {
            return Zoom(Get<Chart>(handle), 2.0);
        }

        public static int NativeDragBegin(IEnChart* handle, float x, float y)
        {
            var chart = Get<Chart>(handle);
            if (chart == null) return 0;
            chart.DragFrom = new[] { x, y };
            return 1;
        }

        /// <summary>
        /// The map follows the mouse from the last drag point.
        /// </summary>
        public static int NativeDragMove(IEnChart* handle, float x, float y)
        {
            var chart = Get<Chart>(handle);
            if (chart == null || chart.DragFrom == null) return 0;
            chart.Lon -= (x - chart.DragFrom[0]) * chart.Res;
            chart.Lat += (y - chart.DragFrom[1]) * chart.Res;
            chart.DragFrom = new[] { x, y };
            return Changed(chart);
        }

        public static int NativeDragEnd(IEnChart* handle)
        {
            var chart = Get<Chart>(handle);
            if (chart == null || chart.DragFrom == null) return 0;
            chart.DragFrom = null;
            return 1;
        }

        /// <summary>
        /// Starts a measurement at the screen point; a finished one is replaced. The last point
        /// follows the mouse until the next CalAddLoc.
        /// </summary>
        public static int NativeCalBegin(IEnChart* handle, float x, float y, _t_color_* paint, int unit, short textSize, int type)
        {
            var chart = Get<Chart>(handle);
            if (chart == null) return 0;
            chart.Measure = new List<double[]> { LonLat(chart, x, y), LonLat(chart, x, y) };
            chart.Measuring = true;
            chart.MeasurePaint = *paint;
            chart.MeasureUnit = unit;
            chart.MeasureTextSize = textSize;
            chart.MeasureType = type;
            return Changed(chart);
        }

        public static int NativeCalMove(IEnChart* handle, float x, float y)
        {
            var chart = Get<Chart>(handle);
            if (chart == null || !chart.Measuring) return 0;
            chart.Measure[chart.Measure.Count - 1] = LonLat(chart, x, y);
            return Changed(chart);
        }

        public static int NativeCalAddLoc(IEnChart* handle, float x, float y)
        {
            var chart = Get<Chart>(handle);
            if (chart == null || !chart.Measuring) return 0;
            chart.Measure[chart.Measure.Count - 1] = LonLat(chart, x, y);
            chart.Measure.Add(LonLat(chart, x, y));
            return Changed(chart);
        }

        public static int NativeCalEnd(IEnChart* handle)
        {
            var chart = Get<Chart>(handle);
            if (chart == null || !chart.Measuring) return 0;
            chart.Measuring = false;
            return Changed(chart);
        }

        public static int NativeCalRemove(IEnChart* handle)
        {
            var chart = Get<Chart>(handle);
            if (chart == null || chart.Measure == null) return 0;
            chart.Measure = null;
            chart.Measuring = false;
            return Changed(chart);
        }

        /// <summary>
        /// Ends the selection on every layer of the chart; 0 when nothing was selected.
        /// </summary>
        public static int NativeSelectEnd(IEnChart* handle, int mode)
        {
            var chart = Get<Chart>(handle);
            if (chart == null) return 0;
            var result = 0;
            foreach (var layer in chart.Layers)
            {
                if (layer.Selected == null) continue;
                layer.Selected.Select = false;
                layer.Selected = null;
                result = 1;
            }

            return result == 1 ? Changed(chart) : 0;
        }

        public static int NativeXY2LL(IEnChart* handle, float x, float y, double* lon, double* lat)
        {
            var chart = Get<Chart>(handle);
            if (chart == null) return 0;
            var lonLat = LonLat(chart, x, y);
            *lon = lonLat[0];
            *lat = lonLat[1];
            return 1;
        }

        /// <summary>
        /// The last rendered frame, BGRA, width x height; null while the view is empty.
        /// </summary>
        public static byte* NativeFrame(IEnChart* handle, int* width, int* height)
        {
            var chart = Get<Chart>(handle);
            if (chart == null || chart.Frame.Length == 0) return null;
            *width = chart.Width;
            *height = chart.Height;
            return (byte*)Marshal.UnsafeAddrOfPinnedArrayElement(chart.Frame, 0);
        }

        #endregion

        #region Layers

        public static IEncLayer* NativeAddLayer(IEncLayerMgr* manager, uint id, bool show, bool overrideRender)
        {
            var chart = Get<Chart>(manager);
            if (chart == null) return null;
            var layer = new Layer { Chart = chart, Id = id, Show = show, OverrideRender = overrideRender };
            layer.Handle = AddHandle(layer);
            chart.Layers.Add(layer);
            Changed(chart);
            return (IEncLayer*)layer.Handle;
        }

        public static int NativeRemoveLayer(IEncLayerMgr* manager, IEncLayer* handle)
        {
            var chart = Get<Chart>(manager);
            var layer = Get<Layer>(handle);
            if (chart == null || layer == null || !chart.Layers.Remove(layer)) return 0;
            FreeLayer(layer);
            return Changed(chart);
        }

        public static int NativeSetLayerRender(IEncLayer* handle, IntPtr render)
        {
            var layer = Get<Layer>(handle);
            if (layer == null) return 0;
            layer.Render = render;
            return 1;
        }

        /// <summary>
        /// Adds an object; uint.MaxValue takes the next free id, and an object with the same id is
        /// replaced. Points are longitude/latitude pairs.
        /// </summary>
        public static IEncLayerObj* NativeAddObject(IEncLayer* handle, uint id, int type, uint owner, int order, bool isShow, bool isSelect, _t_color_* paint, double[] points, double[] values, string[] texts)
        {
            var layer = Get<Layer>(handle);
            if (layer == null) return null;
            if (id == uint.MaxValue)
            {
                id = 0;
                while (Find(layer, id) != null) id++;
            }

            RemoveObject(layer, Find(layer, id));
            var item = new Obj
            {
                Id = id, Type = type, Owner = owner, Order = order, Show = isShow, Select = isSelect, Paint = *paint,
                Points = new List<double>(points ?? Array.Empty<double>()), Values = values ?? Array.Empty<double>(), Texts = texts ?? Array.Empty<string>()
            };
            item.Handle = AddHandle(item);
            layer.Objects.Add(item);
            Changed(layer.Chart);
            return (IEncLayerObj*)item.Handle;
        }

        public static int NativeSetObjectImage(IEncLayerObj* handle, byte* image, int width, int height)
        {
            var item = Get<Obj>(handle);
            if (item == null) return 0;
            item.Image = new ReadOnlySpan<byte>(image, width * height * 4).ToArray();
            item.ImageWidth = width;
            item.ImageHeight = height;
            return 1;
        }

        public static int NativeRemoveObject(IEncLayer* handle, uint id)
        {
            var layer = Get<Layer>(handle);
            if (layer == null || !RemoveObject(layer, Find(layer, id))) return 0;
            return Changed(layer.Chart);
        }

        /// <summary>
        /// The stand-in runs no periodic updates, so a period object is removed like any other.
        /// </summary>
        public static int NativeRemovePeriodObject(IEncLayer* handle, uint id)
        {
            return NativeRemoveObject(handle, id);
        }

        /// <summary>
        /// Returns the object's new status: 1 shown, 2 hidden, 0 when there is no such object.
        /// </summary>
        public static int NativeSetShowObject(IEncLayer* handle, uint id, bool show)
        {
            var layer = Get<Layer>(handle);
            var item = layer == null ? null : Find(layer, id);
            if (item == null) return 0;
            item.Show = show;
            Changed(layer.Chart);
            return show ? 1 : 2;
        }

        public static int NativeSelectClear(IEncLayer* handle, uint id, bool isAll)
        {
            var layer = Get<Layer>(handle);
            if (layer == null) return 0;
            var result = 0;
            foreach (var item in layer.Objects)
            {
                if (!isAll && item.Id != id) continue;
                item.Select = false;
                if (layer.Selected == item) layer.Selected = null;
                result = 1;
            }

            return result == 1 ? Changed(layer.Chart) : 0;
        }

        /// <summary>
        /// Selects the object with a point nearest the screen point, within SelectRadius pixels.
        /// </summary>
        public static int NativeSelect(IEncLayer* handle, float x, float y)
        {
            var layer = Get<Layer>(handle);
            if (layer == null) return 0;
            var chart = layer.Chart;
            var nearest = SelectRadius * SelectRadius;
            layer.Selected = null;
            foreach (var item in layer.Objects)
            {
                item.Select = false;
                for (var i = 0; i + 1 < item.Points.Count; i += 2)
                {
                    var dx = (item.Points[i] - chart.Lon) / chart.Res - x;
                    var dy = chart.Height - (item.Points[i + 1] - chart.Lat) / chart.Res - y;
                    if (dx * dx + dy * dy > nearest) continue;
                    nearest = dx * dx + dy * dy;
                    layer.Selected = item;
                    layer.SelectedPoint = i;
                }
            }

            if (layer.Selected == null) return 0;
            layer.Selected.Select = true;
            return Changed(chart);
        }

        #endregion

        #region Mini map

        public static IEncMinimap* NativeCreateMinimap(IEnChart* handle, double lon, double lat, int width, int height, double scale, int dueTime, int position, bool isMove, bool isOwnship, bool isTrack, bool isShow)
        {
            var chart = Get<Chart>(handle);
            if (chart == null || width <= 0 || height <= 0) return null;
            var minimap = new Minimap
            {
                Chart = chart, Lon = lon, Lat = lat, Width = width, Height = height, Scale = scale, DueTime = dueTime, Position = position,
                IsMove = isMove, IsOwnship = isOwnship, IsTrack = isTrack, IsShow = isShow,
                BoxShow = true, SymShow = true, SideShow = true, Frame = GC.AllocateArray<byte>(width * height * 4, true)
            };
            minimap.Handle = AddHandle(minimap);
            chart.Minimaps.Add(minimap);
            Changed(chart);
            return (IEncMinimap*)minimap.Handle;
        }

        public static int NativeMinimapShow(IEncMinimap* handle, bool boxShow, bool symShow, bool sideShow)
        {
            var minimap = Get<Minimap>(handle);
            if (minimap == null) return 0;
            minimap.BoxShow = boxShow;
            minimap.SymShow = symShow;
            minimap.SideShow = sideShow;
            minimap.IsShow = true;
            return Changed(minimap.Chart);
        }

        /// <summary>
        /// Moves the mini map's position; refused when it was created not movable.
        /// </summary>
        public static int NativeMinimapMove(IEncMinimap* handle, double lon, double lat, bool isScreen)
        {
            var minimap = Get<Minimap>(handle);
            if (minimap == null || !minimap.IsMove) return 0;
            minimap.Lon = lon;
            minimap.Lat = lat;
            return Changed(minimap.Chart);
        }

        public static byte* NativeMinimapFrame(IEncMinimap* handle, int* width, int* height)
        {
            var minimap = Get<Minimap>(handle);
            if (minimap == null) return null;
            *width = minimap.Width;
            *height = minimap.Height;
            return (byte*)Marshal.UnsafeAddrOfPinnedArrayElement(minimap.Frame, 0);
        }

        #endregion

        #region Model

        private static void Resize(Chart chart, int width, int height)
        {
            chart.Width = width;
            chart.Height = height;
            chart.Frame = GC.AllocateArray<byte>(width * height * 4, true);
        }

        private static int Zoom(Chart chart, double factor)
        {
            if (chart == null) return 0;
            var centerLon = chart.Lon + chart.Width / 2.0 * chart.Res;
            var centerLat = chart.Lat + chart.Height / 2.0 * chart.Res;
            chart.Res *= factor;
            chart.Lon = centerLon - chart.Width / 2.0 * chart.Res;
            chart.Lat = centerLat - chart.Height / 2.0 * chart.Res;
            return Changed(chart);
        }

        private static double[] LonLat(Chart chart, float x, float y)
        {
            return new[] { chart.Lon + x * chart.Res, chart.Lat + (chart.Height - y) * chart.Res };
        }

        private static Obj Find(Layer layer, uint id)
        {
            return layer.Objects.Find(item => item.Id == id);
        }

        internal static bool RemoveObject(Layer layer, Obj item)
        {
            if (item == null) return false;
            if (layer.Selected == item) layer.Selected = null;
            layer.Objects.Remove(item);
            FreeHandle(item.Handle);
            return true;
        }

        private static void FreeLayer(Layer layer)
        {
            foreach (var item in layer.Objects) FreeHandle(item.Handle);
            FreeHandle(layer.Handle);
        }

        /// <summary>
        /// Renders after a change, on the caller's synchronization context when it has one, as the
        /// engine renders on its own thread.
        /// </summary>
        internal static int Changed(Chart chart)
        {
            var context = SynchronizationContext.Current;
            if (context != null) context.Post(_ => Render(chart), null);
            else Render(chart);
            return 1;
        }

        private static void Render(Chart chart)
        {
            if (chart.Destroyed || chart.Frame.Length == 0) return;
            MemoryMarshal.Cast<byte, uint>(chart.Frame.AsSpan()).Fill(chart.Background);
            foreach (var minimap in chart.Minimaps)
            {
                MemoryMarshal.Cast<byte, uint>(minimap.Frame.AsSpan()).Fill(minimap.IsShow ? chart.Background : 0u);
            }

            foreach (var layer in chart.Layers.ToArray())
            {
                if (layer.Show && layer.Render != IntPtr.Zero) ((delegate* unmanaged<int, int, void>)layer.Render)(chart.Width, chart.Height);
            }

            if (chart.RenderHook != IntPtr.Zero) ((delegate* unmanaged<int, int, void>)chart.RenderHook)(chart.Width, chart.Height);
        }

        #endregion
    }
}

/// <summary>
/// The engine's layer editing and exception_ptr helpers.
/// </summary>
public static unsafe class Module1
{
    /// <summary>
    /// Removes the selected point of the selected object.
    /// </summary>
    public static int bpx(IEncLayer* handle)
    {
        var layer = util.Get<Layer>(handle);
        if (layer?.Selected == null || layer.SelectedPoint + 1 >= layer.Selected.Points.Count) return 0;
        layer.Selected.Points.RemoveRange(layer.SelectedPoint, 2);
        return util.Changed(layer.Chart);
    }

    /// <summary>
    /// Removes the selected object.
    /// </summary>
    public static int bpy(IEncLayer* handle)
    {
        var layer = util.Get<Layer>(handle);
        if (layer == null || !util.RemoveObject(layer, layer.Selected)) return 0;
        return util.Changed(layer.Chart);
    }

    /// <summary>
    /// Ends editing and returns the selected object, or null.
    /// </summary>
    public static void* bpz(IEncLayer* handle)
    {
        var layer = util.Get<Layer>(handle);
        var item = layer?.Selected;
        if (item == null) return null;
        layer.Selected = null;
        item.Select = false;
        return (void*)item.Handle;
    }

    public static uint brg(IEncLayerObj* handle)
    {
        return util.Get<Obj>(handle)?.Id ?? uint.MaxValue;
    }

    public static int brh(IEncLayerObj* handle)
    {
        return util.Get<Obj>(handle)?.Type ?? 0;
    }

    public static void __ExceptionPtrCopy(void* destination, void* source)
    {
        Buffer.MemoryCopy(source, destination, 16, 16);
    }

    public static void __ExceptionPtrDestroy(void* target)
    {
        new Span<byte>(target, 16).Clear();
    }
}
