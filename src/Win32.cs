/*
 * P/Invoke declarations: kernel32 private-profile calls to read and write ini files, user32
 * SendMessage with int parameters, and gdi32 DeleteObject. NCHTTEST_RET names the WM_NCHITTEST
 * results for the window edges and corners.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Windows API 声明：ini 文件读写（kernel32）、窗口消息（user32）和 GDI 对象释放（gdi32）
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// WM_NCHITTEST 的返回值
        /// </summary>
        public enum NCHTTEST_RET
        {
            HTNOWHERE = 0,
            HTLEFT = 10,
            HTRIGHT = 11,
            HTTOP = 12,
            HTTOPLEFT = 13,
            HTTOPRIGHT = 14,
            HTBOTTOM = 15,
            HTBOTTOMLEFT = 16,
            HTBOTTOMRIGHT = 17
        }

        /// <summary>
        /// Copies at most size characters into retVal, returns the count copied, and uses def when
        /// the key is missing.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        public static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);

        [DllImport("kernel32")]
        public static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
