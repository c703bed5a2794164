/*
 * Stand-in for the user32 entry points that Mono lacks: SetCapture and ReleaseCapture, which
 * aktool's preview control calls on mouse down and up. Mono's WinForms already captures the mouse
 * for the control that got the button press, so this only keeps the window that holds the
 * capture. Mapped for aktool.exe with Mono's dllmap (App.config); every other user32 call, such
 * as SendMessage, stays with Mono's own.
 */
#include <stddef.h>

static void *capture_window = NULL;

/* Returns the window that held the capture before. */
void *SetCapture(void *hwnd)
{
    void *previous = capture_window;
    capture_window = hwnd;
    return previous;
}

int ReleaseCapture(void)
{
    capture_window = NULL;
    return 1;
}
