/* Stand-in of AutoCAD's native library accore.dll (not the real one): the one entry point the plug-in
   calls, bool acedCoordFromWorldToPixel(int windnum, const acedDwgPoint ptIn, CPoint& ptOut), which the
   real DLL exports only under its decorated C++ name; src/App.config maps that name to this plain one. */
#include <stdbool.h>
#include <stdint.h>

/* acedDwgPoint: three doubles x, y, z. */
typedef struct { double x, y, z; } point3d;

/* CPoint: two 32-bit integers. */
typedef struct { int32_t x, y; } point;

/* Maps a world point to a pixel of the viewport: here plainly x, y truncated, negatives clamped at 0. */
bool acedCoordFromWorldToPixel(int viewport, point3d world, point *pixel)
{
    (void)viewport;
    pixel->x = world.x > 0 ? (int32_t)world.x : 0;
    pixel->y = world.y > 0 ? (int32_t)world.y : 0;
    return true;
}
