/*
 * Stand-in for Windows' printui.dll: not the real print UI. It prints the command line that it is given
 * and returns 0, so that PrintUIAPIMarshaller's DllImport("printui.dll") runs unchanged off Windows.
 * The example builds it as libprintui.dll.so, the name that .NET on Linux loads for printui.dll.
 */
#include <limits.h>
#include <locale.h>
#include <stdio.h>
#include <uchar.h>

int PrintUIEntryW(void *hwnd, void *hinst, const char16_t *cmdLine, int nCmdShow)
{
    char out[MB_LEN_MAX];
    mbstate_t state = { 0 };

    setlocale(LC_CTYPE, "C.UTF-8");
    fputs("printui.dll: ", stdout);
    for (; *cmdLine; cmdLine++)
    {
        size_t length = c16rtomb(out, *cmdLine, &state);
        if (length != (size_t)-1)
        {
            fwrite(out, 1, length, stdout);
        }
    }
    fputs("\n", stdout);
    fflush(stdout);
    return 0;
}
