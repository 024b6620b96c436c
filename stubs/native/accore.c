/* Stand-in of AutoCAD's native library accore.dll (not the real one): the one entry point the plug-in calls. */
#include <stdint.h>

/* ads_point: three doubles x, y, z. */
typedef struct { double x, y, z; } point3d;

/* CPoint: two 32-bit integers. */
typedef struct { int32_t x, y; } point;

#define RTNORM 5100

/* Maps a world point to a pixel of the viewport: here plainly x, y truncated, negatives clamped at 0. */
int acedCoordFromWorldToPixel(int viewport, point3d world, point *pixel)
{
    (void)viewport;
    pixel->x = world.x > 0 ? (int32_t)world.x : 0;
    pixel->y = world.y > 0 ? (int32_t)world.y : 0;
    return RTNORM;
}
