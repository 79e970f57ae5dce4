/*
 * 替身（stub）：Windows kernel32 的 GetPrivateProfileString 与 WritePrivateProfileString，
 * 只供非 Windows 上 IniHelper 的 DllImport("kernel32") 使用，编译为 libkernel32.so。
 * INI 文件由 [节] 行与 键=值 行组成，节名、键名不分大小写，字符串为 UTF-8。
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* 读入整个文件，没有文件时返回 NULL */
static char *load(const char *file)
{
    FILE *f = fopen(file, "rb");
    char *s;
    long n;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    s = malloc(n + 1);
    n = (long)fread(s, 1, n, f);
    s[n] = 0;
    fclose(f);
    return s;
}

/* 一行的长度（不含换行），*next 指向下一行 */
static size_t line(const char *p, const char **next)
{
    const char *e = strchr(p, '\n');
    size_t n = e ? (size_t)(e - p) : strlen(p);
    *next = p + n + (e != NULL);
    return n;
}

static void trim(const char **p, size_t *n)
{
    while (*n && isspace((unsigned char)**p))
    {
        (*p)++;
        (*n)--;
    }
    while (*n && isspace((unsigned char)(*p)[*n - 1]))
        (*n)--;
}

static int same(const char *p, size_t n, const char *name)
{
    return strlen(name) == n && strncasecmp(p, name, n) == 0;
}

/* [节] 行：给出节名 */
static int section_of(const char *p, size_t n, const char **name, size_t *len)
{
    trim(&p, &n);
    if (n < 2 || p[0] != '[' || p[n - 1] != ']')
        return 0;
    *name = p + 1;
    *len = n - 2;
    trim(name, len);
    return 1;
}

/* 键=值 行：给出键与值 */
static int entry_of(const char *p, size_t n, const char **key, size_t *klen, const char **val, size_t *vlen)
{
    const char *eq = memchr(p, '=', n);
    if (!eq)
        return 0;
    *key = p;
    *klen = eq - p;
    trim(key, klen);
    *val = eq + 1;
    *vlen = n - (eq + 1 - p);
    trim(val, vlen);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int size, const char *file)
{
    char *s = load(file);
    const char *val = def, *p, *next, *name, *k, *v;
    size_t vlen = strlen(val), n, len, klen, l;
    int in = 0;
    for (p = s; p && *p; p = next)
    {
        n = line(p, &next);
        if (section_of(p, n, &name, &len))
            in = same(name, len, section);
        else if (in && entry_of(p, n, &k, &klen, &v, &l) && same(k, klen, key))
        {
            val = v;
            vlen = l;
            break;
        }
    }
    if (vlen > (size_t)size - 1)
        vlen = size - 1;
    memcpy(buf, val, vlen);
    buf[vlen] = 0;
    free(s);
    return (int)vlen;
}

/* 值为 NULL 删除键，键为 NULL 删除节；节为 NULL 时只是刷新缓存，这里直接写文件，无事可做 */
long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char *s;
    const char *p, *next, *name, *k, *v;
    size_t n, len, klen, vlen;
    int in = 0, found = 0, done = !key || !val;
    FILE *f;
    if (!section)
        return 1;
    s = load(file);
    f = fopen(file, "wb");
    if (!f)
    {
        free(s);
        return 0;
    }
    for (p = s; p && *p; p = next)
    {
        n = line(p, &next);
        if (section_of(p, n, &name, &len))
        {
            if (in && !done)
            {
                fprintf(f, "%s=%s\n", key, val);
                done = 1;
            }
            in = same(name, len, section);
            found |= in;
            if (in && !key)
                continue;
        }
        else if (in && !key)
            continue;
        else if (in && entry_of(p, n, &k, &klen, &v, &vlen) && same(k, klen, key))
        {
            if (!done)
                fprintf(f, "%s=%s\n", key, val);
            done = 1;
            continue;
        }
        fwrite(p, 1, n, f);
        fputc('\n', f);
    }
    if (!done)
    {
        if (!found)
            fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, val);
    }
    free(s);
    return fclose(f) == 0;
}
