/*
 * Stand-in for Windows' shell32.dll under Mono. GIVisualEditor asks it for one thing: SHGetFileInfo,
 * the small icon of a file's type, for the Templates tree. Every type gets the same blank 16x16 icon.
 * Under Mono an HICON is a libgdiplus bitmap, so GdipCreateBitmapFromScan0 makes one that
 * Icon.FromHandle accepts. Built on Linux into libshell32.so beside GIVisualEditor.exe, where Mono
 * finds it for "shell32.dll".
 */
#include <stdint.h>
#include <stddef.h>

#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);

typedef struct
{
    void *hIcon;
    /* the rest of SHFILEINFO is left as it is */
} SHFILEINFO;

void *SHGetFileInfo(const char *pszPath, uint32_t dwFileAttributes, SHFILEINFO *psfi, uint32_t cbFileInfo, uint32_t uFlags)
{
    void *bitmap = NULL;
    if (psfi == NULL || GdipCreateBitmapFromScan0(16, 16, 0, PIXEL_FORMAT_32BPP_ARGB, NULL, &bitmap) != 0)
    {
        return NULL;
    }
    psfi->hIcon = bitmap;
    return (void *)1;
}
