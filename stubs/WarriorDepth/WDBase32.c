/* Stand-in for the depth system's library WDBase32.dll (not a part of the product): the three
 * calls WarriorDepth makes, giving a logging depth in feet. Built as a shared library by .ci/test:
 *   gcc -shared -fPIC -o stubs/WarriorDepth/bin/WDBase32.dll stubs/WarriorDepth/WDBase32.c
 * When the file named by $WARRIOR_DEPTH_FILE exists, the depth is the number in it (read at each
 * call, so it can be moved by hand); otherwise the tool string is pulled up from 5000 ft at
 * 30 ft/min from the time WDStart is called. */
#include <stdio.h>
#include <stdlib.h>
#include <time.h>

static struct timespec started;
static int running;

int WDStart(void)
{
    clock_gettime(CLOCK_MONOTONIC, &started);
    running = 1;
    return 1;
}

double WDGetDepthFeet(void)
{
    const char *name = getenv("WARRIOR_DEPTH_FILE");
    FILE *file = name ? fopen(name, "r") : NULL;
    double depth;
    struct timespec now;
    if (file) {
        int read = fscanf(file, "%lf", &depth);
        fclose(file);
        if (read == 1) return depth;
    }
    if (!running) return 0;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return 5000.0 - 0.5 * ((now.tv_sec - started.tv_sec) + (now.tv_nsec - started.tv_nsec) / 1e9);
}

void WDStop(void)
{
    running = 0;
}
