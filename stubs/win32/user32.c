/* Stand-in for the Windows user32 functions this program imports (SendMessage, RegisterHotKey,
 * UnregisterHotKey), built into libuser32.so. SendMessage(WM_COPYDATA) hands the bytes to the
 * target window through a spool folder keyed by its handle ($USER32_SPOOL, else /tmp/user32-spool);
 * CopyDataSpool.cs, in the process that owns that window, delivers them to its WndProc.
 * Handle 0 goes nowhere. Not the operating system's own code. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <sys/stat.h>

#define WM_COPYDATA 0x004A

typedef struct {
    intptr_t dwData;
    int32_t cbData;
    void *lpData;
} COPYDATASTRUCT;

static const char *spool_root(void)
{
    const char *root = getenv("USER32_SPOOL");
    return root && *root ? root : "/tmp/user32-spool";
}

intptr_t SendMessage(intptr_t hwnd, int32_t msg, intptr_t wparam, COPYDATASTRUCT *cds)
{
    static unsigned counter;
    char dir[4096], tmp[4200], final[4200];
    struct timespec now;
    FILE *f;
    int64_t header[2];

    if (hwnd == 0 || msg != WM_COPYDATA || cds == NULL || cds->cbData < 0)
        return 0;
    mkdir(spool_root(), 0777);
    snprintf(dir, sizeof dir, "%s/%lld", spool_root(), (long long)hwnd);
    mkdir(dir, 0777);
    clock_gettime(CLOCK_REALTIME, &now);
    snprintf(tmp, sizeof tmp, "%s/.%d-%u.tmp", dir, (int)getpid(), counter);
    snprintf(final, sizeof final, "%s/%020lld-%d-%u.msg", dir,
             (long long)now.tv_sec * 1000000000LL + now.tv_nsec, (int)getpid(), counter++);
    f = fopen(tmp, "wb");
    if (f == NULL)
        return 0;
    header[0] = wparam;
    header[1] = cds->dwData;
    fwrite(header, sizeof header, 1, f);
    fwrite(&cds->cbData, sizeof cds->cbData, 1, f);
    if (cds->cbData > 0)
        fwrite(cds->lpData, 1, (size_t)cds->cbData, f);
    fclose(f);
    rename(tmp, final);
    return 1;
}

/* No system-wide hot keys here: registering succeeds and nothing is ever pressed. */
int32_t RegisterHotKey(intptr_t hwnd, int32_t id, int32_t modifiers, int32_t key)
{
    return 1;
}

int32_t UnregisterHotKey(intptr_t hwnd, int32_t id)
{
    return 1;
}
