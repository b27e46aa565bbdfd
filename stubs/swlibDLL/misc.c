/*
 * Stand-in for the FileMgmtDLL_* and MruAutomount_* parts of swlibDLL.dll (007 Services/Win32/
 * FileMgmt.cs, the MruAutomount class in Services/Ais/Taltezo.Services.Ais.cs).
 * FileMgmtDLL_Sync flushes the file systems. The roll/pitch mounting estimate averages the roll and
 * pitch samples handed to MruAutomount_Update (array: roll, pitch, ... in radians) over the interval
 * given at start, less the expected values, and reports state 0 init, 1 running, 2 finished.
 */
#include <math.h>
#include <time.h>
#include <unistd.h>
#include "swlib.h"

SWLIB_API BOOL32 FileMgmtDLL_Sync(void)
{
    sync();
    return 1;
}

static struct {
    int state;
    double roll, pitch, interval, start;
    double n, sr, sp, srr, spp;
} am;

static double now_s(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec * 1e-9;
}

SWLIB_API BOOL32 MruAutoMount_StartRP(double dRoll, double dPitch, double dRollMA, double dPitchMA, double dYawMA, double dInterval)
{
    (void)dRollMA; (void)dPitchMA; (void)dYawMA;
    if (!(dInterval > 0)) return 0;
    am.state = 0;
    am.roll = dRoll; am.pitch = dPitch; am.interval = dInterval;
    am.n = am.sr = am.sp = am.srr = am.spp = 0;
    am.start = now_s();
    return 1;
}

SWLIB_API void MruAutomount_Update(const double *pAdMru)
{
    double r, p;
    if (!pAdMru || am.interval <= 0 || am.state == 2) return;
    r = pAdMru[0] - am.roll;
    p = pAdMru[1] - am.pitch;
    am.state = 1;
    am.n += 1; am.sr += r; am.sp += p; am.srr += r * r; am.spp += p * p;
    if (now_s() - am.start >= am.interval) am.state = 2;
}

SWLIB_API BOOL32 MruAutomount_GetProgressRP(int *piState, double *pdRollMA, double *pdPitchMA, double *pdRollStd,
                                            double *pdPitchStd, int *piRunTime)
{
    double n = am.n;
    if (am.interval <= 0) return 0;
    *piState = am.state;
    *pdRollMA = n > 0 ? am.sr / n : 0;
    *pdPitchMA = n > 0 ? am.sp / n : 0;
    *pdRollStd = n > 1 ? sqrt(fmax(0, (am.srr - am.sr * am.sr / n) / (n - 1))) : 0;
    *pdPitchStd = n > 1 ? sqrt(fmax(0, (am.spp - am.sp * am.sp / n) / (n - 1))) : 0;
    *piRunTime = (int)(now_s() - am.start);
    return 1;
}

SWLIB_API void MruAutomount_StopRP(void)
{
    am.interval = 0;
    am.state = 0;
}
