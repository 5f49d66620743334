/* Stand-in for the program's native config DLL. The admin costs are kept as plain text in
   AdminPrinterCost.txt in the working directory, one "name<TAB>paper ink image" line a record. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define STORE "AdminPrinterCost.txt"

/* The costs after the record's tab when the line holds record name, else NULL. */
static char *record(char *line, const char *name)
{
    char *tab = strchr(line, '\t');
    return tab && tab - line == (long)strlen(name) && strncmp(line, name, tab - line) == 0 ? tab + 1 : NULL;
}

static void to_ascii(char *out, const uint16_t *name, int len)
{
    int i;
    for (i = 0; i < len && i < 255 && name[i]; i++)
        out[i] = name[i] < 0x80 ? (char)name[i] : '?';
    out[i] = 0;
}

int UpdateAdminPrinterCostInfo(const uint16_t *PrinterName, int strlen_, float fCostPerPage,
                               float fInkCostPerPage, float fInkCostPerImage)
{
    char name[256], line[512], *kept = calloc(1, 1);
    size_t size = 0;
    to_ascii(name, PrinterName, strlen_);
    FILE *f = fopen(STORE, "r");
    while (f && fgets(line, sizeof line, f)) {
        if (record(line, name))
            continue;
        kept = realloc(kept, size + strlen(line) + 1);
        strcpy(kept + size, line);
        size += strlen(line);
    }
    if (f)
        fclose(f);
    f = fopen(STORE, "w");
    if (!f) {
        free(kept);
        return 1;
    }
    fputs(kept, f);
    fprintf(f, "%s\t%.9g %.9g %.9g\n", name, fCostPerPage, fInkCostPerPage, fInkCostPerImage);
    fclose(f);
    free(kept);
    return 0;
}

int ReadAdminPrinterCostInfo(const uint16_t *PrinterName, float *fCostPerPage,
                             float *fInkCostPerPage, float *fInkCostPerImage)
{
    char name[256], line[512];
    float a, b, c;
    int found = 0;
    to_ascii(name, PrinterName, 255);
    FILE *f = fopen(STORE, "r");
    while (f && !found && fgets(line, sizeof line, f)) {
        char *costs = record(line, name);
        found = costs && sscanf(costs, "%f %f %f", &a, &b, &c) == 3;
    }
    if (f)
        fclose(f);
    if (!found)
        return 1;
    *fCostPerPage = a;
    *fInkCostPerPage = b;
    *fInkCostPerImage = c;
    return 0;
}
