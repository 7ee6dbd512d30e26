/*
 * Stand-in for Windows' user32.dll, built into libuser32.so beside HashUtility.exe, where Mono
 * finds it for MainForm's [DllImport("user32.dll")]. The clipboard-viewer chain belongs to the
 * Windows host: here there is no next viewer and no message is sent.
 */
#include <stdint.h>

void *SetClipboardViewer(void *hWndNewViewer)
{
    (void)hWndNewViewer;
    return 0;
}

int32_t ChangeClipboardChain(void *hWnd, void *hWndNext)
{
    (void)hWnd;
    (void)hWndNext;
    return 1;
}

int32_t SendMessage(void *hWnd, int32_t msg, void *wParam, void *lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}

void *GetClipboardOwner(void)
{
    return 0;
}
