/* Stands in for the modem-control lines (DTR/RTS) of a real serial port when the port is one end of a pty pair
 * (socat), as used with stubs/SerialBoardStandIn. Mono's SerialPort sets DTR/RTS on Open; a pty has no such
 * lines and refuses those ioctls (ENOTTY), so Open fails. Loaded with LD_PRELOAD, this lets the modem-line
 * ioctls succeed on a tty that has no lines (reading them gives "all low"), like a three-wire cable. The same goes
 * for the UART clock settings Mono uses for a non-standard baud rate (56000): a pty has no clock to set.
 * Build: gcc -shared -fPIC -o ptyserial.so ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC ||
         request == TIOCGSERIAL || request == TIOCSSERIAL)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        if (request == TIOCGSERIAL && arg)
            memset(arg, 0, sizeof(struct serial_struct));
        return 0;
    }
    return ret;
}
