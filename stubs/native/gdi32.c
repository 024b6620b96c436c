/* Stand-in of the Windows native library gdi32.dll (not the real one): DeleteObject, for the images made by the shell32 stand-in. */
#include <stdint.h>

int GdipDisposeImage(void *image);

/* Frees a GDI object; the only ones met here are libgdiplus images. Returns nonzero on success. */
int32_t DeleteObject(void *object)
{
    return GdipDisposeImage(object) == 0;
}
