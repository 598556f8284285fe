/*
 * Declares native shell and WinINet functions, along with the SHFILEINFO layout that SHGetFileInfo
 * fills. The struct fields follow the native order with fixed 260- and 80-character string
 * buffers, so they must not be reordered.
 */
using System;
using System.Runtime.InteropServices;

namespace GIVisualEditor
{
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public IntPtr iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    };

    class Win32Helper
    {
        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
        public const uint SHGFI_ICON = 0x000000100;     // get icon
        public const uint SHGFI_LARGEICON = 0x000000000;     // get large icon
        public const uint SHGFI_SMALLICON = 0x000000001;     // get small icon
        /// <summary>
        /// Returns true when the system reports an internet connection; ReservedValue must be 0.
        /// </summary>
        [DllImport("wininet.dll")]
        public extern static bool InternetGetConnectedState(out int Description, int ReservedValue);
    }
}
