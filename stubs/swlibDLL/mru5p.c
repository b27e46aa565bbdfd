/*
 * Stand-in for the _Mru5pDecode_* part of swlibDLL.dll (007 Services/MRU/MruDecoder.cs).
 * (skeleton: frames are decoded in the next step)
 */
#include <stdint.h>
#include "swlib.h"

#define DEC(name) SWLIB_API int name(const uint8_t *buf, int *len, void *desc, void *out) \
    { (void)buf; (void)desc; (void)out; *len = 0; return -1; }
DEC(_Mru5pDecode_MRUNormal)
DEC(_Mru5pDecode_NMEA)
DEC(_Mru5pDecode_SOUNDER)
DEC(_Mru5pDecode_TSS1)
DEC(_Mru5pDecode_EM3000)
DEC(_Mru5pDecode_ATLAS)
DEC(_Mru5pDecode_Bin23)
DEC(_Mru5pDecode_PFreeHeave)
