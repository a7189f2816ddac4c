/* Stand-in for wininet.dll's InternetGetConnectedState, which Windows provides and Mono lacks.
 * Mono maps the program's DllImport("wininet.dll") to this library through the dllmap line of
 * Norrivex.exe.config. It reports connected while a network interface is up and running, so
 * DataLayer.IsOnlineConnected goes on to its own check of the database. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

int InternetGetConnectedState(int *description, int reserved)
{
    struct ifaddrs *list, *item;
    int connected = 0;
    (void)reserved;
    *description = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (item = list; item != NULL; item = item->ifa_next)
        if ((item->ifa_flags & IFF_UP) && (item->ifa_flags & IFF_RUNNING))
            connected = 1;
    freeifaddrs(list);
    if (connected)
        *description = 0x02; /* INTERNET_CONNECTION_LAN */
    return connected;
}
