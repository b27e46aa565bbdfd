/*
 * Owns one native vessel shape in swlibDLL and exposes its dimensions, top and side polygons,
 * cutout polygons and a checksum through P/Invoke calls on the stored handle. The shape is
 * allocated on construction, or replaced by CreateFromBuffer or CreateFromType, which free the
 * current native shape before allocating another. SaveToBuffer and SaveToFile write it out. With
 * no handle, getters return 0, null or an empty list. The native shape is freed once, by Dispose
 * or by the finalizer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Taltezo.Services.Calculations;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.Common
{
    internal class VesselShape : IDisposable
    {
        /// <summary>
        /// Limits passed to every AllocateShape call in this class.
        /// </summary>
        const uint MAX_POINTS                = 150;
        const uint MAX_CUTOUTS               = 5;
        /// <summary>
        /// Native calls report success as 0; every result check here compares with this.
        /// </summary>
        const uint SUCCESS                   = 0x00000000;
        const uint POLYGON_MODEL_TO_LARGE    = 0x01013101;
        const uint VESSELSHAPE_ERROR_FORMAT  = 0x01013201;
        const uint VESSELSHAPE_NOT_FOUND     = 0x01013202;

        /// <summary>
        /// Passed to the native library by value, so these numbers must match the library's shape
        /// types.
        /// </summary>
        private enum eVesselShape : uint
        {
            VS_SHIP = 0, 
            VS_RIG = 1,
            VS_JACKUP3 = 2,
            VS_JACKUP4 = 3,   
        };

        /// <summary>
        /// Passed by value to VesselShapeDLL_GetViewCrc, so the numbers must match the library's
        /// view types.
        /// </summary>
        private enum eVesselShapeView : uint
        {
            VSV_TOP = 0,
            VSV_SIDE = 1,
            VSV_TOPCUTOUT = 2,
            VSV_SIDECUTOUT = 3,
        }
        [DllImport("swlibDLL.dll")]
        static extern private IntPtr VesselShapeDLL_AllocateShape(uint uiMaxPoints, Boolean bSideView, uint uiMaxCutouts);
        [DllImport("swlibDLL.dll")]
        static extern private void VesselShapeDLL_FreeShape(IntPtr psha);
        [DllImport("swlibDLL.dll")]
        static extern private void VesselShapeDLL_ClearShape(IntPtr psha);
        [DllImport("swlibDLL.dll")]
        static extern private uint VesselShapeDLL_GetShapeFromBuffer(IntPtr pcBuffer, uint uiLength, IntPtr psha);
        [DllImport("swlibDLL.dll")]
        static extern private uint VesselShapeDLL_GetShape(eVesselShape type, float fLength, float fWidth, float fHeight, IntPtr psha);
        [DllImport("swlibDLL.dll")]
        static extern private uint VesselShapeDLL_SaveShapeToBuffer(IntPtr pcBuffer, uint uiLength, IntPtr psha);
        [DllImport("swlibDLL.dll", CharSet = CharSet.Auto)]
	    static extern private uint VesselShapeDLL_SaveShapeToFile(string pcFile, IntPtr psha);
        [DllImport("swlibDLL.dll")]
	    static extern private IntPtr VesselShapeDLL_GetTopView(IntPtr psha);
        [DllImport("swlibDLL.dll")]
	    static extern private IntPtr VesselShapeDLL_GetSideView(IntPtr psha);
        [DllImport("swlibDLL.dll")]
	    static extern private IntPtr VesselShapeDLL_GetTopViewCutout(IntPtr psha, uint uiCutoutIndex);
        [DllImport("swlibDLL.dll")]
	    static extern private IntPtr VesselShapeDLL_GetSideViewCutout(IntPtr psha, uint uiCutoutIndex);

        [DllImport("swlibDLL.dll")]
        static extern private uint VesselShapeDLL_SetTopView(IntPtr psha, IntPtr ppol);

        [DllImport("swlibDLL.dll")]
        static extern private uint VesselShapeDLL_SetSideView(IntPtr psha, IntPtr ppol);

        [DllImport("swlibDLL.dll")]
        static extern private uint VesselShapeDLL_SetTopViewCutout(IntPtr psha, uint uiCutoutIndex, IntPtr ppol);

        [DllImport("swlibDLL.dll")]
        static extern private uint VesselShapeDLL_SetSideViewCutout(IntPtr psha, uint uiCutoutIndex, IntPtr ppol);

        // Dims
        [DllImport("swlibDLL.dll")]
	    static extern private float VesselShapeDLL_GetLength(IntPtr psha);
        [DllImport("swlibDLL.dll")]
	    static extern private float VesselShapeDLL_GetWidth(IntPtr psha);
        [DllImport("swlibDLL.dll")]
	    static extern private float VesselShapeDLL_GetHeight(IntPtr psha);
        
        // Private members
        private IntPtr _unmanagedHandle = IntPtr.Zero;
        //
        // Construction
        public VesselShape()
        {
           // Allocated with a side view; if allocation returns zero, the getters act as for an
           // empty shape.
           _unmanagedHandle = VesselShapeDLL_AllocateShape(MAX_POINTS, true, MAX_CUTOUTS);
        }
        //
        // Destruction
        ~VesselShape()
        {
            Dispose(false);
        }
        // Construct from unmanaged handle
        public VesselShape(IntPtr unmanagedHandle)
        {
            // The object takes over this handle: Dispose and the finalizer free it, so the caller
            // must not free it as well.
            if (unmanagedHandle == IntPtr.Zero)
            {
                throw new ArgumentException();
            }

            _unmanagedHandle = unmanagedHandle;
        }
        //
        // Properties
        //
        public float Length
        {
            get
            {
                if (_unmanagedHandle == IntPtr.Zero)
                {
                    return 0;
                }
                return VesselShapeDLL_GetLength(_unmanagedHandle);
            }
        }
        public float Width
        {
            get
            {
                if (_unmanagedHandle == IntPtr.Zero)
                {
                    return 0;
                }
                return VesselShapeDLL_GetWidth(_unmanagedHandle);
            }
        }
        public float Height
        {
            get
            {
                if (_unmanagedHandle == IntPtr.Zero)
                {
                    return 0;
                }
                return VesselShapeDLL_GetHeight(_unmanagedHandle);
            }
        }
        //
        // Top view
        public Polygon TopView
        {
            get
            {
                if (_unmanagedHandle == IntPtr.Zero)
                {
                    return null;
                }
                // Each read wraps the current native pointer in a new Polygon.
                IntPtr p = VesselShapeDLL_GetTopView(_unmanagedHandle);
                return new Polygon(p);
            }
            set
            {
                // With no handle the assignment is ignored; otherwise a non-zero native result
                // throws.
                if ((_unmanagedHandle != IntPtr.Zero) && (VesselShapeDLL_SetTopView(_unmanagedHandle, value.Handle) != SUCCESS))
                {
                    throw new VesselSpecificationException("Unable to update top view");
                }

            }
        }

        // Side view
        public Polygon SideView
        {
            get
            {
                if (_unmanagedHandle == IntPtr.Zero)
                {
                    return null;
                }
                IntPtr p = VesselShapeDLL_GetSideView(_unmanagedHandle);
                return new Polygon(p);
            }
            set
            {
                if ((_unmanagedHandle != IntPtr.Zero) && (VesselShapeDLL_SetSideView(_unmanagedHandle, value.Handle) != SUCCESS))
                {
                    throw new VesselSpecificationException("Unable to update side view");
                }
            }
        }

        // Top view cutouts
        public ICollection<Polygon> TopViewCutout
        {
            get
            {
                if (_unmanagedHandle == IntPtr.Zero)
                {
                    return new List<Polygon>(0);
                }

                List<Polygon> cutoutList = new List<Polygon>();
                IntPtr p = IntPtr.Zero;
                uint cutoutIndex = 0;
                do
                {
                    // Indices are tried from 0 upward until the library returns a zero pointer, so
                    // the list holds the cutouts before the first missing index.
                    p = VesselShapeDLL_GetTopViewCutout(_unmanagedHandle, cutoutIndex++);
                    if (p != IntPtr.Zero)
                    {
                        cutoutList.Add(new Polygon(p));
                    }
                } while (p != IntPtr.Zero);

                return cutoutList;
            }
            set
            {
                int cutoutIndex = 0;
                foreach (Polygon p in value)
                {
                    // Cutouts go to slots 0, 1, 2 and on in the collection's order; when one
                    // fails, the slots before it are already written when the exception is thrown.
                    if (VesselShapeDLL_SetTopViewCutout(_unmanagedHandle, (uint)cutoutIndex++, p.Handle) != SUCCESS)
                    {
                        throw new VesselSpecificationException("Unable to update top view cutout");
                    }
                }
            }
        }

        // Side view cutouts
        public ICollection<Polygon> SideViewCutout
        {
            get
            {
                if (_unmanagedHandle == IntPtr.Zero)
                {
                    return new List<Polygon>(0);
                }

                List<Polygon> cutoutList = new List<Polygon>();
                IntPtr p = IntPtr.Zero;
                uint cutoutIndex = 0;
                do
                {
                    p = VesselShapeDLL_GetSideViewCutout(_unmanagedHandle, cutoutIndex++);
                    if (p != IntPtr.Zero)
                    {
                        cutoutList.Add(new Polygon(p));
                    }
                } while (p != IntPtr.Zero);

                return cutoutList;
            }
            set
            {
                int cutoutIndex = 0;
                foreach (Polygon p in value)
                {
                    if (VesselShapeDLL_SetSideViewCutout(_unmanagedHandle, (uint)cutoutIndex++, p.Handle)!= SUCCESS)
                    {
                        throw new VesselSpecificationException("Unable to update side view cutout");
                    }
                }
            }
        }
        //
        // Public Methods
        //
        public bool CreateFromBuffer(byte[] buffer)
        {
            uint result = 0;
            // Check if already exists
            if (_unmanagedHandle != IntPtr.Zero) {
                // The old shape is freed first, so after a failure below this object holds a new
                // shape or no handle, never the previous shape.
                VesselShapeDLL_FreeShape(_unmanagedHandle);
            }
            // Always allocated with a side view, unlike CreateFromType.
            _unmanagedHandle = VesselShapeDLL_AllocateShape(MAX_POINTS, true, MAX_CUTOUTS);
            if (_unmanagedHandle == IntPtr.Zero) {
                return false;
            }
            // A null buffer throws here, after the new native shape is already allocated.
            uint fsize = Convert.ToUInt32(buffer.Length);

            // Pinned so the garbage collector cannot move the array while native code reads it
            // through the raw pointer; the pin is released right after the call.
            GCHandle gchandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            IntPtr bufferPtr  = gchandle.AddrOfPinnedObject();
            result = VesselShapeDLL_GetShapeFromBuffer(bufferPtr, fsize, _unmanagedHandle);
            gchandle.Free();

            return (result == SUCCESS);
        }
        public bool CreateFromType(SymbolShape type, float length, float width, float height)
        {
            eVesselShape shapeType;

            // Ship and any type not listed map to the ship shape.
            switch (type)
            {
                case SymbolShape.Rig:
                    shapeType = eVesselShape.VS_RIG;
                    break;
                case SymbolShape.Jackup_3_Leg:
                    shapeType = eVesselShape.VS_JACKUP3;
                    break;
                case SymbolShape.Jackup_4_Leg:
                    shapeType = eVesselShape.VS_JACKUP4;
                    break;
                case SymbolShape.Ship:
                default:
                    shapeType = eVesselShape.VS_SHIP;
                    break;
            }

            uint result = 0;
            // For example, height 0 or -2 allocates without a side view, while 8.5 allocates with
            // one.
            Boolean sideview = (height > 0);

            // No height, no sideview!
            // Check if already exists
            if (_unmanagedHandle != IntPtr.Zero)
            {
                VesselShapeDLL_FreeShape(_unmanagedHandle);
            }
            _unmanagedHandle = VesselShapeDLL_AllocateShape(MAX_POINTS, sideview, MAX_CUTOUTS);
            if (_unmanagedHandle == IntPtr.Zero)
            {
                return false;
            }
            result = VesselShapeDLL_GetShape(shapeType, length, width, height, _unmanagedHandle);

            return (result == SUCCESS);
        }
        public Boolean SaveToBuffer(byte[] buffer)
        {
            if (_unmanagedHandle != IntPtr.Zero)
            {
                uint result = 0;
                uint fsize = Convert.ToUInt32(buffer.Length);

                GCHandle gchandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                IntPtr bufferPtr  = gchandle.AddrOfPinnedObject();
                
                result = VesselShapeDLL_SaveShapeToBuffer(bufferPtr, fsize, _unmanagedHandle);
                gchandle.Free();

                return (result == SUCCESS);
            }
            return false;
        }
        public Boolean SaveToFile(string filePath)
        {
            if (_unmanagedHandle != IntPtr.Zero)
            {
                uint result = 0;

                // CharSet.Auto marshals the path as a Unicode string on Windows NT-based systems.
                result = VesselShapeDLL_SaveShapeToFile(filePath, _unmanagedHandle);

                return (result == SUCCESS);
            }
            return false;
        }

        [DllImport("swlibDLL.dll")]
        static extern private uint VesselShapeDLL_GetViewCrc(IntPtr psha, eVesselShapeView view, out ushort puhCrc);

        public ushort CheckSum
        {
            get
            {
                if (_unmanagedHandle == IntPtr.Zero)
                {
                    return  (ushort) 0;
                }
                // The four view CRCs are added in 16-bit arithmetic, so the sum wraps: 0xFFF0 plus
                // 0x0020 gives 0x0010. The native return codes are not checked.
                ushort  result      = 0;
                ushort  componentCrc = 0;

                VesselShapeDLL_GetViewCrc(_unmanagedHandle, eVesselShapeView.VSV_SIDE, out componentCrc);
                result += componentCrc;

                VesselShapeDLL_GetViewCrc(_unmanagedHandle, eVesselShapeView.VSV_TOP, out componentCrc);
                result += componentCrc;

                VesselShapeDLL_GetViewCrc(_unmanagedHandle, eVesselShapeView.VSV_SIDECUTOUT, out componentCrc);
                result += componentCrc;

                VesselShapeDLL_GetViewCrc(_unmanagedHandle, eVesselShapeView.VSV_TOPCUTOUT, out componentCrc);
                result += componentCrc;

                return (result);
            }
        }
        //
        // IDisposable interface
        //
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing,
        /// or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed before freeing; this path and the finalizer end in the
            // same native free.
            GC.SuppressFinalize(this);
            Dispose(true);
        }
        /// <summary>
        /// Releases unmanaged resources 
        /// </summary>
        /// <param name="disposing">
        /// <para>True if invoked from the Dispose() method.</para>
        /// Otherwise false.
        /// </param>
        //
        private void Dispose(bool disposing)
        {
            // The flag makes a second Dispose, or the finalizer after an explicit Dispose, do
            // nothing, so the native shape is freed once. The disposing argument does not change
            // what is freed.
            if (!_disposed)
            {
                if (_unmanagedHandle != IntPtr.Zero)
                {
                    VesselShapeDLL_FreeShape(_unmanagedHandle);
                }
                _disposed = true;
            }
        }
        private Boolean _disposed = false;
    }
}
