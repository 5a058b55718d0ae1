/* Stand-in for the few kernel32.dll functions that 001 SelleRo and 005 AKompakt call to load native
   libraries (Mono throws EntryPointNotFoundException for them on Linux). A <dllmap> in the calling
   assembly's .dll.config sends each import here: CharSet.Unicode imports to the ...W forms (UTF-16 text),
   CharSet.Auto/Ansi imports to the ...A forms (UTF-8 text, as Mono passes them on Linux).
   LoadLibrary opens the library with dlopen and returns its handle (NULL when not found), searching a
   bare file name as Windows does in the folder set by SetDllDirectory and then in the folders of PATH
   (';' or ':' separated); backslashes count as '/'. FreeLibrary closes it with dlclose. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char dll_directory[4096];

/* UTF-16 to UTF-8. */
static void utf8(const uint16_t *w, char *s, size_t size)
{
    size_t k = 0;
    for (; w && *w && k + 4 < size; w++)
    {
        uint32_t c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++w - 0xDC00);
        if (c < 0x80) s[k++] = (char)c;
        else if (c < 0x800) { s[k++] = (char)(0xC0 | c >> 6); s[k++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { s[k++] = (char)(0xE0 | c >> 12); s[k++] = (char)(0x80 | (c >> 6 & 0x3F)); s[k++] = (char)(0x80 | (c & 0x3F)); }
        else { s[k++] = (char)(0xF0 | c >> 18); s[k++] = (char)(0x80 | (c >> 12 & 0x3F)); s[k++] = (char)(0x80 | (c >> 6 & 0x3F)); s[k++] = (char)(0x80 | (c & 0x3F)); }
    }
    s[k] = 0;
}

static void *open_in(const char *dir, size_t len, const char *name)
{
    char path[4096];
    if (len == 0 || len >= sizeof path - strlen(name) - 2) return NULL;
    snprintf(path, sizeof path, "%.*s/%s", (int)len, dir, name);
    return dlopen(path, RTLD_NOW);
}

void *LoadLibraryA(const char *file)
{
    char name[4096], *c;
    const char *p, *path;
    void *h;
    if (!file || !*file) return NULL;
    snprintf(name, sizeof name, "%s", file);
    for (c = name; *c; c++) if (*c == '\\') *c = '/';
    if (strchr(name, '/')) return dlopen(name, RTLD_NOW);
    if ((h = open_in(dll_directory, strlen(dll_directory), name))) return h;
    for (p = path = getenv("PATH"); path && *p; p += strcspn(p, ";:"), p += *p != 0)
        if ((h = open_in(p, strcspn(p, ";:"), name))) return h;
    return dlopen(name, RTLD_NOW);
}

void *LoadLibraryW(const uint16_t *file)
{
    char name[4096];
    if (!file) return NULL;
    utf8(file, name, sizeof name);
    return LoadLibraryA(name);
}

int FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}

int SetDllDirectoryA(const char *dir)
{
    char *c;
    snprintf(dll_directory, sizeof dll_directory, "%s", dir ? dir : "");
    for (c = dll_directory; *c; c++) if (*c == '\\') *c = '/';
    return 1;
}

int SetDllDirectoryW(const uint16_t *dir)
{
    char s[4096];
    utf8(dir, s, sizeof s);
    return SetDllDirectoryA(dir ? s : NULL);
}
