/*
 * Stand-in for the GenericIO (GIO) part of swlibDLL.dll: the serial port driver behind 007's
 * Taltezo.Services.GenericIO. A port is a POSIX tty set up with termios; COMn is /dev/ttyS(n-1).
 *   void *GenericIO_OpenAsync(int port, int baud, int databits, int parity, int stopbits)
 *        parity 0 none, 1 odd, 2 even; stopbits 1 or 2 (1.5: 1); a baud, databits or parity that is not
 *        one of these keeps the line's setting; NULL on failure
 *   int   GenericIO_Read(void *h, uint8_t *buf, uint32_t *len, int timeoutMs)
 *        waits up to timeoutMs for bytes; *len in: room, out: bytes read (0: none came); 0 or -1
 *   void  GenericIO_Close(void *h)
 */
#include <fcntl.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <termios.h>
#include <unistd.h>
#include "swlib.h"

static speed_t to_speed(int baud)
{
    switch (baud) {
    case 300: return B300;
    case 600: return B600;
    case 1200: return B1200;
    case 2400: return B2400;
    case 4800: return B4800;
    case 9600: return B9600;
    case 19200: return B19200;
    case 38400: return B38400;
    default: return 0;
    }
}

SWLIB_API void *GenericIO_OpenAsync(int port, int baud, int databits, int parity, int stopbits)
{
    char path[32];
    struct termios t;
    int fd, *h;
    static const tcflag_t sizes[] = { CS5, CS6, CS7, CS8 };
    if (port < 1) return NULL;
    snprintf(path, sizeof path, "/dev/ttyS%d", port - 1);
    if ((fd = open(path, O_RDWR | O_NOCTTY)) < 0) return NULL;
    if (tcgetattr(fd, &t) == 0) {
        cfmakeraw(&t);
        if (to_speed(baud)) { cfsetispeed(&t, to_speed(baud)); cfsetospeed(&t, to_speed(baud)); }
        if (databits >= 5 && databits <= 8) t.c_cflag = (t.c_cflag & ~CSIZE) | sizes[databits - 5];
        if (parity >= 0 && parity <= 2) {
            t.c_cflag &= ~(PARENB | PARODD);
            if (parity) t.c_cflag |= PARENB | (parity == 1 ? PARODD : 0);
        }
        t.c_cflag &= ~CSTOPB;
        if (stopbits == 2) t.c_cflag |= CSTOPB;
        t.c_cflag |= CLOCAL | CREAD;
        tcsetattr(fd, TCSANOW, &t);
    }
    h = malloc(sizeof *h);
    *h = fd;
    return h;
}

SWLIB_API int GenericIO_Read(int *h, uint8_t *buf, uint32_t *len, int timeoutMs)
{
    struct pollfd p;
    ssize_t n;
    uint32_t room = *len;
    *len = 0;
    if (!h) return -1;
    p.fd = *h;
    p.events = POLLIN;
    if (poll(&p, 1, timeoutMs) <= 0) return 0;
    if ((n = read(*h, buf, room)) < 0) return -1;
    *len = (uint32_t)n;
    return 0;
}

SWLIB_API void GenericIO_Close(int *h)
{
    if (!h) return;
    close(*h);
    free(h);
}
