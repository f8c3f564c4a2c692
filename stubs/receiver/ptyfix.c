/* Stand-in for a serial port's modem lines (DTR/RTS/CTS/DSR/CD) on a pseudo-terminal: an LD_PRELOAD
   library for mono. A pty refuses TIOCMBIS/TIOCMBIC/TIOCMSET/TIOCMGET ("Inappropriate ioctl for
   device"), which makes SerialPort.Open fail; on a pty these requests succeed here, and TIOCMGET reports
   CTS, DSR and CD up, as a connected receiver would. Every other request goes to the real ioctl.
   Build: gcc -shared -fPIC -o stubs/receiver/ptyfix.so stubs/receiver/ptyfix.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    int modem = request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET;
    const char *name = result == -1 && modem ? ttyname(fd) : NULL;
    if (name && strncmp(name, "/dev/pts/", 9) == 0) {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        return 0;
    }
    return result;
}
