/* Stand-in for Windows' receive-all raw socket (SIO_RCVALL), which Linux lacks.
 * Preloaded into the program: a raw AF_INET socket asked for protocol 0 becomes a raw TCP
 * socket, which receives every TCP packet to its address with the IPv4 header, and ioctl
 * request 0x98000001 (SIO_RCVALL) answers 0. Everything else goes on to libc. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <netinet/in.h>
#include <stdarg.h>
#include <sys/socket.h>

int socket(int domain, int type, int protocol)
{
    static int (*real_socket)(int, int, int);
    if (!real_socket)
        real_socket = (int (*)(int, int, int))dlsym(RTLD_NEXT, "socket");
    if (domain == AF_INET && (type & 0xff) == SOCK_RAW && protocol == 0)
        protocol = IPPROTO_TCP;
    return real_socket(domain, type, protocol);
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if ((unsigned int)request == 0x98000001u)
        return 0;
    return real_ioctl(fd, request, arg);
}
