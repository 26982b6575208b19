/* Stand-in for Windows' iphlpapi.dll, which Linux lacks: the IPv4 TCP table from /proc/net/tcp. */
#include <arpa/inet.h>
#include <glob.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

static const unsigned mib_state[] = {0, 5, 3, 4, 6, 7, 11, 1, 8, 10, 2, 9};

unsigned GetExtendedTcpTable(unsigned *table, unsigned *size, int order, unsigned af, int cls, unsigned reserved)
{
    unsigned n = 0, row[6], *r;
    char line[256], want[32];
    FILE *f = fopen("/proc/net/tcp", "r");
    fgets(line, sizeof line, f);
    while (fgets(line, sizeof line, f)) {
        r = 4 + 24 * ++n <= *size ? table + 6 * n - 5 : row;
        sscanf(line, "%*d: %x:%x %x:%x %x %*x:%*x %*x:%*x %*x %*u %*u %u", &r[1], &r[2], &r[3], &r[4], &r[0], &r[5]);
        r[0] = mib_state[r[0]];
        r[2] = htons(r[2]);
        r[4] = htons(r[4]);
    }
    fclose(f);
    if (*size < 4 + 24 * n) {
        *size = 4 + 24 * n;
        return 122;
    }
    glob_t fds;
    glob("/proc/[0-9]*/fd/*", 0, NULL, &fds);
    for (r = table + 1; r < table + 1 + 6 * n; r += 6) {
        int len = sprintf(want, "socket:[%u]", r[5]);
        r[5] = 0;
        for (size_t i = 0; i < fds.gl_pathc; i++)
            if (readlink(fds.gl_pathv[i], line, sizeof line) == len && !memcmp(line, want, len))
                r[5] = atoi(fds.gl_pathv[i] + 6);
    }
    globfree(&fds);
    *table = n;
    return 0;
}
