/*
 * Stand-in for a real serial port's modem lines (LD_PRELOAD shim). Mono's SerialPort.Open always
 * sets DTR/RTS, and a pseudo-terminal answers the modem-line ioctls with ENOTTY, so the open
 * fails. Where the real ioctl fails with ENOTTY, TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC succeed here
 * (TIOCMGET reports no lines set); every other call is passed on unchanged.
 *
 * Build: gcc -shared -fPIC -o stubs/modemshim.so stubs/modemshim.c -ldl
 * Use:   LD_PRELOAD=/path/to/modemshim.so mono BriteVo.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *) = 0;
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);

	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

	result = real_ioctl(fd, request, arg);
	if (result == -1 && errno == ENOTTY) {
		switch (request) {
		case TIOCMGET:
			if (arg)
				*(int *)arg = 0;
			return 0;
		case TIOCMSET:
		case TIOCMBIS:
		case TIOCMBIC:
			return 0;
		}
	}
	return result;
}
