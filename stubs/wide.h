/* Shared by the native stand-ins in stubs/: conversion between the UTF-16 strings of the
   Windows API and the UTF-8 strings of this machine's files. */
#ifndef STUBS_WIDE_H
#define STUBS_WIDE_H
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t WCHAR;

/* UTF-16 (NUL-terminated) to a new UTF-8 string; NULL gives "". */
static char *wide_to_utf8(const WCHAR *w) {
    size_t n = 0, i, o = 0;
    if (w) while (w[n]) n++;
    char *s = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) s[o++] = (char)c;
        else if (c < 0x800) { s[o++] = 0xC0 | (c >> 6); s[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { s[o++] = 0xE0 | (c >> 12); s[o++] = 0x80 | ((c >> 6) & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
        else { s = realloc(s, n * 3 + o + 5); s[o++] = 0xF0 | (c >> 18); s[o++] = 0x80 | ((c >> 12) & 0x3F); s[o++] = 0x80 | ((c >> 6) & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
    }
    s[o] = 0;
    return s;
}

/* UTF-8 to a new NUL-terminated UTF-16 string; *len gets its length in characters. */
static WCHAR *utf8_to_wide(const char *s, size_t *len) {
    size_t n = strlen(s), o = 0, i = 0;
    WCHAR *w = malloc((n + 1) * sizeof(WCHAR));
    while (i < n) {
        unsigned char b = (unsigned char)s[i];
        uint32_t c; int extra;
        if (b < 0x80) { c = b; extra = 0; }
        else if (b >= 0xF0) { c = b & 0x07; extra = 3; }
        else if (b >= 0xE0) { c = b & 0x0F; extra = 2; }
        else { c = b & 0x1F; extra = 1; }
        for (i++; extra > 0 && i < n; extra--, i++) c = (c << 6) | ((unsigned char)s[i] & 0x3F);
        if (c >= 0x10000) { c -= 0x10000; w[o++] = 0xD800 + (c >> 10); w[o++] = 0xDC00 + (c & 0x3FF); }
        else w[o++] = (WCHAR)c;
    }
    w[o] = 0;
    if (len) *len = o;
    return w;
}
#endif
