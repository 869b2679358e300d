/*
 * Stand-in for user32's SendMessage, for machines without Windows. Mono loads it as
 * libuser32.so for [DllImport("user32.dll")]. BaseForm sends WM_SYSCOMMAND (SC_MOVE | HTCAPTION)
 * to hand a drag to the system's move loop; that loop is not rebuilt here, so the message is
 * accepted and 0 is returned, as Windows returns for a handled WM_SYSCOMMAND.
 */
int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}
