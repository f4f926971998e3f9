/*
 * Wraps a caller-supplied ARGB pixel pointer as a chart image object. Build copies the pixels into
 * unmanaged memory that this object owns, builds the native object with the bounds l, t, r, b plus
 * the image type and size, and then attaches the copy. Dispose or the finalizer frees that copy
 * before the base class cleans up.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using CLRLiteC;

namespace EnChartPresentation
{
    public class EncImageStream : EncObject
    {
        /// <summary>
        /// Caller-owned source pixels; they are read only during Build, which copies width*height*4
        /// bytes from this pointer.
        /// </summary>
        public IntPtr image;
        public ImageType imageType;
        public int width;
        public int height;
        public double l;
        public double t;
        public double r;
        public double b;
        /// <summary>
        /// Set true by Build once a copy exists; ReleaseBuffer does not reset it.
        /// </summary>
        internal bool isBuffer;
        internal unsafe byte* buf;

        private unsafe void ReleaseBuffer()
        {
            // The null check lets Build and both Dispose paths call this repeatedly without
            // freeing twice.
            if (buf != null)
            {
                Marshal.FreeHGlobal((IntPtr)buf);
                buf = null;
            }
        }

        public unsafe EncImageStream()
        {
            imageType = ImageType.argb;
            width = 0;
            height = 0;
            l = 0;
            t = 0;
            r = 0;
            b = 0;
            isBuffer = false;
            buf = null;
        }

        ~EncImageStream()
        {
            Dispose(false);
        }

        /// <summary>
        /// Copies width x height ARGB pixels from image into buf, which this object owns, and hands
        /// them to the engine with the object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Build(EncLayer layer)
        {
            // Always 4 bytes per pixel, whatever imageType is set to; for example, 100 x 50 gives
            // 20000 bytes. The product is an int, so very large sizes overflow.
            int size = width * height * 4;
            // Frees any copy left by an earlier Build, so rebuilding does not leak the previous
            // buffer.
            ReleaseBuffer();
            buf = (byte*)Marshal.AllocHGlobal(size);
            Buffer.MemoryCopy((void*)image, buf, size, size);
            isBuffer = true;
            // If the native build fails, the copy stays in buf until the next Build or Dispose
            // frees it.
            if (!BuildNative(layer, ObjType.ImageStream, new double[] { l, t, r, b }, new double[] { (int)imageType, width, height }))
            {
                return false;
            }
            // Counts as success only when the native call returns 1.
            return util.NativeSetObjectImage((_iencx.IEncLayerObj*)m_iObj, buf, width, height) == 1;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The finally block makes base cleanup run even if freeing the buffer throws.
                try
                {
                    ReleaseBuffer();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseBuffer();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
