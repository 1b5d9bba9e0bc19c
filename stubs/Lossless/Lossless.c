/*
 * Stand-in for Lossless.dll, the native scaling core (a renderer these machines lack).
 * It keeps the settings FormMain hands it, toggles scaling on Activate and reports a UTF-16
 * status text computed from those settings through the status listener. Nothing is captured
 * or drawn. BOOL is a 4-byte int; every export uses cdecl, as FormMain declares them.
 */
#include <stdint.h>
#include <stdio.h>

typedef int BOOL;
typedef void (*StatusListener)(const uint16_t *status);

static BOOL autoScaleFactor;
static int autoScaleType;
static float scaleFactor = 1.0f;
static int alignment;
static BOOL forceResize, useSmoothing, clipCursor, cursorSpeed, hideCursor, multiDisplay;
static BOOL scaling;
static StatusListener listener;
static uint16_t status[512];

static const char *onOff(BOOL value)
{
    return value ? "on" : "off";
}

/* Builds the status text from the held settings and hands it to the listener as UTF-16. */
static void report(void)
{
    static const char *alignments[] = { "Top", "Center", "Bottom" };
    static const char *autoTypes[] = { "Integer", "Nearest" };
    char text[512];
    char factor[64];

    if (!scaling)
    {
        snprintf(text, sizeof text, "Status: Idle");
    }
    else
    {
        if (autoScaleFactor)
            snprintf(factor, sizeof factor, "auto (%s)", autoScaleType >= 0 && autoScaleType < 2 ? autoTypes[autoScaleType] : "?");
        else
            snprintf(factor, sizeof factor, "%gx, %s", scaleFactor, alignment >= 0 && alignment < 3 ? alignments[alignment] : "?");
        snprintf(text, sizeof text,
                 "Status: Scaling %s, force resize %s, anti-aliasing %s, clip cursor %s, cursor speed %s, hide cursor %s, multi-display %s",
                 factor, onOff(forceResize), onOff(useSmoothing), onOff(clipCursor), onOff(cursorSpeed), onOff(hideCursor), onOff(multiDisplay));
    }

    int i = 0;
    for (; text[i] != '\0'; i++)
        status[i] = (uint16_t)(unsigned char)text[i];
    status[i] = 0;

    if (listener)
        listener(status);
}

/* While scaling, every change is reported at once. */
static void changed(void)
{
    if (scaling)
        report();
}

BOOL Init(BOOL autoScale, int autoType, float factor, int align, BOOL force, BOOL smoothing, BOOL clip, BOOL speed, BOOL hide, BOOL multi)
{
    autoScaleFactor = autoScale;
    autoScaleType = autoType;
    scaleFactor = factor;
    alignment = align;
    forceResize = force;
    useSmoothing = smoothing;
    clipCursor = clip;
    cursorSpeed = speed;
    hideCursor = hide;
    multiDisplay = multi;
    scaling = 0;
    return 1;
}

void UnInit(void)
{
    scaling = 0;
    report();
}

/* Toggles scaling of the given window, or of the foreground window when hwnd is null. */
BOOL Activate(void *hwnd)
{
    (void)hwnd;
    scaling = !scaling;
    report();
    return 1;
}

void SetStatusListener(StatusListener callback) { listener = callback; }
void SetAutoScaleFactor(BOOL value) { autoScaleFactor = value; changed(); }
void SetAutoScaleType(int value) { autoScaleType = value; changed(); }
void SetScaleFactor(float value) { scaleFactor = value; changed(); }
void SetAlignment(int value) { alignment = value; changed(); }
void SetForceResize(BOOL value) { forceResize = value; changed(); }
void SetUseSmoothing(BOOL value) { useSmoothing = value; changed(); }
void SetClipCursor(BOOL value) { clipCursor = value; changed(); }
void SetCursorSpeed(BOOL value) { cursorSpeed = value; changed(); }
void SetHideCursor(BOOL value) { hideCursor = value; changed(); }
void SetMultiDisplay(BOOL value) { multiDisplay = value; changed(); }
