/*
 * Stand-in for the shell32 entry points that AcShellUtils calls and Mono lacks:
 * SHFileOperation (delete; with FOF_ALLOWUNDO the files go to the user's trash,
 * ~/.local/share/Trash/files, with an info file beside them as desktops expect) and
 * SHAddToRecentDocs (the path is put at the end of the list file ~/.local/share/recent-documents,
 * one path a line, each path once). Mapped for Calrato.Japan.Windows.AcControls with Mono's dllmap.
 * Strings come as UTF-16, as the managed side marshals them.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define FO_DELETE 3
#define FOF_ALLOWUNDO 0x0040
#define SHARD_PATHA 2
#define SHARD_PATHW 3

typedef struct {
    void *hwnd;
    uint32_t wFunc;
    const uint16_t *pFrom;
    const uint16_t *pTo;
    uint16_t fFlags;
    int32_t fAnyOperationsAborted;
    void *hNameMappings;
    const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

/* UTF-16 to UTF-8; *length gets the number of UTF-16 units read, terminator excluded. */
static char *utf8_from_utf16(const uint16_t *s, size_t *length)
{
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    if (length) *length = n;
    return out;
}

static void make_dirs(const char *path)
{
    char buffer[4096];
    snprintf(buffer, sizeof buffer, "%s", path);
    for (char *p = buffer + 1; *p; p++) {
        if (*p == '/') { *p = 0; mkdir(buffer, 0700); *p = '/'; }
    }
    mkdir(buffer, 0700);
}

static int move_to_trash(const char *path)
{
    const char *home = getenv("HOME");
    char files[4096], info[4096], target[4096], infofile[4096], absolute[4096];
    if (!home || !realpath(path, absolute)) return errno ? errno : ENOENT;
    snprintf(files, sizeof files, "%s/.local/share/Trash/files", home);
    snprintf(info, sizeof info, "%s/.local/share/Trash/info", home);
    make_dirs(files);
    make_dirs(info);

    const char *name = strrchr(absolute, '/') + 1;
    struct stat st;
    snprintf(target, sizeof target, "%s/%s", files, name);
    for (int i = 1; lstat(target, &st) == 0; i++) {
        snprintf(target, sizeof target, "%s/%s.%d", files, name, i);
    }
    if (rename(absolute, target) != 0) return errno;

    snprintf(infofile, sizeof infofile, "%s/%s.trashinfo", info, strrchr(target, '/') + 1);
    FILE *f = fopen(infofile, "w");
    if (f) {
        char date[32];
        time_t now = time(NULL);
        strftime(date, sizeof date, "%Y-%m-%dT%H:%M:%S", localtime(&now));
        fprintf(f, "[Trash Info]\nPath=%s\nDeletionDate=%s\n", absolute, date);
        fclose(f);
    }
    return 0;
}

/* Deletes each path of the double-null-terminated list; other operations are not supported. */
int SHFileOperation(SHFILEOPSTRUCTW *op)
{
    if (op == NULL || op->pFrom == NULL || op->wFunc != FO_DELETE) return EINVAL;
    int result = 0;
    const uint16_t *from = op->pFrom;
    while (*from) {
        size_t length;
        char *path = utf8_from_utf16(from, &length);
        int r = (op->fFlags & FOF_ALLOWUNDO) ? move_to_trash(path) : (remove(path) == 0 ? 0 : errno);
        if (r != 0) result = r;
        free(path);
        from += length + 1;
    }
    op->fAnyOperationsAborted = 0;
    return result;
}

void SHAddToRecentDocs(int flag, const void *pv)
{
    const char *home = getenv("HOME");
    if (pv == NULL || home == NULL || (flag != SHARD_PATHW && flag != SHARD_PATHA)) return;
    char *path = flag == SHARD_PATHW ? utf8_from_utf16(pv, NULL) : strdup(pv);
    char folder[4096], list[4096], temp[4200], line[4096];
    snprintf(folder, sizeof folder, "%s/.local/share", home);
    make_dirs(folder);
    snprintf(list, sizeof list, "%s/recent-documents", folder);
    snprintf(temp, sizeof temp, "%s.new", list);

    FILE *out = fopen(temp, "w");
    if (out == NULL) { free(path); return; }
    FILE *in = fopen(list, "r");
    if (in) {
        while (fgets(line, sizeof line, in)) {
            line[strcspn(line, "\n")] = 0;
            if (strcmp(line, path) != 0) fprintf(out, "%s\n", line);
        }
        fclose(in);
    }
    fprintf(out, "%s\n", path);
    fclose(out);
    rename(temp, list);
    free(path);
}
