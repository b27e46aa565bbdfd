using System.Runtime.InteropServices;

namespace Taltezo.Services.GeoLib
{
    /// <summary>
    /// Ellipsoid parameters as the native geolib_Ellipsoid fills them: semi-major axis a,
    /// semi-minor axis b, polar radius of curvature c = a*a/b, first and second eccentricity
    /// squared e2 and ei2, and flattening f.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct EllPar
    {
        public double a;
        public double b;
        public double c;
        public double e2;
        public double ei2;
        public double f;

        public EllPar(EllPar other)
        {
            a = other.a; b = other.b; c = other.c; e2 = other.e2; ei2 = other.ei2; f = other.f;
        }
    }
}
