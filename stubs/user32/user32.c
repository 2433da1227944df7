/*
 * Stand-in for the three calls of Windows' user32.dll that the program makes, on X11 (the display
 * named by DISPLAY). Mono maps user32.dll to this library by the dllmap in src/App.config.
 *   SetCursorPos:       moves the X pointer on the root window.
 *   LoadCursorFromFile: a stock X cursor for a file that opens and is a cursor file, else NULL.
 *   mouse_event:        left and right button presses and releases at the pointer, through XTest.
 */
#include <X11/Xlib.h>
#include <X11/cursorfont.h>
#include <X11/extensions/XTest.h>
#include <stdio.h>
#include <string.h>

static Display *display;

static Display *open_display(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

int SetCursorPos(int x, int y)
{
    Display *d = open_display();
    if (!d)
        return 0;
    XWarpPointer(d, None, DefaultRootWindow(d), 0, 0, 0, 0, x, y);
    XFlush(d);
    return 1;
}

/* An animated cursor begins with RIFF....ACON, a static one (.cur) with 0 0 2 0. */
void *LoadCursorFromFile(const char *name)
{
    unsigned char head[12];
    size_t n = 0;
    Display *d;
    FILE *f = fopen(name, "rb");
    if (f) {
        n = fread(head, 1, sizeof head, f);
        fclose(f);
    }
    if (!(n == 12 && memcmp(head, "RIFF", 4) == 0 && memcmp(head + 8, "ACON", 4) == 0)
        && !(n >= 4 && memcmp(head, "\0\0\2\0", 4) == 0))
        return NULL;
    d = open_display();
    if (!d)
        return NULL;
    /* The handle is an X cursor, as Mono hands a Cursor's handle to the X server. */
    Cursor cursor = XCreateFontCursor(d, XC_left_ptr);
    XFlush(d);
    return (void *)cursor;
}

void mouse_event(unsigned flags, unsigned dx, unsigned dy, unsigned buttons, unsigned extra)
{
    Display *d = open_display();
    if (!d)
        return;
    if (flags & 0x2)
        XTestFakeButtonEvent(d, 1, True, CurrentTime);
    if (flags & 0x4)
        XTestFakeButtonEvent(d, 1, False, CurrentTime);
    if (flags & 0x8)
        XTestFakeButtonEvent(d, 3, True, CurrentTime);
    if (flags & 0x10)
        XTestFakeButtonEvent(d, 3, False, CurrentTime);
    XFlush(d);
}
