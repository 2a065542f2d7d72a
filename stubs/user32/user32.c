/*
 * Stand-in for Windows' user32.dll (not the real library: Mono on Linux has none).
 * Each function the program imports just returns, as on a desktop with no other window:
 * no foreground window, no process for a window, no clipboard viewer chain, no message reply.
 * Built by the snippet program's project as libuser32.so (and libUser32.so for [DllImport("User32")]).
 */
#include <stdint.h>

intptr_t GetForegroundWindow(void) { return 0; }
int SetForegroundWindow(intptr_t hwnd) { return 0; }
int ShowWindow(intptr_t hwnd, int nCmdShow) { return 0; }

int GetWindowThreadProcessId(intptr_t hwnd, int *processId)
{
    if (processId) *processId = 0;
    return 0;
}

intptr_t SetClipboardViewer(intptr_t hwndNewViewer) { return 0; }
int ChangeClipboardChain(intptr_t hwndRemove, intptr_t hwndNewNext) { return 0; }
intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
