/*
 * Stand-in for the ConfiglibDLL* part of swlibDLL.dll (007 Services/Configuration/Configlib).
 * (skeleton: the configuration tree follows in the next step)
 */
#include <stdint.h>
#include "swlib.h"

SWLIB_API void * ConfiglibDLLContext_GetName(void *self) { return 0; }
SWLIB_API void * ConfiglibDLLContext_GetDescription(void *self) { return 0; }
SWLIB_API void ConfiglibDLLContext_SetDescription(void *self, const char *description) { }
SWLIB_API void * ConfiglibDLLContext_GetParent(void *self) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLContext_SetMetaInfo(void *pSelf, void *metaInfo) { return 0; }
SWLIB_API void * ConfiglibDLLContext_GetMetaInfo(void *pSelf) { return 0; }
SWLIB_API void * ConfiglibDLLParam_GetContext(void *self) { return 0; }
SWLIB_API void * ConfiglibDLLParam_GetName(void *self) { return 0; }
SWLIB_API void * ConfiglibDLLParam_GetValue(void *self) { return 0; }
SWLIB_API int ConfiglibDLLParam_GetValueInteger(void *pSelf) { return 0; }
SWLIB_API double ConfiglibDLLParam_GetValueDecimal(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLParam_GetValueBool(void *pSelf) { return 0; }
SWLIB_API void * ConfiglibDLLParam_GetDescription(void *self) { return 0; }
SWLIB_API void ConfiglibDLLParam_SetDescription(void *self, const char *description) { }
SWLIB_API BOOL32 ConfiglibDLLParam_SetMetaInfo(void *pSelf, void *metaInfo) { return 0; }
SWLIB_API void * ConfiglibDLLParam_GetMetaInfo(void *pSelf) { return 0; }
SWLIB_API int ConfiglibDLLMessage_GetNumFields(void *pSelf) { return 0; }
SWLIB_API void * ConfiglibDLLMessage_GetField(void *pSelf, int index) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMessage_SetField(void *pSelf, int index, const char *value) { return 0; }
SWLIB_API void ConfiglibDLLMessage_ClearAllFields(void *pSelf) { }
SWLIB_API void ConfiglibDLLMessage_AddField(void *pSelf, const char *value) { }
SWLIB_API int ConfiglibDLLMetaInfo_GetTypeId(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_IsContextType(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_IsParamType(void *pSelf) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfo_GetName(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetMin(void *pSelf, const char *min) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfo_GetMin(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetMax(void *pSelf, const char *max) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfo_GetMax(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetMaxLength(void *pSelf, int maxLength) { return 0; }
SWLIB_API int ConfiglibDLLMetaInfo_GetMaxLength(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetListElementsMetaInfo(void *pSelf, void *pMetaInfo) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfo_GetListElementsMetaInfo(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetDecimals(void *pSelf, int decimals) { return 0; }
SWLIB_API int ConfiglibDLLMetaInfo_GetDecimals(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetStrictEnum(void *pSelf, BOOL32 strictEnum) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_GetStrictEnum(void *pSelf) { return 0; }
SWLIB_API int ConfiglibDLLMetaInfo_GetNumEnumValues(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_AddEnumValue(void *pSelf, const char *value, const char *description) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfo_GetEnumValue(void *pSelf, int index) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_AddStructField(void *pSelf, const char *fieldName, void *pFieldMetaInfo, const char *description) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfo_GetStructFieldByIndex(void *pSelf, int index) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfo_GetStructFieldByName(void *pSelf, const char *fieldName) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_Lock(void *pSelf) { return 0; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_IsLocked(void *pSelf) { return 0; }
SWLIB_API void ConfiglibDLLMetaInfo_SetDescription(void *pSelf, const char *description) { }
SWLIB_API void * ConfiglibDLLMetaInfo_GetDescription(void *pSelf) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfoEnumValue_GetValue(void *self) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfoEnumValue_GetDescription(void *self) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfoStructField_GetName(void *self) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfoStructField_GetValue(void *self) { return 0; }
SWLIB_API void * ConfiglibDLLMetaInfoStructField_GetDescription(void *self) { return 0; }
