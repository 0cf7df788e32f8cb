/*
 * Stand-in for Windows' MCI audio (winmm.dll mciSendString) under Mono on Linux.
 * A program's .config maps it: <dllmap dll="winmm.dll" target="libwinmm.so" />.
 * It plays no sound. It keeps the state of each opened device (alias) as MCI would:
 * open, close, play [from N] [to N] [repeat], stop, pause, resume, seek, set,
 * status <alias> mode|length|position|volume|ready, setaudio <alias> volume to N.
 * A song's length is told from its file: a RIFF/WAVE file by its header's byte rate,
 * any other file (mp3, wma) as 128 kbit/s, that is 16000 bytes a second. A song that
 * is played without repeat is "stopped" once its length has passed.
 * When the environment variable WINMM_STUB_LOG names a file, every command is appended
 * to it as one line: "<ms since 1970> <command> -> <return code>[ <reply>]".
 * PlaySound (a system sound by its alias, e.g. ".Default", the beep) plays nothing either;
 * it is logged as "PlaySound <name> <flags>" with the return code 1 (played).
 */
#include <ctype.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/time.h>

#define MAX_DEVICES 32
#define MAX_TOKENS 32
#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_INVALID_DEVICE_NAME 263
#define MCIERR_FILE_NOT_FOUND 275
#define MCIERR_MISSING_PARAMETER 273
#define MCIERR_DUPLICATE_ALIAS 289

typedef struct {
    int used;
    char alias[256];
    char file[1024];
    long long length;    /* ms */
    long long position;  /* ms, while not playing */
    long long started;   /* clock ms when play began */
    long long to;        /* ms where play ends */
    int playing, paused, repeat, volume;
} device;

static device devices[MAX_DEVICES];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static long long now_ms(void)
{
    struct timeval tv;
    gettimeofday(&tv, NULL);
    return (long long)tv.tv_sec * 1000 + tv.tv_usec / 1000;
}

static long long file_length_ms(FILE *f)
{
    unsigned char h[44];
    long size;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    if (size >= 44 && fread(h, 1, 44, f) == 44 && !memcmp(h, "RIFF", 4) && !memcmp(h + 8, "WAVE", 4)) {
        long rate = h[28] | h[29] << 8 | h[30] << 16 | (long)h[31] << 24;
        if (rate > 0)
            return (long long)(size - 44) * 1000 / rate;
    }
    return (long long)size * 1000 / 16000;
}

/* Splits a command into words; a "quoted part" is one word. */
static int split(char *s, char **tok)
{
    int n = 0;
    while (*s && n < MAX_TOKENS) {
        while (isspace((unsigned char)*s)) s++;
        if (!*s) break;
        if (*s == '"') {
            tok[n++] = ++s;
            while (*s && *s != '"') s++;
        } else {
            tok[n++] = s;
            while (*s && !isspace((unsigned char)*s)) s++;
        }
        if (*s) *s++ = 0;
    }
    return n;
}

static device *find(const char *name)
{
    for (int i = 0; i < MAX_DEVICES; i++)
        if (devices[i].used && !strcasecmp(devices[i].alias, name))
            return &devices[i];
    return NULL;
}

/* Where the device is now; ends (or repeats) a song whose end has passed. */
static long long where(device *d)
{
    if (!d->playing)
        return d->position;
    long long pos = d->position + now_ms() - d->started;
    if (pos < d->to)
        return pos;
    if (d->repeat && d->to > 0)
        return pos % d->to;
    d->playing = 0;
    d->position = d->to;
    return d->position;
}

static int word_is(char **tok, int n, int i, const char *w)
{
    return i < n && !strcasecmp(tok[i], w);
}

static long long number_after(char **tok, int n, const char *w, long long dflt)
{
    for (int i = 2; i + 1 < n; i++)
        if (!strcasecmp(tok[i], w))
            return atoll(tok[i + 1]);
    return dflt;
}

static int run(char **tok, int n, char *ret, int len)
{
    device *d;
    if (n < 2)
        return n ? MCIERR_MISSING_PARAMETER : MCIERR_UNRECOGNIZED_COMMAND;
    if (!strcasecmp(tok[0], "open")) {
        const char *alias = tok[1];
        FILE *f;
        for (int i = 2; i + 1 < n; i++)
            if (!strcasecmp(tok[i], "alias")) alias = tok[i + 1];
        if (find(alias))
            return MCIERR_DUPLICATE_ALIAS;
        if (!(f = fopen(tok[1], "rb")))
            return MCIERR_FILE_NOT_FOUND;
        for (int i = 0; i < MAX_DEVICES; i++)
            if (!devices[i].used) {
                d = &devices[i];
                memset(d, 0, sizeof *d);
                d->used = 1;
                snprintf(d->alias, sizeof d->alias, "%s", alias);
                snprintf(d->file, sizeof d->file, "%s", tok[1]);
                d->length = file_length_ms(f);
                d->volume = 1000;
                fclose(f);
                return 0;
            }
        fclose(f);
        return MCIERR_INVALID_DEVICE_NAME;
    }
    if (!strcasecmp(tok[0], "close") && !strcasecmp(tok[1], "all")) {
        memset(devices, 0, sizeof devices);
        return 0;
    }
    if (!(d = find(tok[1])))
        return MCIERR_INVALID_DEVICE_NAME;
    if (!strcasecmp(tok[0], "close")) {
        d->used = 0;
    } else if (!strcasecmp(tok[0], "play")) {
        long long from = number_after(tok, n, "from", -1);
        d->position = from >= 0 ? from : (where(d) >= d->length ? 0 : where(d));
        d->to = number_after(tok, n, "to", d->length);
        d->repeat = 0;
        for (int i = 2; i < n; i++)
            if (!strcasecmp(tok[i], "repeat")) d->repeat = 1;
        d->started = now_ms();
        d->playing = 1;
        d->paused = 0;
    } else if (!strcasecmp(tok[0], "stop") || !strcasecmp(tok[0], "pause")) {
        d->position = where(d);
        d->playing = 0;
        d->paused = !strcasecmp(tok[0], "pause");
    } else if (!strcasecmp(tok[0], "resume")) {
        if (d->paused) {
            d->started = now_ms();
            d->playing = 1;
            d->paused = 0;
        }
    } else if (!strcasecmp(tok[0], "seek")) {
        where(d);
        d->playing = d->paused = 0;
        if (word_is(tok, n, 3, "start")) d->position = 0;
        else if (word_is(tok, n, 3, "end")) d->position = d->length;
        else if (n > 3) d->position = atoll(tok[3]);
    } else if (!strcasecmp(tok[0], "setaudio")) {
        long long v = number_after(tok, n, "to", -1);
        if (v < 0 && n > 3) v = atoll(tok[n - 1]);
        if (v < 0) return MCIERR_MISSING_PARAMETER;
        d->volume = (int)(v > 1000 ? 1000 : v);
    } else if (!strcasecmp(tok[0], "set")) {
        /* time format, audio on/off and the like: accepted, nothing to keep */
    } else if (!strcasecmp(tok[0], "status")) {
        char buf[64];
        long long pos = where(d);
        if (n < 3) return MCIERR_MISSING_PARAMETER;
        if (!strcasecmp(tok[2], "mode"))
            snprintf(buf, sizeof buf, "%s", d->playing ? "playing" : d->paused ? "paused" : "stopped");
        else if (!strcasecmp(tok[2], "length"))
            snprintf(buf, sizeof buf, "%lld", d->length);
        else if (!strcasecmp(tok[2], "position"))
            snprintf(buf, sizeof buf, "%lld", pos);
        else if (!strcasecmp(tok[2], "volume"))
            snprintf(buf, sizeof buf, "%d", d->volume);
        else if (!strcasecmp(tok[2], "ready"))
            snprintf(buf, sizeof buf, "true");
        else
            return MCIERR_UNRECOGNIZED_COMMAND;
        if (ret && len > 0)
            snprintf(ret, (size_t)len, "%s", buf);
    } else {
        return MCIERR_UNRECOGNIZED_COMMAND;
    }
    return 0;
}

static void log_line(const char *cmd, int rc, const char *ret)
{
    const char *path = getenv("WINMM_STUB_LOG");
    FILE *f;
    if (!path || !*path || !(f = fopen(path, "a")))
        return;
    fprintf(f, "%lld %s -> %d%s%s\n", now_ms(), cmd, rc, ret && *ret ? " " : "", ret ? ret : "");
    fclose(f);
}

long mciSendString(const char *command, char *ret, int len, void *callback)
{
    char copy[2048];
    char *tok[MAX_TOKENS];
    int rc;
    (void)callback;
    if (ret && len > 0)
        ret[0] = 0;
    if (!command)
        return MCIERR_UNRECOGNIZED_COMMAND;
    snprintf(copy, sizeof copy, "%s", command);
    pthread_mutex_lock(&lock);
    rc = run(tok, split(copy, tok), ret, len);
    log_line(command, rc, ret && len > 0 ? ret : NULL);
    pthread_mutex_unlock(&lock);
    return rc;
}

long mciSendStringA(const char *command, char *ret, int len, void *callback)
{
    return mciSendString(command, ret, len, callback);
}

int PlaySound(const char *sound, void *module, unsigned flags)
{
    char cmd[1100];
    (void)module;
    snprintf(cmd, sizeof cmd, "PlaySound %s 0x%x", sound ? sound : "(null)", flags);
    pthread_mutex_lock(&lock);
    log_line(cmd, 1, NULL);
    pthread_mutex_unlock(&lock);
    return 1;
}

int PlaySoundA(const char *sound, void *module, unsigned flags)
{
    return PlaySound(sound, module, flags);
}
