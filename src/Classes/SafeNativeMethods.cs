/*
 * Declares the Windows functions that the program calls through platform invoke. It also gives a
 * managed layout of the shell's SHFILEINFO structure, which SHGetFileInfo fills through its ref
 * argument. SystemMenu calls GetSystemMenu and AppendMenu to add items to a form's window menu.
 */
using System;
using System.Runtime.InteropServices;

namespace FileConverter.Classes
{
    /// <summary>
    /// The Windows calls of the program: shell file information, drive types and the system menu.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// The shell's file information (SHFILEINFO).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct ShellFileInfo
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// The fixed lengths match the native arrays of 260 and 80 characters. The Auto
            /// character set here and on the import keeps the struct and the function on the same
            /// character width.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// cbFileInfo should give the struct's size in bytes, as Marshal.SizeOf of ShellFileInfo
        /// reports it.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfoMethod(string pszPath, uint dwFileAttributes, ref ShellFileInfo psfi, int cbFileInfo, uint uFlags);

        [DllImport("kernel32.dll", EntryPoint = "GetDriveType", CharSet = CharSet.Auto)]
        public static extern int GetDriveTypeMethod(string lpRootPathName);

        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool AppendMenu(IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem);
    }
}
