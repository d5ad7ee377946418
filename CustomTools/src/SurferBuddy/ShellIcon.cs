using CustomTools.Properties;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SurferBuddy
{
    /// <summary>
    /// Looks up the shell icon for a file path through SHGetFileInfo.
    /// </summary>
    public class ShellIcon
    {
        #region Structure & API Declarations

        /// <summary>
        /// The 260 and 80 sizes give the native struct's fixed display-name and type-name buffers.
        /// The size passed to SHGetFileInfo comes from Marshal.SizeOf, so these must match the
        /// native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        private class Win32
        {
            public const uint SHGFI_ICON = 0x000000100;     // get icon
            public const uint SHGFI_LARGEICON = 0x000000000;     // get large icon
            public const uint SHGFI_SMALLICON = 0x000000001;     // get small icon

            [DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(string pszPath,
                                        uint dwFileAttributes,
                                        ref SHFILEINFO psfi,
                                        uint cbSizeFileInfo,
                                        uint uFlags);
        }

        #endregion
        /// <summary>
        /// Returns the small (16x16) Icon representing the specified file.
        /// </summary>
        /// <param name="fileName">The name of the file to retrieve an icon
        /// for.</param>
        public static Icon GetSmallIcon(string fileName)
        {
            SHFILEINFO shinfo = new SHFILEINFO();

            Win32.SHGetFileInfo(fileName, 0,
            ref shinfo, (uint)Marshal.SizeOf(shinfo),
            Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON);

            // Falls back to the bundled unknown-file image when the shell returns no icon.
            // Icon.FromHandle does not take ownership, so disposing the returned Icon leaves the
            // native handle alive.
            if (shinfo.hIcon == IntPtr.Zero)
            {
                using (Bitmap tempIcon = new Bitmap(Resources.file_unknown_icon))
                    return Icon.FromHandle(tempIcon.GetHicon());
            }
            return Icon.FromHandle(shinfo.hIcon);
        }

        /// <summary>
        /// Returns an Icon representing the specified file.
        /// </summary>
        /// 
        public static Icon GetLargeIcon(string fileName)
        {
            SHFILEINFO shinfo = new SHFILEINFO();

            Win32.SHGetFileInfo(fileName, 0,
                ref shinfo, (uint)Marshal.SizeOf(shinfo),
                Win32.SHGFI_ICON | Win32.SHGFI_LARGEICON);

            // Falls back to the bundled unknown-file image when the shell returns no icon, as
            // GetSmallIcon does.
            if (shinfo.hIcon == IntPtr.Zero)
            {
                using (Bitmap tempIcon = new Bitmap(Resources.file_unknown_icon))
                    return Icon.FromHandle(tempIcon.GetHicon());
            }
            return Icon.FromHandle(shinfo.hIcon);
        }
    }
}
