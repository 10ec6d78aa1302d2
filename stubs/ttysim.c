/* Serial-device stand-in: lets Mono open a pty as a serial port, answering modem-line ioctls. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <asm/ioctls.h>

int ioctl(int fd, unsigned long req, int *arg)
{
    int (*real)(int, unsigned long, int *) = dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r < 0 && req >= TIOCMGET && req <= TIOCMSET) {
        if (req == TIOCMGET)
            *arg = 0;
        return 0;
    }
    return r;
}
