/* Serial-device stand-in: lets Mono open a pty as a serial port, answering modem-line ioctls. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long req, ...)
{
    va_list ap;
    va_start(ap, req);
    int *arg = va_arg(ap, int *);
    va_end(ap);
    int (*real)(int, unsigned long, void *) = dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r < 0 && errno == ENOTTY && req >= TIOCMGET && req <= TIOCMSET) {
        if (req == TIOCMGET)
            *arg = 0;
        return 0;
    }
    return r;
}
