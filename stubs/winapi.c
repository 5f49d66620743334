/* Stand-in for Windows' string loading (kernel32 LoadLibraryW, user32 LoadStringW) away from
   Windows. A resource DLL X.dll is read as the string table X.txt beside it: one
   "id<TAB>text" line a string, in UTF-8. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { unsigned id; uint16_t *text; int len; } entry;
typedef struct { entry *items; int count; } table;

static uint16_t *to_utf16(const char *s, int *len)
{
    uint16_t *out = malloc((strlen(s) + 1) * sizeof(uint16_t));
    int n = 0;
    while (*s) {
        unsigned char c = *s++;
        unsigned cp = c;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) cp = c & (0x3F >> more);
        for (; more && (*s & 0xC0) == 0x80; more--) cp = (cp << 6) | (*s++ & 0x3F);
        if (cp >= 0x10000) {
            cp -= 0x10000;
            out[n++] = 0xD800 | (cp >> 10);
            cp = 0xDC00 | (cp & 0x3FF);
        }
        out[n++] = cp;
    }
    out[n] = 0;
    *len = n;
    return out;
}

static char *to_utf8(const uint16_t *w)
{
    size_t n = 0;
    while (w[n]) n++;
    char *out = malloc(n * 3 + 1), *o = out;
    for (; *w; w++) {
        unsigned cp = *w;
        if (cp >= 0xD800 && cp < 0xDC00 && (w[1] & 0xFC00) == 0xDC00)
            cp = 0x10000 + ((cp - 0xD800) << 10) + (*++w - 0xDC00);
        if (cp < 0x80) *o++ = cp;
        else if (cp < 0x800) { *o++ = 0xC0 | cp >> 6; *o++ = 0x80 | (cp & 0x3F); }
        else if (cp < 0x10000) { *o++ = 0xE0 | cp >> 12; *o++ = 0x80 | (cp >> 6 & 0x3F); *o++ = 0x80 | (cp & 0x3F); }
        else { *o++ = 0xF0 | cp >> 18; *o++ = 0x80 | (cp >> 12 & 0x3F); *o++ = 0x80 | (cp >> 6 & 0x3F); *o++ = 0x80 | (cp & 0x3F); }
    }
    *o = 0;
    return out;
}

void *LoadLibraryW(const uint16_t *name)
{
    char *path = to_utf8(name);
    size_t n = strlen(path);
    if (n >= 4 && strcmp(path + n - 4, ".dll") == 0)
        strcpy(path + n - 4, ".txt");
    FILE *f = fopen(path, "r");
    free(path);
    if (!f)
        return NULL;
    table *t = calloc(1, sizeof(table));
    char line[4096];
    while (fgets(line, sizeof line, f)) {
        char *tab = strchr(line, '\t');
        if (!tab)
            continue;
        line[strcspn(line, "\r\n")] = 0;
        t->items = realloc(t->items, (t->count + 1) * sizeof(entry));
        t->items[t->count].id = strtoul(line, NULL, 10);
        t->items[t->count].text = to_utf16(tab + 1, &t->items[t->count].len);
        t->count++;
    }
    fclose(f);
    return t;
}

int LoadStringW(void *hInstance, unsigned uID, uint16_t *lpBuffer, int nBufferMax)
{
    table *t = hInstance;
    for (int i = 0; t && i < t->count; i++) {
        if (t->items[i].id != uID)
            continue;
        int n = t->items[i].len < nBufferMax - 1 ? t->items[i].len : nBufferMax - 1;
        memcpy(lpBuffer, t->items[i].text, n * sizeof(uint16_t));
        lpBuffer[n] = 0;
        return n;
    }
    return 0;
}
