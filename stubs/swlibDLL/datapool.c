/*
 * Stand-in for the DataPool part of swlibDLL.dll (007 Services/DataPool/DataPool.cs).
 * (skeleton: publish/subscribe through shared memory follows in the next step)
 */
#include <stdint.h>
#include "swlib.h"

typedef void (*DataCb)(uint16_t, uint32_t, uint32_t, uint16_t);
static DataCb data_cb;
SWLIB_API BOOL32 StartDataPool(const char *id, const char *name, const char *address, uint16_t port, uint16_t ttl,
    const char *ifname, uint16_t timeout, const char *errfile, const char *errpath) { return 0; }
SWLIB_API void StopDataPool(void) {}
SWLIB_API uint16_t GetDataPoolID(void) { return 0; }
SWLIB_API BOOL32 GetData(uint16_t sender, uint32_t source, uint32_t str, uint16_t inst, uint32_t *size, uint8_t *data) { return 0; }
SWLIB_API BOOL32 GetSources(uint32_t *length, uint8_t *info) { *length = 0; return 0; }
SWLIB_API BOOL32 StartSubscription(uint16_t sender, uint32_t src, uint32_t str, uint32_t inst, BOOL32 ret) { return 0; }
SWLIB_API BOOL32 StopSubscription(uint16_t sender, uint32_t src, uint32_t str, uint32_t inst) { return 0; }
SWLIB_API BOOL32 PutData(uint32_t str, uint32_t inst, uint32_t size, const uint8_t *data) { return 0; }
SWLIB_API BOOL32 QueryPoolInfo(void) { return 0; }
SWLIB_API BOOL32 GetPools(uint32_t *count, uint8_t *info) { *count = 0; return 0; }
SWLIB_API BOOL32 HasSubscribers(uint32_t str, uint32_t inst) { return 0; }
SWLIB_API BOOL32 IsSubscribingTo(uint16_t id, uint32_t src, uint32_t str, uint16_t inst) { return 0; }
SWLIB_API void RegisterDataCallback(DataCb cb) { data_cb = cb; }
SWLIB_API BOOL32 ProcessEvents(int timeoutMs) { return 0; }
SWLIB_API const char *GetPoolVersion(void) { return "swlibDLL stand-in 1.0"; }
SWLIB_API void EnableNetwork(BOOL32 on) {}
SWLIB_API void SkipCleanup(BOOL32 on) {}
SWLIB_API BOOL32 HasNetwork(void) { return 0; }
