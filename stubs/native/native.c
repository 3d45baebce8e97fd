/* Stand-in for the Windows shell32, kernel32 and user32 calls that FileConverter makes through
 * SafeNativeMethods. Built by Stubs.csproj and copied as libshell32.so, libkernel32.so and
 * libuser32.so, where Mono finds a DllImport of "shell32.dll", "kernel32.dll" and "user32.dll".
 * Strings are char* because Mono marshals CharSet.Auto as UTF-8. */
#include <dlfcn.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

typedef struct {
    void *hIcon;
    int iIcon;
    unsigned int dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} ShellFileInfo;

#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

/* A blank 16x16 icon made through libgdiplus, whose handle Mono's Icon.FromHandle takes. */
static void *blank_icon(void)
{
    static int (*create_bitmap)(int, int, int, int, void *, void **);
    static int (*create_hicon)(void *, void **);
    void *bitmap = 0, *icon = 0;
    if (!create_bitmap) {
        void *gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY);
        if (!gdiplus) gdiplus = dlopen("libgdiplus.so", RTLD_LAZY);
        if (!gdiplus) return 0;
        create_bitmap = (int (*)(int, int, int, int, void *, void **))dlsym(gdiplus, "GdipCreateBitmapFromScan0");
        create_hicon = (int (*)(void *, void **))dlsym(gdiplus, "GdipCreateHICONFromBitmap");
        if (!create_bitmap || !create_hicon) { create_bitmap = 0; return 0; }
    }
    if (create_bitmap(16, 16, 0, PIXEL_FORMAT_32BPP_ARGB, 0, &bitmap) != 0) return 0;
    if (create_hicon(bitmap, &icon) != 0) return 0;
    return icon;
}

/* Fills the type name ("RAW File" from the extension, "File folder" for a folder) and an icon. */
void *SHGetFileInfo(const char *path, unsigned int attributes, ShellFileInfo *info, unsigned int size, unsigned int flags)
{
    struct stat st;
    const char *base, *dot;
    int is_folder = (attributes & FILE_ATTRIBUTE_DIRECTORY) || (stat(path, &st) == 0 && S_ISDIR(st.st_mode));
    if (!info || size < sizeof(ShellFileInfo)) return 0;
    memset(info, 0, sizeof(ShellFileInfo));
    base = strrchr(path, '/');
    if (!base || (strrchr(path, '\\') && strrchr(path, '\\') > base)) base = strrchr(path, '\\');
    base = base ? base + 1 : path;
    strncpy(info->szDisplayName, base, sizeof(info->szDisplayName) - 1);
    dot = strrchr(base, '.');
    if (is_folder) {
        strcpy(info->szTypeName, "File folder");
    } else if (dot && dot[1]) {
        size_t i, n = strlen(dot + 1);
        if (n > sizeof(info->szTypeName) - 6) n = sizeof(info->szTypeName) - 6;
        for (i = 0; i < n; i++) {
            char c = dot[1 + i];
            info->szTypeName[i] = (c >= 'a' && c <= 'z') ? (char)(c - 32) : c;
        }
        strcpy(info->szTypeName + n, " File");
    } else {
        strcpy(info->szTypeName, "File");
    }
    info->dwAttributes = is_folder ? FILE_ATTRIBUTE_DIRECTORY : 0;
    info->hIcon = blank_icon();
    return (void *)1;
}

/* 4 (remote) for a path that starts with two backslashes, 3 (fixed) for an existing local path,
 * 1 (no root directory) otherwise. */
unsigned int GetDriveType(const char *path)
{
    struct stat st;
    if (!path) return 1;
    if (path[0] == '\\' && path[1] == '\\') return 4;
    return stat(path, &st) == 0 ? 3 : 1;
}

/* Every window has a system menu here: its handle stands for the menu. */
void *GetSystemMenu(void *window, int revert)
{
    return window;
}

int AppendMenu(void *menu, unsigned int flags, unsigned long id, const char *text)
{
    return menu != 0;
}
