/*
 * Stand-in for the Windows shell's shell32.dll, which does not exist off Windows.
 * Only SHGetFileInfo with SHGFI_ICON, the one call ShellIcon makes. For an existing path it
 * hands back an icon handle of the kind Mono's Icon.FromHandle takes there: a libgdiplus
 * bitmap (what Bitmap.GetHicon gives under Mono), drawn as a plain page for a file or a
 * folder shape for a folder, 16x16 (SHGFI_SMALLICON) or 32x32. A missing path gets no icon.
 * Built into libshell32.so beside the program, where Mono looks for "shell32.dll".
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define SHGFI_ICON 0x100
#define SHGFI_SMALLICON 0x1
#define PixelFormat32bppARGB 0x26200A

typedef struct { void *hIcon; /* the rest of SHFILEINFO is left as it is */ } SHFILEINFO_HEAD;

typedef int (*CreateBitmapFn)(int, int, int, int, void *, void **);
typedef int (*SetPixelFn)(void *, int, int, uint32_t);
typedef int (*CreateHiconFn)(void *, void **);
typedef int (*DisposeImageFn)(void *);

static int in_page(int x, int y, int s)
{
    return x >= s / 8 && x < s - s / 8 && y >= 0 && y < s;
}

static int in_folder(int x, int y, int s)
{
    if (y >= s / 4 && y < s - s / 8) return 1;
    return y >= s / 8 && y < s / 4 && x < s / 2;
}

uintptr_t SHGetFileInfo(const char *pszPath, uint32_t attributes, SHFILEINFO_HEAD *psfi, uint32_t size, uint32_t flags)
{
    struct stat st;
    void *gdiplus, *bitmap = NULL, *icon = NULL;
    int s = (flags & SHGFI_SMALLICON) ? 16 : 32;
    (void)attributes; (void)size;

    psfi->hIcon = NULL;
    if (!pszPath || !(flags & SHGFI_ICON)) return 0;
    /* No CharSet on the DllImport: the path comes as an ANSI string, UTF-8 under Mono. */
    if (stat(pszPath, &st) != 0) return 0;

    gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW);
    if (!gdiplus) gdiplus = dlopen("libgdiplus.so", RTLD_NOW);
    if (!gdiplus) return 0;
    CreateBitmapFn create = (CreateBitmapFn)dlsym(gdiplus, "GdipCreateBitmapFromScan0");
    SetPixelFn setPixel = (SetPixelFn)dlsym(gdiplus, "GdipBitmapSetPixel");
    CreateHiconFn createHicon = (CreateHiconFn)dlsym(gdiplus, "GdipCreateHICONFromBitmap");
    DisposeImageFn dispose = (DisposeImageFn)dlsym(gdiplus, "GdipDisposeImage");
    if (!create || !setPixel || !createHicon || !dispose) return 0;
    if (create(s, s, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0) return 0;

    int folder = S_ISDIR(st.st_mode);
    for (int y = 0; y < s; y++)
        for (int x = 0; x < s; x++) {
            uint32_t color = 0;
            if (folder ? in_folder(x, y, s) : in_page(x, y, s)) {
                int edge = folder ? (y == s / 4 || y == s - s / 8 - 1 || x == 0 || x == s - 1)
                                  : (x == s / 8 || x == s - s / 8 - 1 || y == 0 || y == s - 1);
                color = edge ? 0xFF404040u : (folder ? 0xFFF0C040u : 0xFFFFFFFFu);
            }
            setPixel(bitmap, x, y, color);
        }
    if (createHicon(bitmap, &icon) != 0) icon = NULL;
    dispose(bitmap);
    psfi->hIcon = icon;
    return icon ? 1 : 0;
}
