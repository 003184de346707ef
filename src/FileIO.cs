/*
 * Declares the Win32 CreateFile import and the winbase.h constants that callers combine for its
 * access, share, disposition and flag arguments. Because SetLastError is set, the error code of a
 * failed call can be read through Marshal.GetLastWin32Error.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace CylaVan
{
    /// <summary>
    /// Wraps methods in Kernel32.dll used for CreateFile.
    /// </summary>
    internal sealed class FileIO
    {
        // from winbase.h
        internal const int FILE_SHARE_READ = 0x00000001;
        internal const int FILE_SHARE_WRITE = 0x00000002;
        /// <summary>
        /// Declared as uint because 0x80000000 exceeds the range of int, which matches the
        /// dwDesiredAccess parameter.
        /// </summary>
        internal const uint GENERIC_READ = 0x80000000;
        internal const int GENERIC_WRITE = 0x40000000;
        internal const int INVALID_HANDLE_VALUE = -1;
        internal const int OPEN_EXISTING = 3;
        internal const int FILE_FLAG_OVERLAPPED = 0x40000000;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile);
    }
}
