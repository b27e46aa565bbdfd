/*
 * Stand-in for the DataPool part of swlibDLL.dll (007 Services/DataPool/DataPool.cs): publish and
 * subscribe of data structures between the processes of this machine.
 *
 * StartDataPool(id, name, address, port, ...) joins the POSIX shared memory segment
 * "/swlibDataPool.<address>.<port>" (created on first use, removed by the last pool to stop): a
 * table of pools, the published blocks (sender, structure, instance, data), the subscriptions and
 * one event queue per pool, under a process-shared mutex. PutData stores a block and queues an
 * event for every matching subscription; ProcessEvents delivers the caller's events to the
 * registered callback. All pools are local, so their source (IP) id is 0. Records written by
 * GetSources (40 bytes) and GetPools (76 bytes) follow the offsets DataPool.cs reads.
 */
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <signal.h>
#include <stdio.h>
#include <string.h>
#include <sys/file.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>
#include "swlib.h"

#define MAGIC 0x53574450u
#define MAXPOOLS 20
#define MAXBLOCKS 1000
#define MAXSUBS 512
#define EVQ 256
#define HEAP (16u << 20)

typedef struct { uint16_t sender; uint32_t source, structure; uint16_t instance; } Event;
typedef struct {
    uint16_t sender, seqerr;
    int pid, hasdata;
    char id[23], name[23];
    uint32_t evhead, evtail;
    Event ev[EVQ];
} Pool;
typedef struct { int used; uint16_t sender, instance; uint32_t structure, size, cap; uint64_t off; double changed; } Block;
typedef struct { int used, ret; uint16_t owner, sender; uint32_t source, structure, instance; } Sub;
typedef struct {
    uint32_t magic;
    pthread_mutex_t lock;
    uint16_t nextid;
    uint64_t heapused;
    Pool pools[MAXPOOLS];
    Block blocks[MAXBLOCKS];
    Sub subs[MAXSUBS];
    uint8_t heap[HEAP];
} Shm;

typedef void (*DataCb)(uint16_t, uint32_t, uint32_t, uint16_t);
static DataCb data_cb;
static Shm *shm;
static char shmname[128];
static uint16_t my_id;
static int network = 1, skip_cleanup;

static double now_s(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    return ts.tv_sec + ts.tv_nsec * 1e-9;
}

static void lock(void)
{
    if (pthread_mutex_lock(&shm->lock) == EOWNERDEAD) pthread_mutex_consistent(&shm->lock);
}
static void unlock(void) { pthread_mutex_unlock(&shm->lock); }

static Pool *pool_of(uint16_t sender)
{
    int i;
    for (i = 0; sender && i < MAXPOOLS; i++)
        if (shm->pools[i].sender == sender) return &shm->pools[i];
    return NULL;
}

static void drop_pool(Pool *p, int blocks)
{
    int i;
    for (i = 0; i < MAXSUBS; i++)
        if (shm->subs[i].used && shm->subs[i].owner == p->sender) shm->subs[i].used = 0;
    for (i = 0; blocks && i < MAXBLOCKS; i++)
        if (shm->blocks[i].used && shm->blocks[i].sender == p->sender) shm->blocks[i].used = 0;
    memset(p, 0, sizeof *p);
}

/* Pools whose process has gone are removed with their blocks and subscriptions. */
static void prune(void)
{
    int i;
    for (i = 0; i < MAXPOOLS; i++)
        if (shm->pools[i].sender && kill(shm->pools[i].pid, 0) != 0 && errno == ESRCH) drop_pool(&shm->pools[i], 1);
}

SWLIB_API BOOL32 StartDataPool(const char *id, const char *name, const char *address, uint16_t port, uint16_t ttl,
                               const char *ifname, uint16_t timeout, const char *errfile, const char *errpath)
{
    char *c;
    int fd, i;
    Pool *p = NULL;
    (void)ttl; (void)ifname; (void)timeout; (void)errfile; (void)errpath;
    if (shm) return 0;
    snprintf(shmname, sizeof shmname, "/swlibDataPool.%s.%u", address ? address : "", port);
    for (c = shmname + 1; *c; c++)
        if (*c == '/') *c = '_';
    if ((fd = shm_open(shmname, O_RDWR | O_CREAT, 0666)) < 0) return 0;
    flock(fd, LOCK_EX);
    if (ftruncate(fd, sizeof(Shm)) != 0 ||
        (shm = mmap(NULL, sizeof(Shm), PROT_READ | PROT_WRITE, MAP_SHARED, fd, 0)) == MAP_FAILED) {
        shm = NULL;
        flock(fd, LOCK_UN);
        close(fd);
        return 0;
    }
    if (shm->magic != MAGIC) {
        pthread_mutexattr_t a;
        pthread_mutexattr_init(&a);
        pthread_mutexattr_setpshared(&a, PTHREAD_PROCESS_SHARED);
        pthread_mutexattr_setrobust(&a, PTHREAD_MUTEX_ROBUST);
        pthread_mutex_init(&shm->lock, &a);
        shm->nextid = 1;
        shm->magic = MAGIC;
    }
    flock(fd, LOCK_UN);
    close(fd);
    lock();
    prune();
    for (i = 0; i < MAXPOOLS && !p; i++)
        if (!shm->pools[i].sender) p = &shm->pools[i];
    if (p) {
        while (!shm->nextid || pool_of(shm->nextid)) shm->nextid++;
        memset(p, 0, sizeof *p);
        p->sender = my_id = shm->nextid++;
        p->pid = getpid();
        snprintf(p->id, sizeof p->id, "%s", id ? id : "");
        snprintf(p->name, sizeof p->name, "%s", name ? name : "");
    }
    unlock();
    if (!p) {
        munmap(shm, sizeof(Shm));
        shm = NULL;
    }
    return p != NULL;
}

SWLIB_API void StopDataPool(void)
{
    Pool *p;
    int i, left = 0;
    if (!shm) return;
    lock();
    if ((p = pool_of(my_id))) drop_pool(p, !skip_cleanup);
    prune();
    for (i = 0; i < MAXPOOLS; i++) left |= shm->pools[i].sender != 0;
    /* The last pool out removes the segment, unless its data is to stay. */
    if (!left && !skip_cleanup) shm_unlink(shmname);
    unlock();
    munmap(shm, sizeof(Shm));
    shm = NULL;
    my_id = 0;
}

SWLIB_API uint16_t GetDataPoolID(void) { return my_id; }

static Block *find_block(uint16_t sender, uint32_t str, uint16_t inst)
{
    int i;
    Block *any = NULL;
    for (i = 0; i < MAXBLOCKS; i++) {
        Block *b = &shm->blocks[i];
        if (b->used && b->sender == sender && b->structure == str) {
            if (b->instance == inst) return b;
            if (!any) any = b;
        }
    }
    return inst == 0 ? any : NULL; /* instance 0: the current (first) instance */
}

SWLIB_API BOOL32 GetData(uint16_t sender, uint32_t source, uint32_t str, uint16_t inst, uint32_t *size, uint8_t *data)
{
    Block *b;
    int ok = 0;
    if (!shm || source != 0 || !size) return 0;
    lock();
    if ((b = find_block(sender ? sender : my_id, str, inst))) {
        ok = b->size <= *size;
        if (ok) memcpy(data, shm->heap + b->off, b->size);
        *size = b->size;
    }
    unlock();
    return ok;
}

static int sub_matches(const Sub *s, uint16_t sender, uint32_t str, uint16_t inst)
{
    return s->used && s->structure == str && (s->instance == 0 || s->instance == inst) &&
           (s->sender == 0 || s->sender == sender) && s->source == 0;
}

SWLIB_API BOOL32 PutData(uint32_t str, uint32_t inst, uint32_t size, const uint8_t *data)
{
    Block *b;
    Pool *me;
    int i;
    if (!shm || !size || !data) return 0;
    lock();
    me = pool_of(my_id);
    b = find_block(my_id, str, (uint16_t)inst);
    if (b && b->instance != (uint16_t)inst) b = NULL;
    for (i = 0; !b && i < MAXBLOCKS; i++)
        if (!shm->blocks[i].used) {
            b = &shm->blocks[i];
            memset(b, 0, sizeof *b);
            b->used = 1;
            b->sender = my_id;
            b->structure = str;
            b->instance = (uint16_t)inst;
        }
    if (b && b->cap < size) {
        if (shm->heapused + size > HEAP) b = NULL;
        else {
            b->off = shm->heapused;
            b->cap = size;
            shm->heapused += (size + 7) & ~7u;
        }
    }
    if (b) {
        memcpy(shm->heap + b->off, data, size);
        b->size = size;
        b->changed = now_s();
        if (me) me->hasdata = 1;
        for (i = 0; i < MAXSUBS; i++) {
            Pool *o;
            if (sub_matches(&shm->subs[i], my_id, str, (uint16_t)inst) && (o = pool_of(shm->subs[i].owner))) {
                if (o->evtail - o->evhead >= EVQ) { o->evhead++; o->seqerr++; }
                o->ev[o->evtail % EVQ] = (Event){my_id, 0, str, (uint16_t)inst};
                o->evtail++;
            }
        }
    }
    unlock();
    return b != NULL;
}

SWLIB_API BOOL32 GetSources(uint32_t *length, uint8_t *info)
{
    uint32_t n = 0;
    int i;
    double t = now_s();
    if (!shm || !length) return 0;
    lock();
    for (i = 0; i < MAXBLOCKS && n < *length; i++) {
        Block *b = &shm->blocks[i];
        uint8_t *r = info + 40 * n;
        uint32_t zero = 0;
        double age;
        if (!b->used) continue;
        age = t - b->changed;
        memset(r, 0, 40);
        memcpy(r, &b->sender, 2);
        memcpy(r + 4, &zero, 4);
        memcpy(r + 8, &b->structure, 4);
        memcpy(r + 12, &b->instance, 2);
        memcpy(r + 16, &age, 8);
        n++;
    }
    unlock();
    *length = n;
    return 1;
}

SWLIB_API BOOL32 GetPools(uint32_t *count, uint8_t *info)
{
    uint32_t n = 0;
    int i;
    if (!shm || !count) return 0;
    lock();
    prune();
    for (i = 0; i < MAXPOOLS && n < *count; i++) {
        Pool *p = &shm->pools[i];
        uint8_t *r = info + 76 * n;
        if (!p->sender) continue;
        memset(r, 0, 76);
        memcpy(r, &p->sender, 2);
        memcpy(r + 8, &p->seqerr, 2);
        memcpy(r + 10, p->id, 23);
        memcpy(r + 33, p->name, 23);
        snprintf((char *)r + 56, 16, "%s", "swlib 1.0");
        r[72] = p->hasdata != 0;
        n++;
    }
    unlock();
    *count = n;
    return 1;
}

SWLIB_API BOOL32 QueryPoolInfo(void)
{
    if (!shm) return 0;
    lock();
    prune();
    unlock();
    return 1;
}

SWLIB_API BOOL32 StartSubscription(uint16_t sender, uint32_t src, uint32_t str, uint32_t inst, BOOL32 ret)
{
    int i, ok = 0;
    if (!shm) return 0;
    lock();
    for (i = 0; i < MAXSUBS; i++) {
        Sub *s = &shm->subs[i];
        if (s->used && s->owner == my_id && s->sender == sender && s->source == src && s->structure == str && s->instance == inst) {
            s->ret = ret;
            ok = 1;
            break;
        }
    }
    for (i = 0; !ok && i < MAXSUBS; i++)
        if (!shm->subs[i].used) {
            shm->subs[i] = (Sub){1, ret, my_id, sender, src, str, inst};
            ok = 1;
        }
    unlock();
    return ok;
}

SWLIB_API BOOL32 StopSubscription(uint16_t sender, uint32_t src, uint32_t str, uint32_t inst)
{
    int i, ok = 0;
    if (!shm) return 0;
    lock();
    for (i = 0; i < MAXSUBS; i++) {
        Sub *s = &shm->subs[i];
        if (s->used && s->owner == my_id && s->sender == sender && s->source == src && s->structure == str && s->instance == inst) {
            s->used = 0;
            ok = 1;
        }
    }
    unlock();
    return ok;
}

SWLIB_API BOOL32 HasSubscribers(uint32_t str, uint32_t inst)
{
    int i, ok = 0;
    if (!shm) return 0;
    lock();
    for (i = 0; i < MAXSUBS && !ok; i++) ok = sub_matches(&shm->subs[i], my_id, str, (uint16_t)inst);
    unlock();
    return ok;
}

SWLIB_API BOOL32 IsSubscribingTo(uint16_t id, uint32_t src, uint32_t str, uint16_t inst)
{
    int i, ok = 0;
    if (!shm) return 0;
    lock();
    for (i = 0; i < MAXSUBS && !ok; i++) {
        Sub *s = &shm->subs[i];
        ok = s->used && s->owner == my_id && s->sender == id && s->source == src && s->structure == str && s->instance == inst;
    }
    unlock();
    return ok;
}

SWLIB_API void RegisterDataCallback(DataCb cb) { data_cb = cb; }

SWLIB_API BOOL32 ProcessEvents(int timeoutMs)
{
    Event ev[EVQ];
    int n = 0, i;
    double end = now_s() + (timeoutMs > 0 ? timeoutMs / 1000.0 : 0);
    if (!shm) return 0;
    for (;;) {
        Pool *me;
        lock();
        if ((me = pool_of(my_id)))
            while (me->evhead != me->evtail && n < EVQ) ev[n++] = me->ev[me->evhead++ % EVQ];
        unlock();
        if (n || now_s() >= end) break;
        usleep(1000);
    }
    for (i = 0; i < n; i++)
        if (data_cb) data_cb(ev[i].sender, ev[i].source, ev[i].structure, ev[i].instance);
    return n > 0;
}

SWLIB_API const char *GetPoolVersion(void) { return "swlib 1.0"; }
SWLIB_API void EnableNetwork(BOOL32 on) { network = on != 0; }
SWLIB_API void SkipCleanup(BOOL32 on) { skip_cleanup = on != 0; }
SWLIB_API BOOL32 HasNetwork(void) { return shm && network; }
