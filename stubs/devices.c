/*
 * Stand-in for the devices BeeperSync drives: the PC speaker (Kernel32 Beep), the LPT port
 * driver (inpout32/inpoutx64 Out32 and Inp32) and the serial port's modem lines (the DTR line).
 * Loaded with LD_PRELOAD by stubs/run. Every call is written with its time to the log named by
 * BEEPERSYNC_DEVICE_LOG. Inp32 returns what Out32 last wrote to that address, as a data
 * register would. The modem-line ioctls, which a pty refuses, are answered here; every other
 * ioctl goes on to the C library.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/ioctl.h>
#include <time.h>
#include <unistd.h>

static int latch[65536];
static int modem_lines = TIOCM_DTR | TIOCM_RTS;

static void log_line(const char *fmt, ...)
{
	const char *path = getenv("BEEPERSYNC_DEVICE_LOG");
	char text[200];
	struct timespec now;
	va_list args;
	int fd, n;

	if (!path)
		return;
	clock_gettime(CLOCK_REALTIME, &now);
	n = snprintf(text, sizeof text, "%ld.%03ld ", (long)now.tv_sec, now.tv_nsec / 1000000);
	va_start(args, fmt);
	n += vsnprintf(text + n, sizeof text - n, fmt, args);
	va_end(args);
	fd = open(path, O_WRONLY | O_APPEND | O_CREAT, 0644);
	if (fd >= 0) {
		write(fd, text, n);
		close(fd);
	}
}

int Beep(unsigned int frequency, unsigned int duration)
{
	log_line("Beep %u %u\n", frequency, duration);
	return 1;
}

void Out32(int address, int value)
{
	latch[address & 0xffff] = value;
	log_line("Out32 0x%x %d\n", address, value);
}

int Inp32(int address)
{
	return latch[address & 0xffff];
}

int ioctl(int fd, unsigned long request, ...)
{
	static int (*next)(int, unsigned long, void *);
	va_list args;
	void *arg;
	int old = modem_lines;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);

	switch (request) {
	case TIOCMGET: *(int *)arg = modem_lines; return 0;
	case TIOCMSET: modem_lines = *(int *)arg; break;
	case TIOCMBIS: modem_lines |= *(int *)arg; break;
	case TIOCMBIC: modem_lines &= ~*(int *)arg; break;
	default:
		if (!next)
			next = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
		return next(fd, request, arg);
	}
	if ((old ^ modem_lines) & TIOCM_DTR)
		log_line("DTR %d\n", (modem_lines & TIOCM_DTR) ? 1 : 0);
	return 0;
}
