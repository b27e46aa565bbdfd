/*
 * Stand-in for the _Mru5pDecode_* part of swlibDLL.dll (007 Services/MRU/MruDecoder.cs): decodes
 * one MRU output frame from the start of a buffer into Mru5pOutData.
 *
 * Call: (buffer, in/out length, dialog descriptor, out data). Returns the number of channels
 * decoded (> 0); 0 when no complete frame is in the buffer; -1 for a corrupt frame. The length
 * comes back as the bytes used: up to the end of the frame, or the bytes to drop when none is found.
 *
 * Frames (multi-byte binary fields little-endian, angles in 0.01 degree, heave in cm unless noted):
 *  MRUNormal  token byte (the descriptor's), each descriptor channel in its own data type,
 *             16-bit sum of all bytes before it.
 *  Bin23      token byte, channel count n, n float32 values (the descriptor's channels in order),
 *             16-bit sum.
 *  NMEA       $PSXN,23,roll,pitch,heading,heave*hh<CR><LF> (degrees, heave metres down).
 *  TSS1       :XXAAAA MHHHHQMRRRR MPPPP<CR><LF> (hex horizontal accel 3.83 cm/s2, hex vertical
 *             accel 0.0625 cm/s2, heave cm up, status U/G/H/F upper case when stable, roll, pitch; M a sign, space for +).
 *  EM3000     status byte, 0x90, roll, pitch, heave (up), heading; status other than 0x00/0x90 is
 *             an unstable solution.
 *  SOUNDER    STX, then sign and 4 digits each of heave (cm up), roll and pitch, CR.
 *  ATLAS      0xAA 0x55, roll, pitch, heave (up), heading, XOR of those 8 bytes.
 *  PFreeHeave 0xAA 0x56, heave in mm (up), roll, pitch, XOR of those 6 bytes.
 * Fixed-layout frames give Roll (63), Pitch (64), Heading (68) in radians, heave as PosMonD (102,
 * metres down) and TSS1 accelerations as AccMonF (86) and AccMonD (78). A descriptor with channels
 * selects and orders them and sets each one's data type; without channels all come as float.
 */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "swlib.h"

#define MAXCH 24
enum { FNONE, FI8, FI16, FI32, FFLOAT, FBYTE, FWORD, FDOUBLE };
enum { V_ROLL = 63, V_PITCH = 64, V_HEADING = 68, V_ACCF = 86, V_ACCD = 78, V_HEAVE = 102 };

typedef struct { uint16_t source; uint8_t format; } DescEntry;
typedef struct { uint8_t token; uint8_t count; DescEntry ch[MAXCH]; } Desc;
typedef struct __attribute__((packed)) { uint16_t source; uint8_t format; int32_t unstable; uint8_t value[8]; } OutEntry;
typedef struct __attribute__((packed)) { uint8_t count; OutEntry ch[MAXCH]; } OutData;

static const int fsize[] = {0, 1, 2, 4, 4, 1, 2, 8};
static const double CDEG = M_PI / 18000.0;

static void put(OutEntry *e, uint16_t src, int fmt, double v, int unstable)
{
    memset(e, 0, sizeof *e);
    e->source = src;
    e->format = (uint8_t)fmt;
    e->unstable = unstable;
    switch (fmt) {
    case FI8: case FI16: { int16_t x = (int16_t)lrint(v); memcpy(e->value, &x, 2); break; }
    case FBYTE: case FWORD: { uint16_t x = (uint16_t)lrint(v); memcpy(e->value, &x, 2); break; }
    case FI32: { int32_t x = (int32_t)lrint(v); memcpy(e->value, &x, 4); break; }
    case FDOUBLE: memcpy(e->value, &v, 8); break;
    default: { float x = (float)v; memcpy(e->value, &x, 4); e->format = FFLOAT; }
    }
}

/* Hands the decoded (source, value) pairs out as the descriptor asks. */
static int emit(const Desc *d, OutData *o, const uint16_t *src, const double *val, int n, int unstable)
{
    int i, j;
    o->count = 0;
    if (!d || d->count == 0) {
        for (i = 0; i < n; i++) put(&o->ch[o->count++], src[i], FFLOAT, val[i], unstable);
    } else {
        for (j = 0; j < d->count && j < MAXCH; j++)
            for (i = 0; i < n; i++)
                if (src[i] == d->ch[j].source) put(&o->ch[o->count++], src[i], d->ch[j].format, val[i], unstable);
    }
    return o->count;
}

static int16_t i16(const uint8_t *p) { return (int16_t)(p[0] | p[1] << 8); }
static uint16_t u16(const uint8_t *p) { return (uint16_t)(p[0] | p[1] << 8); }

static int sum16_ok(const uint8_t *p, int n)
{
    unsigned s = 0;
    int i;
    for (i = 0; i < n; i++) s += p[i];
    return (uint16_t)s == u16(p + n);
}

/* Finds the first sync sequence; *len is set to the bytes to drop when the frame is incomplete. */
static int find(const uint8_t *buf, int n, const uint8_t *sync, int slen, int flen, int *len)
{
    int i;
    for (i = 0; i + slen <= n; i++)
        if (!memcmp(buf + i, sync, slen)) {
            if (i + flen > n) { *len = i; return -1; }
            return i;
        }
    *len = n > slen ? n - slen + 1 : 0;
    return -1;
}

SWLIB_API int _Mru5pDecode_MRUNormal(const uint8_t *buf, int *len, Desc *d, OutData *o)
{
    int i, n = *len, flen = 3, at, p;
    for (i = 0; i < d->count && i < MAXCH; i++) flen += fsize[d->ch[i].format < 8 ? d->ch[i].format : 0];
    if ((at = find(buf, n, &d->token, 1, flen, len)) < 0) return 0;
    buf += at;
    *len = at + flen;
    if (!sum16_ok(buf, flen - 2)) return -1;
    o->count = 0;
    for (i = 0, p = 1; i < d->count && i < MAXCH; i++) {
        const uint8_t *q = buf + p;
        double v = 0;
        float f;
        switch (d->ch[i].format) {
        case FI8: v = (int8_t)q[0]; break;
        case FBYTE: v = q[0]; break;
        case FI16: v = i16(q); break;
        case FWORD: v = u16(q); break;
        case FI32: { int32_t x; memcpy(&x, q, 4); v = x; break; }
        case FFLOAT: memcpy(&f, q, 4); v = f; break;
        case FDOUBLE: memcpy(&v, q, 8); break;
        }
        p += fsize[d->ch[i].format < 8 ? d->ch[i].format : 0];
        put(&o->ch[o->count++], d->ch[i].source, d->ch[i].format, v, 0);
    }
    return o->count;
}

SWLIB_API int _Mru5pDecode_Bin23(const uint8_t *buf, int *len, Desc *d, OutData *o)
{
    int n = *len, at, cnt, i;
    if ((at = find(buf, n, &d->token, 1, 2, len)) < 0) return 0;
    cnt = buf[at + 1];
    if (cnt > MAXCH) { *len = at + 1; return -1; }
    if (at + 4 + cnt * 4 > n) { *len = at; return 0; }
    *len = at + 4 + cnt * 4;
    if (!sum16_ok(buf + at, 2 + cnt * 4) || (d->count && d->count != cnt)) return -1;
    o->count = 0;
    for (i = 0; i < cnt; i++) {
        float f;
        memcpy(&f, buf + at + 2 + 4 * i, 4);
        put(&o->ch[o->count++], d->count ? d->ch[i].source : (uint16_t)(i + 1), FFLOAT, f, 0);
    }
    return o->count;
}

/* Text frames: the line from start char to LF, NUL-terminated in a local copy. */
static int line(const uint8_t *buf, int n, char start, int *len, char *out, int max)
{
    const uint8_t *s = memchr(buf, start, n), *e;
    if (!s) { *len = n; return 0; }
    e = memchr(s, '\n', n - (s - buf));
    if (!e) { *len = (int)(s - buf); return 0; }
    *len = (int)(e - buf) + 1;
    if (e - s >= max) return -1;
    memcpy(out, s, e - s);
    out[e - s] = 0;
    return 1;
}

SWLIB_API int _Mru5pDecode_NMEA(const uint8_t *buf, int *len, Desc *d, OutData *o)
{
    char l[256], *star;
    unsigned cs = 0, want;
    double r, p, h, hv;
    uint16_t src[] = {V_ROLL, V_PITCH, V_HEADING, V_HEAVE};
    int k = line(buf, *len, '$', len, l, sizeof l), i;
    if (k <= 0) return k;
    if (!(star = strchr(l, '*')) || sscanf(star + 1, "%2x", &want) != 1) return -1;
    for (i = 1; l + i < star; i++) cs ^= (unsigned char)l[i];
    if (cs != want || sscanf(l, "$PSXN,23,%lf,%lf,%lf,%lf", &r, &p, &h, &hv) != 4) return -1;
    {
        double val[] = {r * M_PI / 180, p * M_PI / 180, h * M_PI / 180, hv};
        return emit(d, o, src, val, 4, 0);
    }
}

static int signed4(const char *p, int *v)
{
    char f[5];
    memcpy(f, p + 1, 4);
    f[4] = 0;
    if ((p[0] != ' ' && p[0] != '+' && p[0] != '-') || strspn(f, "0123456789") != 4) return 0;
    *v = atoi(f) * (p[0] == '-' ? -1 : 1);
    return 1;
}

SWLIB_API int _Mru5pDecode_TSS1(const uint8_t *buf, int *len, Desc *d, OutData *o)
{
    char l[64];
    unsigned ha, va;
    int h, r, p;
    uint16_t src[] = {V_ACCF, V_ACCD, V_HEAVE, V_ROLL, V_PITCH};
    int k = line(buf, *len, ':', len, l, sizeof l);
    if (k <= 0) return k;
    if (strlen(l) < 25 || sscanf(l, ":%2x%4x", &ha, &va) != 2 || l[7] != ' ' || l[19] != ' ' || !strchr("UuGgHhFf", l[13]) ||
        !signed4(l + 8, &h) || !signed4(l + 14, &r) || !signed4(l + 20, &p))
        return -1;
    {
        double val[] = {ha * 0.0383, -(int16_t)va * 0.000625, -h * 0.01, r * CDEG, p * CDEG};
        return emit(d, o, src, val, 5, l[13] >= 'a');
    }
}

SWLIB_API int _Mru5pDecode_EM3000(const uint8_t *buf, int *len, Desc *d, OutData *o)
{
    static const uint8_t sync[] = {0x90};
    uint16_t src[] = {V_ROLL, V_PITCH, V_HEAVE, V_HEADING};
    int n = *len, at;
    if (n < 1) { *len = 0; return 0; }
    if ((at = find(buf + 1, n - 1, sync, 1, 9, len)) < 0) return 0;
    buf += at;
    *len = at + 10;
    {
        double val[] = {i16(buf + 2) * CDEG, i16(buf + 4) * CDEG, -i16(buf + 6) * 0.01, u16(buf + 8) * CDEG};
        return emit(d, o, src, val, 4, buf[0] != 0x00 && buf[0] != 0x90);
    }
}

SWLIB_API int _Mru5pDecode_SOUNDER(const uint8_t *buf, int *len, Desc *d, OutData *o)
{
    static const uint8_t stx[] = {0x02};
    uint16_t src[] = {V_HEAVE, V_ROLL, V_PITCH};
    int at, v[3], i;
    if ((at = find(buf, *len, stx, 1, 17, len)) < 0) return 0;
    *len = at + 17;
    if (buf[at + 16] != '\r') return -1;
    for (i = 0; i < 3; i++)
        if (!signed4((const char *)buf + at + 1 + 5 * i, &v[i])) return -1;
    {
        double val[] = {-v[0] * 0.01, v[1] * CDEG, v[2] * CDEG};
        return emit(d, o, src, val, 3, 0);
    }
}

static int xor_ok(const uint8_t *p, int n)
{
    uint8_t x = 0;
    int i;
    for (i = 0; i < n; i++) x ^= p[i];
    return x == p[n];
}

SWLIB_API int _Mru5pDecode_ATLAS(const uint8_t *buf, int *len, Desc *d, OutData *o)
{
    static const uint8_t sync[] = {0xAA, 0x55};
    uint16_t src[] = {V_ROLL, V_PITCH, V_HEAVE, V_HEADING};
    int at;
    if ((at = find(buf, *len, sync, 2, 11, len)) < 0) return 0;
    buf += at + 2;
    *len = at + 11;
    if (!xor_ok(buf, 8)) return -1;
    {
        double val[] = {i16(buf) * CDEG, i16(buf + 2) * CDEG, -i16(buf + 4) * 0.01, u16(buf + 6) * CDEG};
        return emit(d, o, src, val, 4, 0);
    }
}

SWLIB_API int _Mru5pDecode_PFreeHeave(const uint8_t *buf, int *len, Desc *d, OutData *o)
{
    static const uint8_t sync[] = {0xAA, 0x56};
    uint16_t src[] = {V_HEAVE, V_ROLL, V_PITCH};
    int at;
    if ((at = find(buf, *len, sync, 2, 9, len)) < 0) return 0;
    buf += at + 2;
    *len = at + 9;
    if (!xor_ok(buf, 6)) return -1;
    {
        double val[] = {-i16(buf) * 0.001, i16(buf + 2) * CDEG, i16(buf + 4) * CDEG};
        return emit(d, o, src, val, 3, 0);
    }
}
