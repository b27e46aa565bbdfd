/* Stand-in for the modem control lines of a serial device, for a pty pair made by socat: a
 * pseudo terminal has no DTR/RTS lines, so Mono's SerialPort (and with it SerialPortNet of
 * 006_System) fails to open one ("Inappropriate ioctl for device"). Loaded with LD_PRELOAD,
 * this keeps ioctl's line calls working on a terminal that has no lines: TIOCMSET/TIOCMBIS/
 * TIOCMBIC store DTR and RTS per descriptor, TIOCMGET reads them back (no input lines are up).
 * Every other call, and every terminal with real lines, goes to the C library's ioctl.
 * Built by 006_System/RS232.csproj into libptymodem.so next to RS232.dll. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines[4096];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, request, arg);
    if (r != -1 || errno != ENOTTY || fd < 0 || fd >= 4096 || arg == NULL || !isatty(fd))
        return r;
    int *v = arg, mask = TIOCM_DTR | TIOCM_RTS;
    switch (request) {
    case TIOCMGET: *v = lines[fd]; return 0;
    case TIOCMSET: lines[fd] = *v & mask; return 0;
    case TIOCMBIS: lines[fd] |= *v & mask; return 0;
    case TIOCMBIC: lines[fd] &= ~*v; return 0;
    default: errno = ENOTTY; return -1;
    }
}
