/*
 * A layer for ownship objects, created either around an existing native layer pointer or from an
 * ID and a show flag. AddOwnship simply forwards to the base AddObject.
 */
using System;
using System.Runtime.InteropServices;
using _iencx;

namespace EnChartPresentation
{
    public class OwnshipLayer : EncLayer
    {
        internal unsafe OwnshipLayer(IEncLayer* layer) : base(layer) { }

        /// <param name="id">레이어 id 필수!</param>
        unsafe public OwnshipLayer(UInt32 id, Int16 show) : base(id, show) {}

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool AddOwnship(EncOwnship ownship)
        {
            return base.AddObject(ownship);
        }
    }
}
