/*
 * Stand-in for Windows' wininet.dll under Mono. GIVisualEditor's upgrade check (SelfUpdateManager,
 * through Win32Helper) asks it one thing first: InternetGetConnectedState. It reports the machine as
 * connected, through a LAN. Built on Linux into libwininet.so beside GIVisualEditor.exe, where Mono
 * finds it for "wininet.dll".
 */
#include <stdint.h>
#include <stddef.h>

#define INTERNET_CONNECTION_LAN 0x02

int32_t InternetGetConnectedState(int32_t *lpdwFlags, int32_t dwReserved)
{
    if (lpdwFlags != NULL)
    {
        *lpdwFlags = INTERNET_CONNECTION_LAN;
    }
    return 1;
}
