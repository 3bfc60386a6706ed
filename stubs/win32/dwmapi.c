/* Stand-in for the Windows dwmapi functions this program imports, built into libdwmapi.so.
 * There is no desktop compositor here: composition reports disabled and the frame calls do
 * nothing. Not the operating system's own code. */
#include <stdint.h>

int32_t DwmIsCompositionEnabled(int32_t *enabled)
{
    *enabled = 0;
    return 0;
}

int32_t DwmSetWindowAttribute(intptr_t hwnd, int32_t attribute, int32_t *value, int32_t size)
{
    return 0;
}

int32_t DwmExtendFrameIntoClientArea(intptr_t hwnd, void *margins)
{
    return 0;
}
