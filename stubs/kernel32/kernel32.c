/* Stand-in for the Win32 comm calls of kernel32.dll that RS232.Native.SerialPort (006_System)
 * makes, so the port runs on Linux: each call is mapped onto POSIX open/read/write and termios.
 * Built by 006_System/RS232.csproj into libkernel32.so next to RS232.dll.
 * Errors are reported through errno with the Win32 error codes (Mono hands errno to
 * Marshal.GetLastWin32Error). Overlapped reads and writes always complete at once.
 * Limits: only the rates termios names (no 14400, 56000, 128000, 256000); modem lines are set
 * where the device has them (a pty has none). */
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

typedef int BOOL;
typedef uint32_t DWORD;
#define MAXDWORD 0xffffffffu

enum { ERROR_FILE_NOT_FOUND = 2, ERROR_ACCESS_DENIED = 5, ERROR_INVALID_HANDLE = 6,
       ERROR_GEN_FAILURE = 31, ERROR_INVALID_PARAMETER = 87 };

typedef struct { int32_t DCBlength; DWORD BaudRate; DWORD Flags; uint16_t wReserved, XonLim, XoffLim;
                 uint8_t ByteSize, Parity, StopBits; char XonChar, XoffChar, ErrorChar, EofChar, EvtChar;
                 uint16_t wReserved1; } DCB;
typedef struct { DWORD ReadIntervalTimeout, ReadTotalTimeoutMultiplier, ReadTotalTimeoutConstant,
                 WriteTotalTimeoutMultiplier, WriteTotalTimeoutConstant; } COMMTIMEOUTS;
typedef struct { uintptr_t Internal, InternalHigh; DWORD Offset, OffsetHigh; void *hEvent; } OVERLAPPED;

/* A handle: an open device or an event (events only exist to be closed again). */
typedef struct { int fd; COMMTIMEOUTS timeouts; } Handle;
#define INVALID_HANDLE ((Handle *)(intptr_t)-1)

static int fail(int code) { errno = code; return 0; }

static int win32_error(int e)
{
    switch (e) {
    case ENOENT: case ENXIO: case ENODEV: return ERROR_FILE_NOT_FOUND;
    case EACCES: case EBUSY: case EPERM: return ERROR_ACCESS_DENIED;
    case EBADF: return ERROR_INVALID_HANDLE;
    default: return ERROR_GEN_FAILURE;
    }
}

/* "\\.\COMn" and "COMn" name /dev/ttyS(n-1); any other name is a device path. */
void *CreateFileA(const char *name, DWORD access, DWORD share, void *security, DWORD disposition,
                  DWORD flags, void *templ)
{
    char path[256];
    int n;
    if (strncmp(name, "\\\\.\\", 4) == 0)
        name += 4;
    if (sscanf(name, "COM%d", &n) == 1 && n > 0)
        snprintf(path, sizeof path, "/dev/ttyS%d", n - 1);
    else
        snprintf(path, sizeof path, "%s", name);
    int fd = open(path, O_RDWR | O_NOCTTY);
    if (fd < 0) {
        errno = win32_error(errno);
        return INVALID_HANDLE;
    }
    Handle *h = calloc(1, sizeof *h);
    h->fd = fd;
    return h;
}

void *CreateEventA(void *security, BOOL manualReset, BOOL initialState, const char *name)
{
    Handle *h = calloc(1, sizeof *h);
    h->fd = -1;
    return h;
}

BOOL CloseHandle(Handle *h)
{
    if (h == NULL || h == INVALID_HANDLE)
        return fail(ERROR_INVALID_HANDLE);
    if (h->fd >= 0)
        close(h->fd);
    free(h);
    return 1;
}

static speed_t speed_of(DWORD rate)
{
    switch (rate) {
    case 110: return B110; case 300: return B300; case 600: return B600; case 1200: return B1200;
    case 2400: return B2400; case 4800: return B4800; case 9600: return B9600; case 19200: return B19200;
    case 38400: return B38400; case 57600: return B57600; case 115200: return B115200;
    default: return 0;
    }
}

BOOL SetCommState(Handle *h, DCB *dcb)
{
    struct termios t;
    speed_t speed = speed_of(dcb->BaudRate);
    if (speed == 0 || dcb->ByteSize < 5 || dcb->ByteSize > 8 || dcb->Parity > 4 || dcb->StopBits > 2)
        return fail(ERROR_INVALID_PARAMETER);
    if (tcgetattr(h->fd, &t) != 0)
        return fail(win32_error(errno));
    cfmakeraw(&t);
    cfsetispeed(&t, speed);
    cfsetospeed(&t, speed);
    t.c_cflag &= ~(CSIZE | PARENB | PARODD | CMSPAR | CSTOPB | CRTSCTS);
    t.c_cflag |= CLOCAL | CREAD;
    t.c_cflag |= dcb->ByteSize == 5 ? CS5 : dcb->ByteSize == 6 ? CS6 : dcb->ByteSize == 7 ? CS7 : CS8;
    switch (dcb->Parity) {            /* none, odd, even, mark, space */
    case 1: t.c_cflag |= PARENB | PARODD; break;
    case 2: t.c_cflag |= PARENB; break;
    case 3: t.c_cflag |= PARENB | PARODD | CMSPAR; break;
    case 4: t.c_cflag |= PARENB | CMSPAR; break;
    }
    if (dcb->StopBits != 0)           /* 1.5 and 2 stop bits both become 2 */
        t.c_cflag |= CSTOPB;
    if (dcb->Flags & 0x4)             /* fOutxCtsFlow */
        t.c_cflag |= CRTSCTS;
    t.c_iflag &= ~(IXON | IXOFF);
    if (dcb->Flags & 0x100) t.c_iflag |= IXON;   /* fOutX */
    if (dcb->Flags & 0x200) t.c_iflag |= IXOFF;  /* fInX */
    t.c_cc[VSTART] = dcb->XonChar;
    t.c_cc[VSTOP] = dcb->XoffChar;
    if (tcsetattr(h->fd, TCSANOW, &t) != 0)
        return fail(win32_error(errno));
    int dtr = (dcb->Flags >> 4) & 3, rts = (dcb->Flags >> 12) & 3, line;
    line = TIOCM_DTR;                 /* disable/enable set the line; a pty has none to set */
    if (dtr < 2) ioctl(h->fd, dtr ? TIOCMBIS : TIOCMBIC, &line);
    line = TIOCM_RTS;
    if (rts < 2) ioctl(h->fd, rts ? TIOCMBIS : TIOCMBIC, &line);
    return 1;
}

BOOL SetCommTimeouts(Handle *h, COMMTIMEOUTS *timeouts)
{
    h->timeouts = *timeouts;
    return 1;
}

/* Waits as COMMTIMEOUTS say for the first bytes (all zero: without end; interval MAXDWORD with
 * zero totals: not at all), then returns what is there, up to count. */
BOOL ReadFile(Handle *h, void *buffer, DWORD count, DWORD *read_count, OVERLAPPED *ov)
{
    COMMTIMEOUTS *c = &h->timeouts;
    int wait;
    if (c->ReadIntervalTimeout == 0 && c->ReadTotalTimeoutMultiplier == 0 && c->ReadTotalTimeoutConstant == 0)
        wait = -1;
    else if (c->ReadTotalTimeoutMultiplier == MAXDWORD || c->ReadTotalTimeoutMultiplier == 0)
        wait = (int)c->ReadTotalTimeoutConstant;
    else
        wait = (int)(c->ReadTotalTimeoutConstant + c->ReadTotalTimeoutMultiplier * count);
    struct pollfd p = { h->fd, POLLIN, 0 };
    ssize_t n = 0;
    int r = poll(&p, 1, wait);
    if (r < 0 && errno != EINTR)
        return fail(win32_error(errno));
    if (r > 0) {
        n = read(h->fd, buffer, count);
        if (n < 0 && errno != EAGAIN && errno != EINTR)
            return fail(win32_error(errno));
        if (n < 0)
            n = 0;
    }
    if (read_count) *read_count = (DWORD)n;
    if (ov) ov->InternalHigh = (uintptr_t)n;
    return 1;
}

BOOL WriteFile(Handle *h, const void *buffer, DWORD count, DWORD *written, OVERLAPPED *ov)
{
    DWORD done = 0;
    while (done < count) {
        ssize_t n = write(h->fd, (const char *)buffer + done, count - done);
        if (n < 0 && errno == EINTR)
            continue;
        if (n < 0)
            return fail(win32_error(errno));
        done += (DWORD)n;
    }
    if (written) *written = done;
    if (ov) ov->InternalHigh = done;
    return 1;
}

BOOL GetOverlappedResult(Handle *h, OVERLAPPED *ov, DWORD *done, BOOL wait)
{
    *done = (DWORD)ov->InternalHigh;
    return 1;
}
