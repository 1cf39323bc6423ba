/* Stand-in for the vendor's ObsalinSLKv2Lib.dll and two lights, held in memory. */
#include <stdint.h>

typedef struct
{
    int vid, pid;
    const char *product, *manufacturer, *serial, *location;
    int shown, ram, nvram, open;
} Light;

#define COUNT 2

static Light lights[COUNT] =
{
    { 0x2E8A, 0x0101, "SLK v2", "Obsalin", "SLK2-0001", "1-1.2" },
    { 0x2E8A, 0x0102, "SLK v2 Mini", "Obsalin", "SLK2-0002", "1-1.3" },
};
#define LIGHT Light *light = Find(handle); if (!light) return 1

static Light *Find(void *handle)
{
    for (int i = 0; i < COUNT; i++)
        if (handle == &lights[i] && lights[i].open)
            return handle;
    return 0;
}

static int Copy(uint16_t *to, const char *from)
{
    do *to++ = (unsigned char)*from; while (*from++);
    return 0;
}

int ObsalinSLKv2_GetLibraryVersion(uint16_t *version) { return Copy(version, "2.0.0-stub"); }
int ObsalinSLKv2_GetDeviceCount(void) { return COUNT; }

void *ObsalinSLKv2_OpenDevice(uint32_t index)
{
    if (index >= COUNT)
        return 0;
    lights[index].open = 1;
    return &lights[index];
}

int ObsalinSLKv2_CloseDevice(void *handle) { LIGHT; light->open = 0; return 0; }
int ObsalinSLKv2_GetVidPid(void *handle, int *vid, int *pid) { LIGHT; *vid = light->vid; *pid = light->pid; return 0; }

#define STRING(name, field) int name(void *handle, uint16_t *text) { LIGHT; return Copy(text, light->field); }
STRING(ObsalinSLKv2_GetProductString, product)
STRING(ObsalinSLKv2_GetManufacturerString, manufacturer)
STRING(ObsalinSLKv2_GetSerialNumber, serial)
STRING(ObsalinSLKv2_GetUSBPortLocation, location)

#define COLOR(get, set, slot) \
    int get(void *handle, int *color) { LIGHT; *color = light->slot; return 0; } \
    int set(void *handle, int color) { LIGHT; light->slot = color; return 0; }
COLOR(ObsalinSLKv2_GetLightColor, ObsalinSLKv2_SetLightColor, shown)
COLOR(ObsalinSLKv2_GetColorFromVolatileRAM, ObsalinSLKv2_SetColorToVolatileRAM, ram)
COLOR(ObsalinSLKv2_GetColorFromNVRAM, ObsalinSLKv2_SetColorToNVRAM, nvram)
