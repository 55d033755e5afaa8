/* Stand-in for Windows CE's coredll.dll: the SendMessage that CListView calls. It answers
   LVM_GETHEADER with a non-zero handle, so the header calls go on, and every other message with 0. */
#include <stdint.h>

#define LVM_GETHEADER 0x101F

intptr_t SendMessage(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    (void)wParam;
    (void)lParam;
    if (msg == LVM_GETHEADER)
        return hWnd ? hWnd : 1;
    return 0;
}
