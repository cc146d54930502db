/* Stand-in for kernel32's GetPrivateProfileString, which is not to be had here. Built as
 * libkernel32.so next to DravenexProtection.exe, where Mono finds it for DllImport("kernel32").
 * It reads "[section]" and "key=value" lines (names compared without case, blanks trimmed),
 * copies the value, or def when there is none, into buf with at most size-1 characters and a
 * closing NUL, and returns the number of characters copied. */
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

static int copy_out(const char *value, char *buf, int size)
{
    int len = (int)strlen(value);
    if (size <= 0)
        return 0;
    if (len > size - 1)
        len = size - 1;
    memcpy(buf, value, len);
    buf[len] = '\0';
    return len;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buf, int size, const char *file)
{
    char line[1024];
    int in_section = 0;
    FILE *f = fopen(file, "r");
    if (f != NULL)
    {
        while (fgets(line, sizeof line, f) != NULL)
        {
            char *s = trim(line), *eq;
            if (*s == '[')
            {
                char *close = strchr(s, ']');
                if (close != NULL)
                    *close = '\0';
                in_section = strcasecmp(trim(s + 1), section) == 0;
            }
            else if (in_section && (eq = strchr(s, '=')) != NULL)
            {
                *eq = '\0';
                if (strcasecmp(trim(s), key) == 0)
                {
                    fclose(f);
                    return copy_out(trim(eq + 1), buf, size);
                }
            }
        }
        fclose(f);
    }
    return copy_out(def != NULL ? def : "", buf, size);
}
