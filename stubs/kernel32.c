/*
 * Stand-in for the three kernel32 profile (ini file) functions that Util calls, for machines
 * without Windows. Mono loads it as libkernel32.so for [DllImport("kernel32")]; strings arrive
 * as UTF-8. Files hold "[section]" headers and "key=value" lines; section and key names are
 * compared without regard to case, as Windows does.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Trims spaces at both ends in place and returns the start. */
static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

/* Reads the whole file into a new buffer, or returns NULL when it can't be opened. */
static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n;
    char *text;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(n + 1);
    n = (long)fread(text, 1, n, f);
    text[n] = '\0';
    fclose(f);
    return text;
}

/* If the line is "[name]", copies the trimmed name to out and returns 1. */
static int section_of(const char *line, char *out, size_t size)
{
    char tmp[1024];
    char *s, *close;
    snprintf(tmp, sizeof tmp, "%s", line);
    s = trim(tmp);
    if (*s != '[' || !(close = strchr(s, ']'))) return 0;
    *close = '\0';
    snprintf(out, size, "%s", trim(s + 1));
    return 1;
}

/* If the line is "key=value" with the given key, copies the trimmed value to out and returns 1. */
static int value_of(const char *line, const char *key, char *out, size_t size)
{
    char tmp[1024];
    char *eq;
    snprintf(tmp, sizeof tmp, "%s", line);
    if (!(eq = strchr(tmp, '='))) return 0;
    *eq = '\0';
    if (strcasecmp(trim(tmp), key) != 0) return 0;
    if (out) snprintf(out, size, "%s", trim(eq + 1));
    return 1;
}

/* Finds the value of key in section; returns 1 and copies it to out when found. */
static int lookup(const char *section, const char *key, const char *path, char *out, size_t size)
{
    char *text = read_file(path), *line, *next, name[1024];
    int in_section = 0, found = 0;
    if (!text) return 0;
    for (line = text; line && !found; line = next) {
        next = strchr(line, '\n');
        if (next) *next++ = '\0';
        if (section_of(line, name, sizeof name))
            in_section = strcasecmp(name, section) == 0;
        else if (in_section)
            found = value_of(line, key, out, size);
    }
    free(text);
    return found;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *path)
{
    char value[1024];
    const char *result = lookup(section, key, path, value, sizeof value) ? value : (def ? def : "");
    int n = (int)strlen(result);
    if (size <= 0) return 0;
    if (n > size - 1) n = size - 1;
    memcpy(buffer, result, n);
    buffer[n] = '\0';
    return n;
}

int GetPrivateProfileInt(const char *section, const char *key, int def, const char *path)
{
    char value[1024];
    if (!lookup(section, key, path, value, sizeof value)) return def;
    return (int)strtol(value, NULL, 10);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value,
                              const char *path)
{
    char *text = read_file(path), *line, *next, name[1024];
    char *insert_at = NULL;      /* end of the section's last key line, where a new key goes */
    char *replace = NULL, *replace_end = NULL;
    int in_section = 0, has_section = 0;
    FILE *f;
    if (!text) text = calloc(1, 1);
    for (line = text; *line; line = next) {
        char copy[1024];
        size_t len = strcspn(line, "\n");
        next = line + len + (line[len] == '\n');
        snprintf(copy, sizeof copy, "%.*s", (int)len, line);
        if (section_of(copy, name, sizeof name)) {
            in_section = strcasecmp(name, section) == 0;
            if (in_section) { has_section = 1; insert_at = next; }
        } else if (in_section && !replace) {
            if (value_of(copy, key, NULL, 0)) { replace = line; replace_end = next; }
            else if (*trim(copy)) insert_at = next;
        }
    }
    if (!(f = fopen(path, "wb"))) { free(text); return 0; }
    if (replace) {
        fwrite(text, 1, replace - text, f);
        fprintf(f, "%s=%s\n", key, value);
        fputs(replace_end, f);
    } else if (has_section) {
        fwrite(text, 1, insert_at - text, f);
        if (insert_at > text && insert_at[-1] != '\n') fputc('\n', f);
        fprintf(f, "%s=%s\n", key, value);
        fputs(insert_at, f);
    } else {
        fputs(text, f);
        if (*text && text[strlen(text) - 1] != '\n') fputc('\n', f);
        fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    }
    fclose(f);
    free(text);
    return 1;
}
