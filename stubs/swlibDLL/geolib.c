/*
 * Stand-in for the geolib_* part of swlibDLL.dll (007 Services/GeoLib/Geocalc.cs): ellipsoids,
 * datum shifts, UTM, ECEF, geodesic and great-circle azimuth/distance, lever-arm moves, speed
 * transfer and geoid heights read from a grid file. Angles are radians, lengths metres.
 * Return codes are GeocalcResult: 0 Success, 1 IllegalInput, 3 SuspiciousInput, 6 EllipsoidUnknown,
 * 7 NoConvergence.
 */
#include <math.h>
#include <stdio.h>
#include <string.h>
#include <stdlib.h>
#include "swlib.h"

enum { GR_OK = 0, GR_ILLEGAL = 1, GR_SUSPICIOUS = 3, GR_ELL_UNKNOWN = 6, GR_NOCONV = 7 };

/* Same numbering as EllipsoidType, DatumType, DatumShiftType and UtmZoneMode. */
#define ELL_DEFAULT 0
#define ELL_COUNT 29
#define DATUM_CHECK 12
#define SHIFT_CHECK 20
#define ZONE_CHECK 3

typedef struct { double a, b, c, e2, ei2, f; } EllPar;

static const double ell_table[ELL_COUNT][2] = { /* semi-major axis, inverse flattening */
    {0, 0},
    {6378137.0, 298.257223563},   /* WGS 1984 */
    {6378388.0, 297.0},           /* Hayford 1910 */
    {6378388.0, 297.0},           /* International 1924 */
    {6377492.0176, 299.15281285}, /* Norwegian modified Bessel */
    {6378206.4, 294.9786982},     /* Clarke 1866 */
    {6377563.396, 299.3249646},   /* Airy 1830 */
    {6377340.189, 299.3249646},   /* Modified Airy */
    {6378160.0, 298.25},          /* Australian National */
    {6377397.155, 299.1528128},   /* Bessel 1841 */
    {6377483.865, 299.1528128},   /* Bessel 1841 Namibia */
    {6378249.145, 293.465},       /* Clarke 1880 */
    {6377298.556, 300.8017},      /* Everest Brunei */
    {6377276.345, 300.8017},      /* Everest 1830 */
    {6377301.243, 300.8017},      /* Everest 1956 */
    {6377304.063, 300.8017},      /* Everest 1948 */
    {6377295.664, 300.8017},      /* Everest 1969 */
    {6378166.0, 298.3},           /* Fischer 1960 */
    {6378155.0, 298.3},           /* Modified Fischer 1966 */
    {6378150.0, 298.3},           /* Fischer 1968 */
    {6378160.0, 298.247167427},   /* GRS 1967 */
    {6378137.0, 298.257222101},   /* GRS 1980 */
    {6378200.0, 298.3},           /* Helmert 1906 */
    {6378270.0, 297.0},           /* Hough */
    {6378245.0, 298.3},           /* Krassovsky */
    {6378160.0, 298.25},          /* South American 1969 */
    {6378165.0, 298.3},           /* WGS 1960 */
    {6378145.0, 298.25},          /* WGS 1966 */
    {6378135.0, 298.26},          /* WGS 1972 */
};

static int default_ell = 1;

static int ell_params(int t, EllPar *p)
{
    if (t == ELL_DEFAULT) t = default_ell;
    if (t < 1 || t >= ELL_COUNT) return 0;
    p->a = ell_table[t][0];
    p->f = 1.0 / ell_table[t][1];
    p->b = p->a * (1.0 - p->f);
    p->c = p->a * p->a / p->b;
    p->e2 = p->f * (2.0 - p->f);
    p->ei2 = p->e2 / (1.0 - p->e2);
    return 1;
}

static double norm2pi(double x) { x = fmod(x, 2 * M_PI); return x < 0 ? x + 2 * M_PI : x; }
static double normpi(double x) { x = norm2pi(x + M_PI) - M_PI; return x; }

SWLIB_API int geolib_CheckConsistency(int ell_chk, int ds, int dst, int uzm)
{
    return ell_chk == ELL_COUNT && ds == DATUM_CHECK && dst == SHIFT_CHECK && uzm == ZONE_CHECK;
}

SWLIB_API int geolib_Ellipsoid(int t, EllPar *ell)
{
    return ell_params(t, ell) ? GR_OK : GR_ELL_UNKNOWN;
}

SWLIB_API int geolib_SetDefaultEllipsoid(int t)
{
    if (t < 1 || t >= ELL_COUNT) return GR_ELL_UNKNOWN;
    default_ell = t;
    return GR_OK;
}

SWLIB_API int geolib_GetDefaultEllipsoid(void) { return default_ell; }

/* ---- ECEF ---- */
static void to_ecef(const EllPar *e, double lat, double lon, double h, double *x, double *y, double *z)
{
    double s = sin(lat), n = e->a / sqrt(1 - e->e2 * s * s);
    if (isnan(h)) h = 0;
    *x = (n + h) * cos(lat) * cos(lon);
    *y = (n + h) * cos(lat) * sin(lon);
    *z = (n * (1 - e->e2) + h) * s;
}

static void from_ecef(const EllPar *e, double x, double y, double z, double *lat, double *lon, double *h)
{
    double p = sqrt(x * x + y * y), la = atan2(z, p * (1 - e->e2)), n = e->a;
    int i;
    for (i = 0; i < 10; i++) {
        double s = sin(la);
        n = e->a / sqrt(1 - e->e2 * s * s);
        la = atan2(z + e->e2 * n * s, p);
    }
    *lat = la;
    *lon = atan2(y, x);
    *h = fabs(cos(la)) > 1e-10 ? p / cos(la) - n : fabs(z) - e->b;
}

SWLIB_API void geolib_GeogToEcef(double lat, double lon, double hgt, int ell, double *x, double *y, double *z)
{
    EllPar e;
    if (!ell_params(ell, &e)) { *x = *y = *z = NAN; return; }
    to_ecef(&e, lat, lon, hgt, x, y, z);
}

SWLIB_API void geolib_EcefToGeog(double x, double y, double z, int ell, double *lat, double *lon, double *hgt)
{
    EllPar e;
    if (!ell_params(ell, &e)) { *lat = *lon = *hgt = NAN; return; }
    from_ecef(&e, x, y, z, lat, lon, hgt);
}

/* ---- Datum shifts: three-parameter geocentric translations from the local datum to WGS 84 ---- */
typedef struct { int ell; double dx, dy, dz; } Datum;
enum { D_NAD27, D_ED50, D_ED87, D_MINNA, D_BAHIA, D_CAMPOS, D_ES, D_SANTOS, D_SIRGAS };
static const Datum datums[] = {
    {5, -8.0, 160.0, 176.0},          /* NAD27, Clarke 1866 */
    {3, -87.0, -98.0, -121.0},        /* ED50, International 1924 */
    {3, -82.981, -99.719, -110.709},  /* ED87 */
    {11, -92.0, -93.0, 122.0},        /* Minna, Clarke 1880 */
    {3, -151.99, 287.04, -147.45},    /* Aratu Bahia */
    {3, -157.84, 308.54, -146.6},     /* Aratu Campos */
    {3, -161.0, 308.0, -142.0},       /* Aratu Espirito Santo */
    {3, -158.0, 315.0, -148.0},       /* Aratu Santos */
    {21, 0.0, 0.0, 0.0},              /* SIRGAS 2000, GRS 1980 */
};
/* DatumShiftType in order: {from, to} with -1 for WGS 84. */
static const int shifts[SHIFT_CHECK][2] = {
    {-1, D_NAD27}, {D_NAD27, -1}, {-1, D_ED50}, {-1, D_ED87}, {D_ED50, -1}, {D_ED50, D_ED87},
    {D_ED87, -1}, {D_ED87, D_ED50}, {-1, D_MINNA}, {D_MINNA, -1}, {-1, D_BAHIA}, {D_BAHIA, -1},
    {-1, D_CAMPOS}, {D_CAMPOS, -1}, {-1, D_ES}, {D_ES, -1}, {-1, D_SANTOS}, {D_SANTOS, -1},
    {-1, D_SIRGAS}, {D_SIRGAS, -1},
};

SWLIB_API int geolib_DatumShift(int dst, double lat, double lon, double hgt, double *lat_c, double *lon_c, double *hgt_c)
{
    EllPar e;
    double x, y, z;
    int from, to;
    if (dst < 0 || dst >= SHIFT_CHECK || isnan(lat) || isnan(lon) || fabs(lat) > M_PI / 2) return GR_ILLEGAL;
    from = shifts[dst][0];
    to = shifts[dst][1];
    ell_params(from < 0 ? 1 : datums[from].ell, &e);
    to_ecef(&e, lat, lon, hgt, &x, &y, &z);
    if (from >= 0) { x += datums[from].dx; y += datums[from].dy; z += datums[from].dz; }
    if (to >= 0) { x -= datums[to].dx; y -= datums[to].dy; z -= datums[to].dz; }
    ell_params(to < 0 ? 1 : datums[to].ell, &e);
    from_ecef(&e, x, y, z, lat_c, lon_c, hgt_c);
    if (isnan(hgt)) *hgt_c = NAN;
    return GR_OK;
}

/* ---- UTM (transverse Mercator, k0 0.9996, false easting 500 km, false northing 10 000 km south) ---- */
#define K0 0.9996
#define DEG (M_PI / 180.0)

SWLIB_API double geolib_UTMzone2cm(int zone)
{
    if (zone < 1 || zone > 60) return NAN;
    return ((zone - 1) * 6 - 177) * DEG;
}

SWLIB_API int geolib_UTMcm2zone(double cm)
{
    if (isnan(cm)) return 0;
    return ((int)floor((normpi(cm) / DEG + 180.0) / 6.0)) % 60 + 1;
}

static int std_zone(double lat, double lon)
{
    double la = lat / DEG, lo = normpi(lon) / DEG;
    int z = geolib_UTMcm2zone(normpi(lon));
    if (la >= 56 && la < 64 && lo >= 3 && lo < 12) z = 32;            /* south-west Norway */
    if (la >= 72 && la < 84 && lo >= 0 && lo < 42)                   /* Svalbard */
        z = lo < 9 ? 31 : lo < 21 ? 33 : lo < 33 ? 35 : 37;
    return z;
}

/* Automatic extended zone: the standard zone with the Norway and Svalbard exceptions. */
SWLIB_API double geolib_UTMcmAE(double lat, double lon)
{
    if (isnan(lat) || isnan(lon)) return NAN;
    return geolib_UTMzone2cm(std_zone(lat, lon));
}

/* The given zone, or the plain six-degree zone of the position when zone is not 1..60. */
SWLIB_API double geolib_UTMcm(double lat, double lon, int zone)
{
    if (isnan(lat) || isnan(lon)) return NAN;
    if (zone < 1 || zone > 60) zone = geolib_UTMcm2zone(normpi(lon));
    return geolib_UTMzone2cm(zone);
}

SWLIB_API char geolib_UtmBelt(double lat, double lon)
{
    static const char bands[] = "CDEFGHJKLMNPQRSTUVWX";
    double la = lat / DEG;
    int i;
    if (isnan(lat) || isnan(lon)) return 0;
    if (la < -80) return normpi(lon) < 0 ? 'A' : 'B';
    if (la > 84) return normpi(lon) < 0 ? 'Y' : 'Z';
    i = (int)floor((la + 80) / 8);
    return bands[i > 19 ? 19 : i];
}

SWLIB_API int geolib_GeogToUtm(double lat, double lon, double cm, int ell, double *N, double *E)
{
    EllPar e;
    double e2, ep2, n, t, c, A, M, s;
    if (!ell_params(ell, &e)) return GR_ELL_UNKNOWN;
    if (isnan(lat) || isnan(lon) || fabs(lat) > M_PI / 2) return GR_ILLEGAL;
    if (isnan(cm)) cm = geolib_UTMcmAE(lat, lon);
    e2 = e.e2; ep2 = e.ei2;
    s = sin(lat);
    n = e.a / sqrt(1 - e2 * s * s);
    t = tan(lat) * tan(lat);
    c = ep2 * cos(lat) * cos(lat);
    A = normpi(lon - cm) * cos(lat);
    M = e.a * ((1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256) * lat
               - (3 * e2 / 8 + 3 * e2 * e2 / 32 + 45 * e2 * e2 * e2 / 1024) * sin(2 * lat)
               + (15 * e2 * e2 / 256 + 45 * e2 * e2 * e2 / 1024) * sin(4 * lat)
               - (35 * e2 * e2 * e2 / 3072) * sin(6 * lat));
    *E = 500000.0 + K0 * n * (A + (1 - t + c) * pow(A, 3) / 6 + (5 - 18 * t + t * t + 72 * c - 58 * ep2) * pow(A, 5) / 120);
    *N = K0 * (M + n * tan(lat) * (A * A / 2 + (5 - t + 9 * c + 4 * c * c) * pow(A, 4) / 24
                                  + (61 - 58 * t + t * t + 600 * c - 330 * ep2) * pow(A, 6) / 720));
    if (lat < 0) *N += 10000000.0;
    /* Far outside the zone the series loses accuracy. */
    return fabs(normpi(lon - cm)) > 9 * DEG ? GR_SUSPICIOUS : GR_OK;
}

SWLIB_API int geolib_UtmToGeog(double N, double E, double cm, short sh, int ell, double *lat, double *lon)
{
    EllPar e;
    double e2, ep2, e1, M, mu, p1, s, c1, t1, n1, r1, d;
    if (!ell_params(ell, &e)) return GR_ELL_UNKNOWN;
    if (isnan(N) || isnan(E) || isnan(cm)) return GR_ILLEGAL;
    e2 = e.e2; ep2 = e.ei2;
    if (sh) N -= 10000000.0;
    M = N / K0;
    mu = M / (e.a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
    e1 = (1 - sqrt(1 - e2)) / (1 + sqrt(1 - e2));
    p1 = mu + (3 * e1 / 2 - 27 * pow(e1, 3) / 32) * sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * pow(e1, 4) / 32) * sin(4 * mu)
         + (151 * pow(e1, 3) / 96) * sin(6 * mu) + (1097 * pow(e1, 4) / 512) * sin(8 * mu);
    s = sin(p1);
    c1 = ep2 * cos(p1) * cos(p1);
    t1 = tan(p1) * tan(p1);
    n1 = e.a / sqrt(1 - e2 * s * s);
    r1 = e.a * (1 - e2) / pow(1 - e2 * s * s, 1.5);
    d = (E - 500000.0) / (n1 * K0);
    *lat = p1 - (n1 * tan(p1) / r1) * (d * d / 2 - (5 + 3 * t1 + 10 * c1 - 4 * c1 * c1 - 9 * ep2) * pow(d, 4) / 24
                                     + (61 + 90 * t1 + 298 * c1 + 45 * t1 * t1 - 252 * ep2 - 3 * c1 * c1) * pow(d, 6) / 720);
    *lon = normpi(cm + (d - (1 + 2 * t1 + c1) * pow(d, 3) / 6
                        + (5 - 2 * c1 + 28 * t1 - 3 * c1 * c1 + 8 * ep2 + 24 * t1 * t1) * pow(d, 5) / 120) / cos(p1));
    return GR_OK;
}

/* ---- Geodesics (Vincenty) ---- */
static int vincenty_inverse(const EllPar *e, double lat1, double lon1, double lat2, double lon2, double *s, double *az1)
{
    double f = e->f, L = normpi(lon2 - lon1), U1 = atan((1 - f) * tan(lat1)), U2 = atan((1 - f) * tan(lat2));
    double sU1 = sin(U1), cU1 = cos(U1), sU2 = sin(U2), cU2 = cos(U2), lam = L, lamP, sS = 0, cS = 0, sig = 0, ca2 = 0, c2m = 0;
    int it = 0;
    do {
        double sl = sin(lam), cl = cos(lam), sa, C;
        sS = sqrt((cU2 * sl) * (cU2 * sl) + (cU1 * sU2 - sU1 * cU2 * cl) * (cU1 * sU2 - sU1 * cU2 * cl));
        if (sS == 0) { *s = 0; *az1 = 0; return GR_OK; }
        cS = sU1 * sU2 + cU1 * cU2 * cl;
        sig = atan2(sS, cS);
        sa = cU1 * cU2 * sl / sS;
        ca2 = 1 - sa * sa;
        c2m = ca2 != 0 ? cS - 2 * sU1 * sU2 / ca2 : 0;
        C = f / 16 * ca2 * (4 + f * (4 - 3 * ca2));
        lamP = lam;
        lam = L + (1 - C) * f * sa * (sig + C * sS * (c2m + C * cS * (-1 + 2 * c2m * c2m)));
    } while (fabs(lam - lamP) > 1e-12 && ++it < 200);
    if (it >= 200) return GR_NOCONV;
    {
        double u2 = ca2 * (e->a * e->a - e->b * e->b) / (e->b * e->b);
        double A = 1 + u2 / 16384 * (4096 + u2 * (-768 + u2 * (320 - 175 * u2)));
        double B = u2 / 1024 * (256 + u2 * (-128 + u2 * (74 - 47 * u2)));
        double ds = B * sS * (c2m + B / 4 * (cS * (-1 + 2 * c2m * c2m) - B / 6 * c2m * (-3 + 4 * sS * sS) * (-3 + 4 * c2m * c2m)));
        *s = e->b * A * (sig - ds);
        *az1 = norm2pi(atan2(cU2 * sin(lam), cU1 * sU2 - sU1 * cU2 * cos(lam)));
    }
    return GR_OK;
}

static void vincenty_direct(const EllPar *e, double lat1, double lon1, double az, double s, double *lat2, double *lon2)
{
    double f = e->f, sa1 = sin(az), ca1 = cos(az), tU1 = (1 - f) * tan(lat1), cU1 = 1 / sqrt(1 + tU1 * tU1), sU1 = tU1 * cU1;
    double s1 = atan2(tU1, ca1), sa = cU1 * sa1, ca2 = 1 - sa * sa;
    double u2 = ca2 * (e->a * e->a - e->b * e->b) / (e->b * e->b);
    double A = 1 + u2 / 16384 * (4096 + u2 * (-768 + u2 * (320 - 175 * u2)));
    double B = u2 / 1024 * (256 + u2 * (-128 + u2 * (74 - 47 * u2)));
    double sig = s / (e->b * A), sigP, c2m, sS, cS, tmp, lam, C;
    int it = 0;
    do {
        c2m = cos(2 * s1 + sig); sS = sin(sig); cS = cos(sig);
        sigP = sig;
        sig = s / (e->b * A) + B * sS * (c2m + B / 4 * (cS * (-1 + 2 * c2m * c2m) - B / 6 * c2m * (-3 + 4 * sS * sS) * (-3 + 4 * c2m * c2m)));
    } while (fabs(sig - sigP) > 1e-12 && ++it < 200);
    c2m = cos(2 * s1 + sig); sS = sin(sig); cS = cos(sig);
    tmp = sU1 * sS - cU1 * cS * ca1;
    *lat2 = atan2(sU1 * cS + cU1 * sS * ca1, (1 - f) * sqrt(sa * sa + tmp * tmp));
    lam = atan2(sS * sa1, cU1 * cS - sU1 * sS * ca1);
    C = f / 16 * ca2 * (4 + f * (4 - 3 * ca2));
    *lon2 = normpi(lon1 + lam - (1 - C) * f * sa * (sig + C * sS * (c2m + C * cS * (-1 + 2 * c2m * c2m))));
}

static int bad_pos(const double *p) { return !p || isnan(p[0]) || isnan(p[1]) || fabs(p[0]) > M_PI / 2; }

/* Azimuth, elevation (positive downwards, -atan2(height gain, distance)) and ellipsoid distance. */
SWLIB_API int geolib_AzElDist(const double *p1, const double *p2, int t, double *azim, double *elev, double *dist)
{
    EllPar e;
    double s, az, dh;
    int r;
    if (!ell_params(t, &e)) return GR_ELL_UNKNOWN;
    if (bad_pos(p1) || bad_pos(p2)) return GR_ILLEGAL;
    r = vincenty_inverse(&e, p1[0], p1[1], p2[0], p2[1], &s, &az);
    if (r != GR_OK) return r;
    dh = (isnan(p1[2]) || isnan(p2[2])) ? 0 : p2[2] - p1[2];
    *azim = az;
    *elev = -atan2(dh, s);
    *dist = s;
    return GR_OK;
}

/* Moves p1 dist metres along the ellipsoid at azim; the height changes by -dist*tan(elev). */
SWLIB_API int geolib_MovePoint(const double *p1, int t, double azim, double elev, double dist, double *p2)
{
    EllPar e;
    if (!ell_params(t, &e)) return GR_ELL_UNKNOWN;
    if (bad_pos(p1) || isnan(azim) || isnan(dist) || !p2) return GR_ILLEGAL;
    vincenty_direct(&e, p1[0], p1[1], azim, dist, &p2[0], &p2[1]);
    p2[2] = p1[2] - (isnan(elev) ? 0 : dist * tan(elev));
    return GR_OK;
}

/* Great circle on the sphere of the ellipsoid's mean radius (2a+b)/3. */
SWLIB_API int geolib_GCAzElDist(const double *p1, const double *p2, int t, double *crs12, double *dist)
{
    EllPar e;
    double dl, a;
    if (!ell_params(t, &e)) return GR_ELL_UNKNOWN;
    if (bad_pos(p1) || bad_pos(p2)) return GR_ILLEGAL;
    dl = p2[1] - p1[1];
    a = sin((p2[0] - p1[0]) / 2) * sin((p2[0] - p1[0]) / 2) + cos(p1[0]) * cos(p2[0]) * sin(dl / 2) * sin(dl / 2);
    *dist = 2 * atan2(sqrt(a), sqrt(1 - a)) * (2 * e.a + e.b) / 3;
    *crs12 = norm2pi(atan2(sin(dl) * cos(p2[0]), cos(p1[0]) * sin(p2[0]) - sin(p1[0]) * cos(p2[0]) * cos(dl)));
    return GR_OK;
}

/* ---- Navigation: body frame x forward, y starboard, z down; Euler angles roll, pitch, yaw ---- */
static void body_to_ned(const double *ea, const double *v, double *o)
{
    double cr = cos(ea[0]), sr = sin(ea[0]), cp = cos(ea[1]), sp = sin(ea[1]), cy = cos(ea[2]), sy = sin(ea[2]);
    o[0] = cp * cy * v[0] + (sr * sp * cy - cr * sy) * v[1] + (cr * sp * cy + sr * sy) * v[2];
    o[1] = cp * sy * v[0] + (sr * sp * sy + cr * cy) * v[1] + (cr * sp * sy - sr * cy) * v[2];
    o[2] = -sp * v[0] + sr * cp * v[1] + cr * cp * v[2];
}

SWLIB_API int geolib_MovePosition(double lat, double lon, double hgt, const double *ea, const double *arm,
                                  double *tlat, double *tlon, double *thgt)
{
    EllPar e;
    double ned[3], x, y, z, sl = sin(lat), cl = cos(lat), so = sin(lon), co = cos(lon);
    if (isnan(lat) || isnan(lon) || !ea || !arm || isnan(ea[0] + ea[1] + ea[2] + arm[0] + arm[1] + arm[2])) return GR_ILLEGAL;
    ell_params(ELL_DEFAULT, &e);
    body_to_ned(ea, arm, ned);
    to_ecef(&e, lat, lon, hgt, &x, &y, &z);
    x += -sl * co * ned[0] - so * ned[1] - cl * co * ned[2];
    y += -sl * so * ned[0] + co * ned[1] - cl * so * ned[2];
    z += cl * ned[0] - sl * ned[2];
    from_ecef(&e, x, y, z, tlat, tlon, thgt);
    if (isnan(hgt)) *thgt = NAN;
    return GR_OK;
}

/* Velocity at a lever arm: sp + R(ea) * (asp x arm). */
SWLIB_API void geolib_TransformSpeed(const double *sp, const double *asp, const double *arm, const double *ea, double *tsp)
{
    double w[3], n[3];
    w[0] = asp[1] * arm[2] - asp[2] * arm[1];
    w[1] = asp[2] * arm[0] - asp[0] * arm[2];
    w[2] = asp[0] * arm[1] - asp[1] * arm[0];
    body_to_ned(ea, w, n);
    tsp[0] = sp[0] + n[0];
    tsp[1] = sp[1] + n[1];
    tsp[2] = sp[2] + n[2];
}

/* ---- Geoid heights: <search path><model>.grd, a text grid "lat0 lat1 lon0 lon1 dlat dlon" in
 * degrees followed by heights in metres, row by row from lat0, each row from lon0. ---- */
static char geoid_path[1024];
static double *geoid_grid, geoid_hdr[6];
static int geoid_rows, geoid_cols;

SWLIB_API void geolib_GeoidSetSearchPath(const char *search_path)
{
    size_t n;
    snprintf(geoid_path, sizeof geoid_path, "%s", search_path ? search_path : "");
    n = strlen(geoid_path);
    if (n && geoid_path[n - 1] == '\\') geoid_path[n - 1] = '/';
}

SWLIB_API void geolib_GeoidHgtClose(void)
{
    free(geoid_grid);
    geoid_grid = NULL;
}

SWLIB_API int geolib_GeoidHgtOpen(int model)
{
    static const char *names[] = {NULL, "nkg", "rn92", "nkgnew", "stanag4294"};
    char file[1200];
    FILE *fp;
    int i, n;
    if (model < 1 || model > 4) return 0;
    geolib_GeoidHgtClose();
    snprintf(file, sizeof file, "%s%s.grd", geoid_path, names[model]);
    if (!(fp = fopen(file, "r"))) return 0;
    for (i = 0; i < 6; i++)
        if (fscanf(fp, "%lf", &geoid_hdr[i]) != 1) { fclose(fp); return 0; }
    geoid_rows = (int)floor((geoid_hdr[1] - geoid_hdr[0]) / geoid_hdr[4] + 1.5);
    geoid_cols = (int)floor((geoid_hdr[3] - geoid_hdr[2]) / geoid_hdr[5] + 1.5);
    n = geoid_rows * geoid_cols;
    geoid_grid = n > 0 ? malloc(sizeof(double) * n) : NULL;
    for (i = 0; geoid_grid && i < n; i++)
        if (fscanf(fp, "%lf", &geoid_grid[i]) != 1) geolib_GeoidHgtClose();
    fclose(fp);
    return geoid_grid != NULL;
}

SWLIB_API double geolib_GeoidHgt(double lat, double lon)
{
    double r, c, fr, fc;
    int i, j;
    if (!geoid_grid) return NAN;
    r = (lat / DEG - geoid_hdr[0]) / geoid_hdr[4];
    c = (normpi(lon) / DEG - geoid_hdr[2]) / geoid_hdr[5];
    if (r < 0 || c < 0 || r > geoid_rows - 1 || c > geoid_cols - 1) return NAN;
    i = r >= geoid_rows - 1 ? geoid_rows - 2 : (int)r;
    j = c >= geoid_cols - 1 ? geoid_cols - 2 : (int)c;
    if (i < 0) i = 0;
    if (j < 0) j = 0;
    fr = r - i; fc = c - j;
    #define G(a, b) geoid_grid[(a) * geoid_cols + (b)]
    return (1 - fr) * ((1 - fc) * G(i, j) + fc * G(i, j + (geoid_cols > 1)))
           + fr * ((1 - fc) * G(i + (geoid_rows > 1), j) + fc * G(i + (geoid_rows > 1), j + (geoid_cols > 1)));
    #undef G
}
