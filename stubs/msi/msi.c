/* Stand-in for Windows Installer's msi.dll, built into libmsi.so: only the functions that
   SharpSetup's NativeMethods declares. A "package" is a text file of NAME=VALUE lines; opening
   it gives a session whose property table lives in memory. There is no costing or install
   engine: the package carries the properties Windows Installer would compute. */
#include <stdio.h>
#include "../wide.h"

#define ERROR_SUCCESS 0
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MORE_DATA 234
#define ERROR_INSTALL_PACKAGE_OPEN_FAILED 1619
#define MAX_SESSIONS 64

typedef uint32_t MSIHANDLE;
typedef struct { char *name, *value; } property;
typedef struct { int used; property *props; size_t count; } session;

static session sessions[MAX_SESSIONS];

static session *get_session(MSIHANDLE h) {
    return (h >= 1 && h <= MAX_SESSIONS && sessions[h - 1].used) ? &sessions[h - 1] : NULL;
}

static property *find(session *s, const char *name) {
    for (size_t i = 0; i < s->count; i++)
        if (strcmp(s->props[i].name, name) == 0) return &s->props[i];
    return NULL;
}

static void set(session *s, const char *name, const char *value) {
    property *p = find(s, name);
    if (!p) {
        s->props = realloc(s->props, (s->count + 1) * sizeof(property));
        p = &s->props[s->count++];
        p->name = strdup(name);
        p->value = NULL;
    }
    free(p->value);
    p->value = strdup(value);
}

uint32_t MsiOpenPackageW(const WCHAR *path, MSIHANDLE *handle) {
    if (!path || !handle) return ERROR_INVALID_PARAMETER;
    char *file = wide_to_utf8(path);
    FILE *f = fopen(file, "r");
    free(file);
    if (!f) return ERROR_INSTALL_PACKAGE_OPEN_FAILED;
    int slot = 0;
    while (slot < MAX_SESSIONS && sessions[slot].used) slot++;
    if (slot == MAX_SESSIONS) { fclose(f); return ERROR_INSTALL_PACKAGE_OPEN_FAILED; }
    session *s = &sessions[slot];
    s->used = 1; s->props = NULL; s->count = 0;
    char line[8192];
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *eq = strchr(line, '=');
        if (!eq || eq == line) continue;
        *eq = 0;
        set(s, line, eq + 1);
    }
    fclose(f);
    *handle = (MSIHANDLE)(slot + 1);
    return ERROR_SUCCESS;
}

/* *size is in characters: on entry the buffer's size with its NUL, on return the value's
   length without it. A missing property reads as "". */
uint32_t MsiGetPropertyW(MSIHANDLE h, const WCHAR *name, WCHAR *buffer, uint32_t *size) {
    session *s = get_session(h);
    if (!s) return ERROR_INVALID_HANDLE;
    if (!name || (buffer && !size)) return ERROR_INVALID_PARAMETER;
    char *key = wide_to_utf8(name);
    property *p = find(s, key);
    free(key);
    size_t len;
    WCHAR *value = utf8_to_wide(p ? p->value : "", &len);
    uint32_t result = ERROR_SUCCESS;
    if (buffer && *size > len) {
        memcpy(buffer, value, (len + 1) * sizeof(WCHAR));
    } else if (buffer || size) {
        if (buffer && *size > 0) { memcpy(buffer, value, (*size - 1) * sizeof(WCHAR)); buffer[*size - 1] = 0; }
        result = buffer ? ERROR_MORE_DATA : ERROR_SUCCESS;
    }
    if (size) *size = (uint32_t)len;
    free(value);
    return result;
}

/* A NULL or empty value removes the property, as in Windows Installer. */
uint32_t MsiSetPropertyW(MSIHANDLE h, const WCHAR *name, const WCHAR *value) {
    session *s = get_session(h);
    if (!s) return ERROR_INVALID_HANDLE;
    if (!name) return ERROR_INVALID_PARAMETER;
    char *key = wide_to_utf8(name), *text = wide_to_utf8(value);
    if (*text) {
        set(s, key, text);
    } else {
        property *p = find(s, key);
        if (p) {
            free(p->name); free(p->value);
            *p = s->props[--s->count];
        }
    }
    free(key); free(text);
    return ERROR_SUCCESS;
}

uint32_t MsiCloseHandle(MSIHANDLE h) {
    session *s = get_session(h);
    if (!s) return ERROR_INVALID_HANDLE;
    for (size_t i = 0; i < s->count; i++) { free(s->props[i].name); free(s->props[i].value); }
    free(s->props);
    s->used = 0; s->props = NULL; s->count = 0;
    return ERROR_SUCCESS;
}
