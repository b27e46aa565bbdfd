/*
 * Stand-in for swlibDLL.dll, the outside native library behind 007's Geocalc, MruDecoder, DataPool,
 * FileMgmt, Configlib and MruAutomount, and 009's VesselShape. Built by 007_Taltezo/Taltezo.csproj
 * into stubs/swlibDLL/bin/libswlibDLL.so. Only the entry points the C# side imports (plus the
 * configuration-tree and polygon calls their missing managed front ends need) are here.
 * Marshalling follows the C# declarations: a C# bool is a 4-byte int, strings are char* (ANSI).
 */
#ifndef SWLIB_H
#define SWLIB_H

#include <stdint.h>

#define SWLIB_API __attribute__((visibility("default")))

typedef int BOOL32;

#endif
