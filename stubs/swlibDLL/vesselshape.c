/*
 * Stand-in for the VesselShapeDLL_* part of swlibDLL.dll (009 VesselShape/Common/VesselShape.cs)
 * and for the polygon calls behind its Polygon handles.
 *
 * A shape holds a top view, an optional side view and up to a given number of cutouts per view,
 * each a polygon of at most the given number of points, in the vessel frame (x forward, y to
 * starboard in the top view, y down in the side view, metres, origin amidships on the keel).
 * VesselShapeDLL_GetShape computes the outline of a ship, a semi-submersible rig or a three- or
 * four-legged jack-up scaled to length x width x height. Shapes are saved to and read from a text
 * form ("VSHAPE 1", dimensions, then "TOP n", "SIDE n", "TOPCUT n", "SIDECUT n" followed by
 * n "x y" lines each, "END"). Status codes as VesselShape.cs: 0 success, 0x01013101 too many
 * points, 0x01013201 bad format, 0x01013202 not found.
 *
 * Polygon calls (PointF[] marshals as the x,y float pairs used here):
 *   void *PolygonDLL_Create(const float *xy, uint32_t n)   a new polygon
 *   void  PolygonDLL_Free(void *p)                         no-op for views owned by a shape
 *   uint32_t PolygonDLL_GetNumPoints(void *p)
 *   uint32_t PolygonDLL_GetPoints(void *p, float *xy, uint32_t max)   points copied
 *   void *PolygonDLL_Fatten(void *p, float distance, float stepDeg)   outline grown by distance
 *        (of the convex hull, corners rounded in steps of stepDeg degrees); a new polygon
 *   uint32_t PolygonDLL_Intersections(void *p, float ax, float ay, float bx, float by, float *xy, uint32_t max)
 *        points where segment a-b crosses the outline
 */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "swlib.h"

#define OK 0u
#define TOO_LARGE 0x01013101u
#define BAD_FORMAT 0x01013201u
#define NOT_FOUND 0x01013202u

typedef struct { float x, y; } Pt;
typedef struct { Pt *p; uint32_t n, max; int owned; } Poly;
typedef struct {
    uint32_t maxpts, maxcut;
    float len, wid, hgt;
    Poly top, side, *topcut, *sidecut;
    uint32_t ntopcut, nsidecut;
    int hasside;
} Shape;

enum { VS_SHIP, VS_RIG, VS_JACKUP3, VS_JACKUP4 };
enum { VSV_TOP, VSV_SIDE, VSV_TOPCUTOUT, VSV_SIDECUTOUT };

static void poly_init(Poly *p, uint32_t max)
{
    p->p = calloc(max ? max : 1, sizeof(Pt));
    p->n = 0;
    p->max = max;
    p->owned = 1;
}

static uint32_t poly_set(Poly *p, const Pt *pts, uint32_t n)
{
    if (n > p->max) return TOO_LARGE;
    memcpy(p->p, pts, n * sizeof(Pt));
    p->n = n;
    return OK;
}

/* ---- polygons ---- */
SWLIB_API void *PolygonDLL_Create(const float *xy, uint32_t n)
{
    Poly *p = calloc(1, sizeof *p);
    poly_init(p, n);
    poly_set(p, (const Pt *)xy, n);
    p->owned = 0;
    return p;
}

SWLIB_API void PolygonDLL_Free(Poly *p)
{
    if (!p || p->owned) return;
    free(p->p);
    free(p);
}

SWLIB_API uint32_t PolygonDLL_GetNumPoints(Poly *p) { return p ? p->n : 0; }

SWLIB_API uint32_t PolygonDLL_GetPoints(Poly *p, float *xy, uint32_t max)
{
    uint32_t n = p ? (p->n < max ? p->n : max) : 0;
    if (n) memcpy(xy, p->p, n * sizeof(Pt));
    return n;
}

static double cross(Pt o, Pt a, Pt b) { return (double)(a.x - o.x) * (b.y - o.y) - (double)(a.y - o.y) * (b.x - o.x); }

static int cmp_pt(const void *a, const void *b)
{
    const Pt *p = a, *q = b;
    return p->x < q->x ? -1 : p->x > q->x ? 1 : p->y < q->y ? -1 : p->y > q->y;
}

/* Convex hull (monotone chain), counter-clockwise in a y-up sense; returns the point count. */
static uint32_t hull(const Pt *in, uint32_t n, Pt *out)
{
    Pt *s = malloc(sizeof(Pt) * (n ? n : 1));
    uint32_t k = 0, i, t;
    memcpy(s, in, sizeof(Pt) * n);
    qsort(s, n, sizeof(Pt), cmp_pt);
    for (i = 0; i < n; i++) {
        while (k >= 2 && cross(out[k - 2], out[k - 1], s[i]) <= 0) k--;
        out[k++] = s[i];
    }
    for (i = n - 1, t = k + 1; n > 1 && i-- > 0;) {
        while (k >= t && cross(out[k - 2], out[k - 1], s[i]) <= 0) k--;
        out[k++] = s[i];
    }
    free(s);
    return n > 1 ? k - 1 : n;
}

SWLIB_API void *PolygonDLL_Fatten(Poly *p, float distance, float stepDeg)
{
    Pt *h, *out;
    uint32_t m, i, n = 0, cap;
    double step = (stepDeg > 0 ? stepDeg : 15) * M_PI / 180;
    Poly *r;
    if (!p || !p->n) return PolygonDLL_Create(NULL, 0);
    h = malloc(sizeof(Pt) * (2 * p->n + 2));
    m = hull(p->p, p->n, h);
    cap = m * (uint32_t)(2 * M_PI / step + 3) + 4;
    out = malloc(sizeof(Pt) * cap);
    for (i = 0; i < m; i++) {
        Pt a = h[(i + m - 1) % m], b = h[i], c = h[(i + 1) % m];
        /* Outward normals of the edges a-b and b-c; the hull runs counter-clockwise. */
        double a0 = atan2(-(b.x - a.x), b.y - a.y), a1 = atan2(-(c.x - b.x), c.y - b.y), t;
        if (m == 1) { a0 = 0; a1 = 2 * M_PI - step; }
        while (a1 < a0) a1 += 2 * M_PI;
        for (t = a0; t < a1 && n < cap - 1; t += step)
            out[n++] = (Pt){b.x + (float)(distance * cos(t)), b.y + (float)(distance * sin(t))};
        if (n < cap) out[n++] = (Pt){b.x + (float)(distance * cos(a1)), b.y + (float)(distance * sin(a1))};
    }
    r = PolygonDLL_Create((float *)out, n);
    free(h);
    free(out);
    return r;
}

SWLIB_API uint32_t PolygonDLL_Intersections(Poly *p, float ax, float ay, float bx, float by, float *xy, uint32_t max)
{
    uint32_t i, n = 0;
    for (i = 0; p && i < p->n && n < max; i++) {
        Pt c = p->p[i], d = p->p[(i + 1) % p->n];
        double den = (double)(bx - ax) * (d.y - c.y) - (double)(by - ay) * (d.x - c.x), t, u;
        if (fabs(den) < 1e-12) continue;
        t = ((c.x - ax) * (double)(d.y - c.y) - (c.y - ay) * (double)(d.x - c.x)) / den;
        u = ((c.x - ax) * (double)(by - ay) - (c.y - ay) * (double)(bx - ax)) / den;
        if (t < 0 || t > 1 || u < 0 || u >= 1) continue;
        xy[2 * n] = (float)(ax + t * (bx - ax));
        xy[2 * n + 1] = (float)(ay + t * (by - ay));
        n++;
    }
    return n;
}

/* ---- shapes ---- */
SWLIB_API void *VesselShapeDLL_AllocateShape(uint32_t maxPoints, BOOL32 sideView, uint32_t maxCutouts)
{
    Shape *s;
    uint32_t i;
    if (!maxPoints) return NULL;
    s = calloc(1, sizeof *s);
    s->maxpts = maxPoints;
    s->maxcut = maxCutouts;
    s->hasside = sideView != 0;
    poly_init(&s->top, maxPoints);
    poly_init(&s->side, s->hasside ? maxPoints : 0);
    s->topcut = calloc(maxCutouts + 1, sizeof(Poly));
    s->sidecut = calloc(maxCutouts + 1, sizeof(Poly));
    for (i = 0; i < maxCutouts; i++) {
        poly_init(&s->topcut[i], maxPoints);
        poly_init(&s->sidecut[i], maxPoints);
    }
    return s;
}

SWLIB_API void VesselShapeDLL_ClearShape(Shape *s)
{
    if (!s) return;
    s->top.n = s->side.n = s->ntopcut = s->nsidecut = 0;
    s->len = s->wid = s->hgt = 0;
}

SWLIB_API void VesselShapeDLL_FreeShape(Shape *s)
{
    uint32_t i;
    if (!s) return;
    for (i = 0; i < s->maxcut; i++) { free(s->topcut[i].p); free(s->sidecut[i].p); }
    free(s->topcut); free(s->sidecut); free(s->top.p); free(s->side.p); free(s);
}

SWLIB_API float VesselShapeDLL_GetLength(Shape *s) { return s ? s->len : 0; }
SWLIB_API float VesselShapeDLL_GetWidth(Shape *s) { return s ? s->wid : 0; }
SWLIB_API float VesselShapeDLL_GetHeight(Shape *s) { return s ? s->hgt : 0; }
SWLIB_API void *VesselShapeDLL_GetTopView(Shape *s) { return s ? &s->top : NULL; }
SWLIB_API void *VesselShapeDLL_GetSideView(Shape *s) { return s && s->hasside ? &s->side : NULL; }
SWLIB_API void *VesselShapeDLL_GetTopViewCutout(Shape *s, uint32_t i) { return s && i < s->ntopcut ? &s->topcut[i] : NULL; }
SWLIB_API void *VesselShapeDLL_GetSideViewCutout(Shape *s, uint32_t i) { return s && i < s->nsidecut ? &s->sidecut[i] : NULL; }

/* Recomputes length, width and height from the views. */
static void dims(Shape *s)
{
    float x0 = 1e30f, x1 = -1e30f, y0 = 1e30f, y1 = -1e30f, z0 = 1e30f, z1 = -1e30f;
    uint32_t i;
    for (i = 0; i < s->top.n; i++) {
        x0 = fminf(x0, s->top.p[i].x); x1 = fmaxf(x1, s->top.p[i].x);
        y0 = fminf(y0, s->top.p[i].y); y1 = fmaxf(y1, s->top.p[i].y);
    }
    for (i = 0; s->hasside && i < s->side.n; i++) {
        x0 = fminf(x0, s->side.p[i].x); x1 = fmaxf(x1, s->side.p[i].x);
        z0 = fminf(z0, s->side.p[i].y); z1 = fmaxf(z1, s->side.p[i].y);
    }
    s->len = x1 > x0 ? x1 - x0 : 0;
    s->wid = y1 > y0 ? y1 - y0 : 0;
    s->hgt = z1 > z0 ? z1 - z0 : 0;
}

SWLIB_API uint32_t VesselShapeDLL_SetTopView(Shape *s, Poly *p)
{
    uint32_t r;
    if (!s || !p) return NOT_FOUND;
    if ((r = poly_set(&s->top, p->p, p->n)) == OK) dims(s);
    return r;
}

SWLIB_API uint32_t VesselShapeDLL_SetSideView(Shape *s, Poly *p)
{
    uint32_t r;
    if (!s || !p || !s->hasside) return NOT_FOUND;
    if ((r = poly_set(&s->side, p->p, p->n)) == OK) dims(s);
    return r;
}

static uint32_t set_cut(Shape *s, Poly *cuts, uint32_t *n, uint32_t i, Poly *p)
{
    uint32_t r;
    if (!s || !p || i >= s->maxcut || i > *n) return NOT_FOUND;
    if ((r = poly_set(&cuts[i], p->p, p->n)) == OK && i == *n) (*n)++;
    return r;
}

SWLIB_API uint32_t VesselShapeDLL_SetTopViewCutout(Shape *s, uint32_t i, Poly *p) { return s ? set_cut(s, s->topcut, &s->ntopcut, i, p) : NOT_FOUND; }
SWLIB_API uint32_t VesselShapeDLL_SetSideViewCutout(Shape *s, uint32_t i, Poly *p) { return s ? set_cut(s, s->sidecut, &s->nsidecut, i, p) : NOT_FOUND; }

/* Outlines in units of length (x, from -0.5 stern to 0.5 bow), width (y, -0.5..0.5) and height
 * (side y, 0 keel to -1 top). */
static const Pt ship_side[] = {{-.5f, -.2f}, {-.5f, -.45f}, {-.44f, -.45f}, {-.44f, -1}, {-.3f, -1}, {-.3f, -.45f},
                               {.42f, -.45f}, {.5f, -.5f}, {.42f, 0}, {-.45f, 0}};
static const Pt rig_top[] = {{-.5f, -.4f}, {-.4f, -.5f}, {.4f, -.5f}, {.5f, -.4f}, {.5f, .4f}, {.4f, .5f}, {-.4f, .5f}, {-.5f, .4f}};
static const Pt rig_side[] = {{-.5f, 0}, {.5f, 0}, {.5f, -.15f}, {.4f, -.15f}, {.4f, -.55f}, {.5f, -.55f}, {.5f, -.75f},
                              {.1f, -.75f}, {0, -1}, {-.1f, -.75f}, {-.5f, -.75f}, {-.5f, -.55f}, {-.4f, -.55f}, {-.4f, -.15f},
                              {-.5f, -.15f}};
static const Pt jack3_top[] = {{-.5f, -.5f}, {-.4f, -.5f}, {.45f, -.06f}, {.5f, 0}, {.45f, .06f}, {-.4f, .5f}, {-.5f, .5f}};
static const Pt jack4_top[] = {{-.5f, -.45f}, {-.45f, -.5f}, {.45f, -.5f}, {.5f, -.45f}, {.5f, .45f}, {.45f, .5f}, {-.45f, .5f}, {-.5f, .45f}};
static const Pt jack_side[] = {{-.48f, 0}, {-.4f, 0}, {-.4f, -.3f}, {.32f, -.3f}, {.32f, 0}, {.4f, 0}, {.4f, -.3f}, {.5f, -.3f},
                               {.5f, -.45f}, {.4f, -.45f}, {.4f, -1}, {.32f, -1}, {.32f, -.45f}, {-.4f, -.45f}, {-.4f, -1},
                               {-.48f, -1}, {-.48f, -.45f}, {-.5f, -.45f}, {-.5f, -.3f}, {-.48f, -.3f}};

static uint32_t scaled(Poly *p, const Pt *u, uint32_t n, float sx, float sy)
{
    Pt tmp[64];
    uint32_t i;
    for (i = 0; i < n; i++) tmp[i] = (Pt){u[i].x * sx, u[i].y * sy};
    return poly_set(p, tmp, n);
}

/* Ship: transom aft, parallel sides, a rounded bow over the fore 30 per cent. */
static uint32_t ship_top(Poly *p, float L, float W)
{
    Pt t[64];
    uint32_t n = 0, i, k = 12;
    t[n++] = (Pt){-.5f * L, -.45f * W};
    t[n++] = (Pt){.2f * L, -.5f * W};
    for (i = 1; i < k; i++) {
        double a = M_PI / 2 * i / k;
        t[n++] = (Pt){(float)((.2 + .3 * sin(a)) * L), (float)(-.5 * cos(a) * W)};
    }
    t[n++] = (Pt){.5f * L, 0};
    for (i = n - 2; i > 0; i--) t[n++] = (Pt){t[i].x, -t[i].y};
    t[n++] = (Pt){-.5f * L, .45f * W};
    return poly_set(p, t, n);
}

SWLIB_API uint32_t VesselShapeDLL_GetShape(uint32_t type, float L, float W, float H, Shape *s)
{
    uint32_t r;
    if (!s) return NOT_FOUND;
    if (!(L > 0) || !(W > 0) || type > VS_JACKUP4) return BAD_FORMAT;
    VesselShapeDLL_ClearShape(s);
    switch (type) {
    case VS_RIG: r = scaled(&s->top, rig_top, 8, L, W); break;
    case VS_JACKUP3: r = scaled(&s->top, jack3_top, 7, L, W); break;
    case VS_JACKUP4: r = scaled(&s->top, jack4_top, 8, L, W); break;
    default: r = ship_top(&s->top, L, W);
    }
    if (r == OK && s->hasside && H > 0) {
        switch (type) {
        case VS_RIG: r = scaled(&s->side, rig_side, 15, L, H); break;
        case VS_JACKUP3: case VS_JACKUP4: r = scaled(&s->side, jack_side, 20, L, H); break;
        default: r = scaled(&s->side, ship_side, 10, L, H);
        }
    }
    dims(s);
    return r;
}

/* ---- text form ---- */
static int put_poly(char *b, size_t cap, size_t *at, const char *tag, const Poly *p)
{
    uint32_t i;
    int w = snprintf(b + *at, cap > *at ? cap - *at : 0, "%s %u\n", tag, p->n);
    *at += w;
    for (i = 0; i < p->n; i++) *at += snprintf(b + *at, cap > *at ? cap - *at : 0, "%.9g %.9g\n", p->p[i].x, p->p[i].y);
    return *at < cap;
}

static size_t to_text(Shape *s, char *b, size_t cap)
{
    size_t at = 0;
    uint32_t i;
    at += snprintf(b, cap, "VSHAPE 1\n%.9g %.9g %.9g\n", s->len, s->wid, s->hgt);
    put_poly(b, cap, &at, "TOP", &s->top);
    if (s->hasside) put_poly(b, cap, &at, "SIDE", &s->side);
    for (i = 0; i < s->ntopcut; i++) put_poly(b, cap, &at, "TOPCUT", &s->topcut[i]);
    for (i = 0; i < s->nsidecut; i++) put_poly(b, cap, &at, "SIDECUT", &s->sidecut[i]);
    at += snprintf(b + (at < cap ? at : cap), cap > at ? cap - at : 0, "END\n");
    return at;
}

SWLIB_API uint32_t VesselShapeDLL_SaveShapeToBuffer(char *buf, uint32_t len, Shape *s)
{
    if (!s || !buf) return NOT_FOUND;
    return to_text(s, buf, len) < len ? OK : TOO_LARGE;
}

SWLIB_API uint32_t VesselShapeDLL_SaveShapeToFile(const char *file, Shape *s)
{
    char *b;
    size_t n;
    FILE *f;
    uint32_t r = OK;
    if (!s || !file) return NOT_FOUND;
    n = to_text(s, NULL, 0) + 1;
    b = malloc(n);
    to_text(s, b, n);
    /* The path comes as UTF-8: CharSet.Auto under Mono on Linux. */
    if (!(f = fopen(file, "w")) || fputs(b, f) < 0) r = NOT_FOUND;
    if (f && fclose(f) != 0) r = NOT_FOUND;
    free(b);
    return r;
}

SWLIB_API uint32_t VesselShapeDLL_GetShapeFromBuffer(const char *buf, uint32_t len, Shape *s)
{
    char *t, *line, *save = NULL, tag[16];
    Pt *pts;
    uint32_t r = OK, n, i;
    int ver;
    float l, w, h;
    if (!s || !buf) return NOT_FOUND;
    t = malloc(len + 1);
    memcpy(t, buf, len);
    t[len] = 0;
    pts = malloc(sizeof(Pt) * (s->maxpts + 1));
    VesselShapeDLL_ClearShape(s);
    line = strtok_r(t, "\r\n", &save);
    if (!line || sscanf(line, "VSHAPE %d", &ver) != 1 || !(line = strtok_r(NULL, "\r\n", &save)) ||
        sscanf(line, "%f %f %f", &l, &w, &h) != 3)
        r = BAD_FORMAT;
    while (r == OK && (line = strtok_r(NULL, "\r\n", &save)) && strcmp(line, "END")) {
        Poly tmp = {pts, 0, s->maxpts, 1};
        if (sscanf(line, "%15s %u", tag, &n) != 2) { r = BAD_FORMAT; break; }
        if (n > s->maxpts) { r = TOO_LARGE; break; }
        for (i = 0; i < n && r == OK; i++)
            if (!(line = strtok_r(NULL, "\r\n", &save)) || sscanf(line, "%f %f", &pts[i].x, &pts[i].y) != 2) r = BAD_FORMAT;
        if (r != OK) break;
        tmp.n = n;
        if (!strcmp(tag, "TOP")) r = poly_set(&s->top, pts, n);
        else if (!strcmp(tag, "SIDE")) r = s->hasside ? poly_set(&s->side, pts, n) : OK;
        else if (!strcmp(tag, "TOPCUT")) r = set_cut(s, s->topcut, &s->ntopcut, s->ntopcut, &tmp);
        else if (!strcmp(tag, "SIDECUT")) r = set_cut(s, s->sidecut, &s->nsidecut, s->nsidecut, &tmp);
        else r = BAD_FORMAT;
    }
    if (r == OK && !line) r = BAD_FORMAT;
    if (r == OK) {
        dims(s);
        if (s->hgt == 0) s->hgt = h; /* no side view: the height the text states */
    }
    else VesselShapeDLL_ClearShape(s);
    free(pts);
    free(t);
    return r;
}

/* CRC-16/CCITT over the x,y floats of a view (cutout views: all their cutouts in turn). */
static uint16_t crc16(uint16_t crc, const void *data, size_t n)
{
    const uint8_t *p = data;
    int b;
    while (n--) {
        crc ^= (uint16_t)(*p++ << 8);
        for (b = 0; b < 8; b++) crc = crc & 0x8000 ? (uint16_t)(crc << 1 ^ 0x1021) : (uint16_t)(crc << 1);
    }
    return crc;
}

SWLIB_API uint32_t VesselShapeDLL_GetViewCrc(Shape *s, uint32_t view, uint16_t *crc)
{
    uint16_t c = 0xFFFF;
    uint32_t i;
    *crc = 0;
    if (!s) return NOT_FOUND;
    switch (view) {
    case VSV_TOP: c = crc16(c, s->top.p, s->top.n * sizeof(Pt)); break;
    case VSV_SIDE:
        if (!s->hasside) return NOT_FOUND;
        c = crc16(c, s->side.p, s->side.n * sizeof(Pt));
        break;
    case VSV_TOPCUTOUT: for (i = 0; i < s->ntopcut; i++) c = crc16(c, s->topcut[i].p, s->topcut[i].n * sizeof(Pt)); break;
    case VSV_SIDECUTOUT: for (i = 0; i < s->nsidecut; i++) c = crc16(c, s->sidecut[i].p, s->sidecut[i].n * sizeof(Pt)); break;
    default: return NOT_FOUND;
    }
    *crc = c;
    return OK;
}
