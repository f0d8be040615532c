/* ptyfix.c - an LD_PRELOAD shim so that Mono's SerialPort can open a
 * pseudo-terminal. Linux answers the modem-line ioctls (TIOCMGET etc.)
 * on a pty with ENOTTY; this shim makes them succeed instead.
 * Build: gcc -shared -fPIC -o stubs/ptyfix.so stubs/ptyfix.c -ldl
 * Use:   LD_PRELOAD=$PWD/stubs/ptyfix.so mono Program.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    r = real_ioctl(fd, request, arg);
    if (r == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET ||
         request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return r;
}
