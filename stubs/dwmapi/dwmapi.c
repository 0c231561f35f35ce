/* Stand-in for Windows' dwmapi.dll (the desktop window manager), absent under Mono on Linux.
   Built as libdwmapi.so beside Updater.exe by Updater/Updater.csproj; Mono resolves
   DllImport("dwmapi.dll") to it. There is no window manager to tell: every call succeeds (S_OK). */
int DwmSetWindowAttribute(void *hwnd, int attr, const void *value, int size)
{
    return 0;
}
