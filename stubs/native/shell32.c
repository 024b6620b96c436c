/* Stand-in of the Windows native library shell32.dll (not the real one): SHCreateItemFromParsingName
   giving a shell item whose IShellItemImageFactory draws a blank image with libgdiplus. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

typedef int32_t HRESULT;
typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } GUID;
typedef struct { int32_t cx, cy; } SIZE;

#define S_OK 0
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define E_FAIL ((HRESULT)0x80004005)
#define HRESULT_FILE_NOT_FOUND ((HRESULT)0x80070002)

static const GUID IID_IUnknown = { 0x00000000, 0x0000, 0x0000, { 0xc0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IShellItemImageFactory = { 0xbcc18b79, 0xba16, 0x442f, { 0x80, 0xc4, 0x8a, 0x59, 0xc3, 0x0c, 0x46, 0x3b } };

/* The libgdiplus entry points used (declared here: the package ships no header). */
typedef struct { uint32_t version; void *debugEventCallback; int32_t suppressBackgroundThread; int32_t suppressExternalCodecs; } GdiplusStartupInput;
int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, uint8_t *scan0, void **bitmap);
int GdipGetImageGraphicsContext(void *image, void **graphics);
int GdipGraphicsClear(void *graphics, uint32_t color);
int GdipDeleteGraphics(void *graphics);
#define PixelFormat32bppARGB 0x26200A

typedef struct item item;
typedef struct {
    HRESULT (*QueryInterface)(item *self, const GUID *riid, void **ppv);
    uint32_t (*AddRef)(item *self);
    uint32_t (*Release)(item *self);
    HRESULT (*GetImage)(item *self, SIZE size, int32_t flags, void **phbm);
} item_vtable;

/* A shell item of an existing file, seen through IShellItemImageFactory. */
struct item {
    const item_vtable *vtable;
    uint32_t references;
};

static HRESULT item_QueryInterface(item *self, const GUID *riid, void **ppv)
{
    if (memcmp(riid, &IID_IUnknown, sizeof(GUID)) != 0 && memcmp(riid, &IID_IShellItemImageFactory, sizeof(GUID)) != 0)
    {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    self->references++;
    *ppv = self;
    return S_OK;
}

static uint32_t item_AddRef(item *self)
{
    return ++self->references;
}

static uint32_t item_Release(item *self)
{
    uint32_t references = --self->references;
    if (references == 0)
        free(self);
    return references;
}

/* A blank white image of the asked size; the HBITMAP is the libgdiplus GpBitmap, freed by DeleteObject. */
static HRESULT item_GetImage(item *self, SIZE size, int32_t flags, void **phbm)
{
    static int started;
    void *bitmap = NULL;
    void *graphics = NULL;
    (void)self;
    (void)flags;
    *phbm = NULL;
    if (!started)
    {
        uintptr_t token;
        GdiplusStartupInput input = { 1, NULL, 0, 0 };
        if (GdiplusStartup(&token, &input, NULL) != 0)
            return E_FAIL;
        started = 1;
    }
    if (GdipCreateBitmapFromScan0(size.cx, size.cy, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
        return E_OUTOFMEMORY;
    if (GdipGetImageGraphicsContext(bitmap, &graphics) == 0)
    {
        GdipGraphicsClear(graphics, 0xFFFFFFFF);
        GdipDeleteGraphics(graphics);
    }
    *phbm = bitmap;
    return S_OK;
}

static const item_vtable vtable = { item_QueryInterface, item_AddRef, item_Release, item_GetImage };

/* UTF-16 to UTF-8, surrogate pairs joined; the caller frees the result. */
static char *utf8_from_utf16(const uint16_t *text)
{
    size_t length = 0;
    while (text[length] != 0)
        length++;
    char *result = malloc(length * 3 + 1);
    char *out = result;
    for (size_t i = 0; i < length; i++)
    {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80)
            *out++ = (char)c;
        else if (c < 0x800)
        {
            *out++ = (char)(0xC0 | (c >> 6));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            *out++ = (char)(0xE0 | (c >> 12));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            *out++ = (char)(0xF0 | (c >> 18));
            *out++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = 0;
    return result;
}

/* The shell item of the file at path; fails with file not found when there is no such file. */
HRESULT SHCreateItemFromParsingName(const uint16_t *path, void *bindContext, const GUID *riid, void **ppv)
{
    struct stat info;
    (void)bindContext;
    *ppv = NULL;
    char *name = utf8_from_utf16(path);
    int missing = stat(name, &info) != 0;
    free(name);
    if (missing)
        return HRESULT_FILE_NOT_FOUND;
    item *created = malloc(sizeof(item));
    created->vtable = &vtable;
    created->references = 1;
    HRESULT result = item_QueryInterface(created, riid, ppv);
    item_Release(created);
    return result;
}
