/* Stand-in for the registry functions of Windows' advapi32.dll, built into libadvapi32.so:
   RegOpenKeyExW, RegQueryValueExW, RegEnumValueW, RegEnumKeyExW and RegCloseKey, read only.
   The registry is a plain on-disk store under the folder named by REGISTRY_STUB_ROOT:
     <root>/<64|32>/<ROOT KEY NAME>/<key>/<subkey>/...   a folder per key, per view
     <key folder>/<value name>                            a file per value ("(default)" for the unnamed one)
   A value file holds its type name on the first line (REG_SZ, REG_EXPAND_SZ, REG_MULTI_SZ,
   REG_DWORD, REG_QWORD, REG_BINARY), then its data exactly as Windows stores it (UTF-16LE
   strings with their NULs, little-endian numbers). Key and value names match without regard
   to case. KEY_WOW64_64KEY and KEY_WOW64_32KEY pick the view; neither picks the process's own. */
#include <stdio.h>
#include <dirent.h>
#include <strings.h>
#include <sys/stat.h>
#include "../wide.h"

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define KEY_WOW64_64KEY 0x0100
#define KEY_WOW64_32KEY 0x0200
#define DEFAULT_VALUE "(default)"

typedef struct { char *path; } key;

static const char *root_name(uintptr_t h) {
    switch (h) {
        case 0x80000000u: return "HKEY_CLASSES_ROOT";
        case 0x80000001u: return "HKEY_CURRENT_USER";
        case 0x80000002u: return "HKEY_LOCAL_MACHINE";
        case 0x80000003u: return "HKEY_USERS";
        case 0x80000005u: return "HKEY_CURRENT_CONFIG";
        default: return NULL;
    }
}

static int is_dir(const char *path) {
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

/* Names of the entries of dir that are folders (want_dirs) or files, sorted without regard
   to case, so an index enumerates them in a stable order. */
static char **list(const char *dir, int want_dirs, size_t *count) {
    char **names = NULL;
    *count = 0;
    DIR *d = opendir(dir);
    if (!d) return NULL;
    struct dirent *e;
    while ((e = readdir(d))) {
        if (e->d_name[0] == '.') continue;
        char *full = malloc(strlen(dir) + strlen(e->d_name) + 2);
        sprintf(full, "%s/%s", dir, e->d_name);
        if (is_dir(full) == want_dirs) {
            names = realloc(names, (*count + 1) * sizeof(char *));
            names[(*count)++] = strdup(e->d_name);
        }
        free(full);
    }
    closedir(d);
    for (size_t i = 1; i < *count; i++)
        for (size_t j = i; j > 0 && strcasecmp(names[j - 1], names[j]) > 0; j--) {
            char *t = names[j]; names[j] = names[j - 1]; names[j - 1] = t;
        }
    return names;
}

static void free_list(char **names, size_t count) {
    for (size_t i = 0; i < count; i++) free(names[i]);
    free(names);
}

/* The entry of dir named name without regard to case, as a new full path, or NULL. */
static char *child(const char *dir, const char *name, int want_dir) {
    size_t count;
    char **names = list(dir, want_dir, &count), *found = NULL;
    for (size_t i = 0; i < count && !found; i++)
        if (strcasecmp(names[i], name) == 0) {
            found = malloc(strlen(dir) + strlen(names[i]) + 2);
            sprintf(found, "%s/%s", dir, names[i]);
        }
    free_list(names, count);
    return found;
}

int32_t RegOpenKeyExW(uintptr_t hKey, const WCHAR *subKey, uint32_t options, uint32_t sam, uintptr_t *result) {
    (void)options;
    if (!result) return ERROR_INVALID_PARAMETER;
    *result = 0;
    char *path;
    const char *root = root_name(hKey);
    if (root) {
        const char *store = getenv("REGISTRY_STUB_ROOT");
        if (!store || !*store) return ERROR_FILE_NOT_FOUND;
        const char *view = (sam & KEY_WOW64_64KEY) ? "64" : (sam & KEY_WOW64_32KEY) ? "32" : (sizeof(void *) == 8 ? "64" : "32");
        char *base = malloc(strlen(store) + 4);
        sprintf(base, "%s/%s", store, view);
        path = child(base, root, 1);
        free(base);
    } else if (hKey) {
        path = strdup(((key *)hKey)->path);
    } else {
        return ERROR_INVALID_HANDLE;
    }
    char *rest = wide_to_utf8(subKey), *segment = rest;
    while (path && segment) {
        char *next = strchr(segment, '\\');
        if (next) *next++ = 0;
        if (*segment) {
            char *deeper = child(path, segment, 1);
            free(path);
            path = deeper;
        }
        segment = next;
    }
    free(rest);
    if (!path) return ERROR_FILE_NOT_FOUND;
    key *k = malloc(sizeof(key));
    k->path = path;
    *result = (uintptr_t)k;
    return ERROR_SUCCESS;
}

int32_t RegCloseKey(uintptr_t hKey) {
    if (!hKey || root_name(hKey)) return ERROR_INVALID_HANDLE;
    free(((key *)hKey)->path);
    free((key *)hKey);
    return ERROR_SUCCESS;
}

static const char *types[] = { "REG_NONE", "REG_SZ", "REG_EXPAND_SZ", "REG_BINARY", "REG_DWORD", "REG_DWORD_BIG_ENDIAN", "REG_LINK", "REG_MULTI_SZ", "", "", "", "REG_QWORD" };

/* Reads a value file: its type and a new buffer with its data. */
static int read_value(const char *file, uint32_t *type, unsigned char **data, uint32_t *size) {
    FILE *f = fopen(file, "rb");
    if (!f) return ERROR_FILE_NOT_FOUND;
    char line[64] = "";
    if (!fgets(line, sizeof line, f)) line[0] = 0;
    line[strcspn(line, "\r\n")] = 0;
    *type = 0;
    for (uint32_t t = 0; t < sizeof types / sizeof *types; t++)
        if (*types[t] && strcmp(line, types[t]) == 0) *type = t;
    *data = NULL; *size = 0;
    unsigned char chunk[4096];
    size_t n;
    while ((n = fread(chunk, 1, sizeof chunk, f)) > 0) {
        *data = realloc(*data, *size + n);
        memcpy(*data + *size, chunk, n);
        *size += (uint32_t)n;
    }
    fclose(f);
    return ERROR_SUCCESS;
}

/* Copies data out the Windows way: the size is in bytes, a short buffer gives ERROR_MORE_DATA
   with the needed size written back. */
static int32_t copy_data(uint32_t type, unsigned char *data, uint32_t size, uint32_t *lpType, unsigned char *lpData, uint32_t *lpcbData) {
    if (lpType) *lpType = type;
    int32_t result = ERROR_SUCCESS;
    if (lpData) {
        if (!lpcbData) result = ERROR_INVALID_PARAMETER;
        else if (*lpcbData < size) result = ERROR_MORE_DATA;
        else memcpy(lpData, data, size);
    }
    if (lpcbData) *lpcbData = size;
    return result;
}

int32_t RegQueryValueExW(uintptr_t hKey, const WCHAR *valueName, uint32_t *reserved, uint32_t *lpType, unsigned char *lpData, uint32_t *lpcbData) {
    (void)reserved;
    if (!hKey || root_name(hKey)) return ERROR_INVALID_HANDLE;
    char *name = wide_to_utf8(valueName);
    char *file = child(((key *)hKey)->path, *name ? name : DEFAULT_VALUE, 0);
    free(name);
    if (!file) return ERROR_FILE_NOT_FOUND;
    uint32_t type, size;
    unsigned char *data;
    int32_t result = read_value(file, &type, &data, &size);
    free(file);
    if (result == ERROR_SUCCESS) result = copy_data(type, data, size, lpType, lpData, lpcbData);
    free(data);
    return result;
}

/* Writes an enumerated name; *cch is in characters, with the NUL on entry and without on return. */
static int32_t copy_name(const char *utf8, WCHAR *buffer, uint32_t *cch) {
    if (!buffer || !cch) return ERROR_INVALID_PARAMETER;
    size_t len;
    WCHAR *w = utf8_to_wide(strcmp(utf8, DEFAULT_VALUE) == 0 ? "" : utf8, &len);
    int32_t result = ERROR_SUCCESS;
    if (*cch <= len) result = ERROR_MORE_DATA;
    else { memcpy(buffer, w, (len + 1) * sizeof(WCHAR)); *cch = (uint32_t)len; }
    free(w);
    return result;
}

int32_t RegEnumValueW(uintptr_t hKey, uint32_t index, WCHAR *name, uint32_t *cchName, uint32_t *reserved, uint32_t *lpType, unsigned char *lpData, uint32_t *lpcbData) {
    (void)reserved;
    if (!hKey || root_name(hKey)) return ERROR_INVALID_HANDLE;
    const char *dir = ((key *)hKey)->path;
    size_t count;
    char **names = list(dir, 0, &count);
    if (index >= count) { free_list(names, count); return ERROR_NO_MORE_ITEMS; }
    int32_t result = copy_name(names[index], name, cchName);
    if (result == ERROR_SUCCESS && (lpType || lpData || lpcbData)) {
        char *file = malloc(strlen(dir) + strlen(names[index]) + 2);
        sprintf(file, "%s/%s", dir, names[index]);
        uint32_t type, size;
        unsigned char *data;
        result = read_value(file, &type, &data, &size);
        if (result == ERROR_SUCCESS) result = copy_data(type, data, size, lpType, lpData, lpcbData);
        free(data);
        free(file);
    }
    free_list(names, count);
    return result;
}

int32_t RegEnumKeyExW(uintptr_t hKey, uint32_t index, WCHAR *name, uint32_t *cchName, uint32_t *reserved, WCHAR *className, uint32_t *cchClass, int64_t *lastWriteTime) {
    (void)reserved;
    if (!hKey || root_name(hKey)) return ERROR_INVALID_HANDLE;
    size_t count;
    char **names = list(((key *)hKey)->path, 1, &count);
    if (index >= count) { free_list(names, count); return ERROR_NO_MORE_ITEMS; }
    int32_t result = copy_name(names[index], name, cchName);
    if (className && cchClass && *cchClass > 0) className[0] = 0;
    if (cchClass) *cchClass = 0;
    if (lastWriteTime) *lastWriteTime = 0;
    free_list(names, count);
    return result;
}
