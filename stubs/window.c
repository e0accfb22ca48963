/*
 * Stand-in for USER32's windows and messages: a class registry, windows, and a message queue fed
 * from standard input, one message a line as "message wParam lParam" (numbers in decimal or 0x hex),
 * with WM_CLOSE to the window once the input ends. Structures are read in the module's 32-bit layout.
 */
#include <stdio.h>
#include <stdlib.h>
#include "stubs.h"

#define WM_DESTROY 0x2
#define WM_CLOSE 0x10
#define WM_QUIT 0x12
#define WM_NCCREATE 0x81
#define MAX_CLASSES 16
#define MAX_WINDOWS 64

typedef int (*wndproc_t)(void *hwnd, uint32_t msg, uint32_t wparam, int32_t lparam);

static struct {
    uint16_t name[64];
    uint32_t proc;
    int used;
} classes[MAX_CLASSES];

static struct {
    int cls;
    int alive;
} windows[MAX_WINDOWS];
static int window_count;
static int quit_posted, quit_code, input_ended;

#define HANDLE_OF(i) ((uint32_t)(0x1000 + (i) * 4))
#define INDEX_OF(h) ((int)(((uint32_t)(uintptr_t)(h) - 0x1000) / 4))

static int wide_equal(const uint16_t *a, const uint16_t *b)
{
    while (*a != 0 && *a == *b)
        a++, b++;
    return *a == *b;
}

static int find_class(const uint16_t *name)
{
    for (int i = 0; i < MAX_CLASSES; i++)
        if (classes[i].used && wide_equal(classes[i].name, name))
            return i;
    return -1;
}

static int live_window(void *hwnd)
{
    int i = INDEX_OF(hwnd);
    return (uintptr_t)hwnd >= 0x1000 && i < window_count && windows[i].alive ? i : -1;
}

/* The class description is WNDCLASSEXW: size 48, the procedure at +8, the class name at +40. */
uint16_t RegisterClassExW(const uint32_t *wc)
{
    const uint16_t *name = PTR(wc[10]);
    if (wc[0] != 48 || name == NULL || find_class(name) >= 0)
        return 0;
    for (int i = 0; i < MAX_CLASSES; i++) {
        if (!classes[i].used) {
            int n = 0;
            for (; n < 63 && name[n] != 0; n++)
                classes[i].name[n] = name[n];
            classes[i].name[n] = 0;
            classes[i].proc = wc[2];
            classes[i].used = 1;
            return (uint16_t)(0xc000 + i);
        }
    }
    return 0;
}

int UnregisterClassW(const uint16_t *name, void *instance)
{
    (void)instance;
    int i = name != NULL ? find_class(name) : -1;
    if (i < 0)
        return 0;
    classes[i].used = 0;
    return 1;
}

void *CreateWindowExW(uint32_t exStyle, const uint16_t *className, const uint16_t *windowName, uint32_t style,
                      int x, int y, int width, int height, void *parent, void *menu, void *instance, void *param)
{
    (void)exStyle, (void)windowName, (void)style, (void)x, (void)y, (void)width, (void)height;
    (void)parent, (void)menu, (void)instance, (void)param;
    int cls = find_class(className);
    if (cls < 0 || window_count == MAX_WINDOWS)
        return NULL;
    windows[window_count].cls = cls;
    windows[window_count].alive = 1;
    return PTR(HANDLE_OF(window_count++));
}

int SendMessageW(void *hwnd, uint32_t msg, uint32_t wparam, int32_t lparam)
{
    int i = live_window(hwnd);
    if (i < 0 || classes[windows[i].cls].proc == 0)
        return 0;
    return ((wndproc_t)PTR(classes[windows[i].cls].proc))(hwnd, msg, wparam, lparam);
}

int DestroyWindow(void *hwnd)
{
    int i = live_window(hwnd);
    if (i < 0)
        return 0;
    SendMessageW(hwnd, WM_DESTROY, 0, 0);
    windows[i].alive = 0;
    return 1;
}

int DefWindowProcW(void *hwnd, uint32_t msg, uint32_t wparam, int32_t lparam)
{
    (void)wparam, (void)lparam;
    if (msg == WM_CLOSE)
        DestroyWindow(hwnd);
    return msg == WM_NCCREATE;
}

void PostQuitMessage(int code)
{
    quit_posted = 1;
    quit_code = code;
}

/* MSG: the window at +0, the message at +4, wParam at +8, lParam at +12. */
int DispatchMessageW(const uint32_t *msg)
{
    return SendMessageW(PTR(msg[0]), msg[1], msg[2], (int32_t)msg[3]);
}

static uint32_t last_live_window(void)
{
    for (int i = window_count - 1; i >= 0; i--)
        if (windows[i].alive)
            return HANDLE_OF(i);
    return 0;
}

/* The next message: a posted quit first, then the next line of standard input, then WM_CLOSE. */
int PeekMessageW(uint32_t *msg, void *hwnd, uint32_t first, uint32_t last, uint32_t remove)
{
    static int pending;
    static uint32_t next[4];
    (void)hwnd, (void)first, (void)last;
    if (quit_posted) {
        next[0] = 0, next[1] = WM_QUIT, next[2] = (uint32_t)quit_code, next[3] = 0;
        quit_posted = !(remove & 1);
        pending = 0;
    } else if (!pending) {
        char line[256];
        char *end;
        for (;;) {
            if (fgets(line, sizeof line, stdin) == NULL) {
                if (input_ended)
                    return 0;
                input_ended = 1;
                next[0] = last_live_window(), next[1] = WM_CLOSE, next[2] = 0, next[3] = 0;
                break;
            }
            unsigned long message = strtoul(line, &end, 0);
            if (end == line)
                continue;
            next[0] = last_live_window();
            next[1] = (uint32_t)message;
            next[2] = (uint32_t)strtoul(end, &end, 0);
            next[3] = (uint32_t)strtol(end, &end, 0);
            break;
        }
        pending = 1;
    }
    for (int i = 0; i < 4; i++)
        msg[i] = next[i];
    msg[4] = msg[5] = msg[6] = 0;
    if (remove & 1)
        pending = 0;
    return 1;
}

/* Prints the caption and the text to standard error; the box is answered with OK. */
int MessageBoxW(void *hwnd, const uint16_t *text, const uint16_t *caption, uint32_t type)
{
    (void)hwnd, (void)type;
    const uint16_t *parts[2] = { caption, text };
    for (int p = 0; p < 2; p++) {
        for (const uint16_t *c = parts[p]; c != NULL && *c != 0; c++) {
            if (*c < 0x80)
                fprintf(stderr, "%c", *c);
            else if (*c < 0x800)
                fprintf(stderr, "%c%c", 0xc0 | *c >> 6, 0x80 | (*c & 0x3f));
            else
                fprintf(stderr, "%c%c%c", 0xe0 | *c >> 12, 0x80 | (*c >> 6 & 0x3f), 0x80 | (*c & 0x3f));
        }
        fputs(p == 0 ? ": " : "\n", stderr);
    }
    return 1;
}
