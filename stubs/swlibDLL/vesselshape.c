/*
 * Stand-in for the VesselShapeDLL_* part of swlibDLL.dll (009 VesselShape/Common/VesselShape.cs).
 * (skeleton: the outlines follow in the next step)
 */
#include <stdint.h>
#include "swlib.h"

SWLIB_API void * VesselShapeDLL_AllocateShape(uint32_t uiMaxPoints, BOOL32 bSideView, uint32_t uiMaxCutouts) { return 0; }
SWLIB_API void VesselShapeDLL_FreeShape(void *psha) { }
SWLIB_API void VesselShapeDLL_ClearShape(void *psha) { }
SWLIB_API uint32_t VesselShapeDLL_GetShapeFromBuffer(void *pcBuffer, uint32_t uiLength, void *psha) { return 0; }
SWLIB_API uint32_t VesselShapeDLL_GetShape(uint32_t type, float fLength, float fWidth, float fHeight, void *psha) { return 0; }
SWLIB_API uint32_t VesselShapeDLL_SaveShapeToBuffer(void *pcBuffer, uint32_t uiLength, void *psha) { return 0; }
SWLIB_API uint32_t VesselShapeDLL_SaveShapeToFile(const char *pcFile, void *psha) { return 0; }
SWLIB_API void * VesselShapeDLL_GetTopView(void *psha) { return 0; }
SWLIB_API void * VesselShapeDLL_GetSideView(void *psha) { return 0; }
SWLIB_API void * VesselShapeDLL_GetTopViewCutout(void *psha, uint32_t uiCutoutIndex) { return 0; }
SWLIB_API void * VesselShapeDLL_GetSideViewCutout(void *psha, uint32_t uiCutoutIndex) { return 0; }
SWLIB_API uint32_t VesselShapeDLL_SetTopView(void *psha, void *ppol) { return 0; }
SWLIB_API uint32_t VesselShapeDLL_SetSideView(void *psha, void *ppol) { return 0; }
SWLIB_API uint32_t VesselShapeDLL_SetTopViewCutout(void *psha, uint32_t uiCutoutIndex, void *ppol) { return 0; }
SWLIB_API uint32_t VesselShapeDLL_SetSideViewCutout(void *psha, uint32_t uiCutoutIndex, void *ppol) { return 0; }
SWLIB_API float VesselShapeDLL_GetLength(void *psha) { return 0; }
SWLIB_API float VesselShapeDLL_GetWidth(void *psha) { return 0; }
SWLIB_API float VesselShapeDLL_GetHeight(void *psha) { return 0; }
SWLIB_API uint32_t VesselShapeDLL_GetViewCrc(void *psha, uint32_t view, uint16_t *puhCrc) { return 0; }
