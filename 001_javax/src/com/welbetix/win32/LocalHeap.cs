/*
 * Wrappers over coredll LocalAlloc, LocalReAlloc and LocalFree. The two-argument Allocate and
 * ReAllocate turn a zero result into a Win32Exception built from GetLastWin32Error. The
 * one-argument Allocate returns the raw result, which is IntPtr.Zero on failure.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace com.welbetix.win32 {
    public sealed class LocalHeap {
        [DllImport("coredll.dll", EntryPoint = "LocalAlloc", SetLastError = true)]
        static extern IntPtr sysLocalAlloc(Flag flags, uint bytes);
        [DllImport("coredll.dll", EntryPoint = "LocalFree", SetLastError = true)]
        static extern IntPtr sysLocalFree(IntPtr mem);
        [DllImport("coredll.dll", EntryPoint = "LocalReAlloc", SetLastError = true)]
        static extern IntPtr sysLocalReAlloc(IntPtr mem, uint bytes, Flag flags);

        /// <summary>
        /// Values can be combined; Moveable with ZeroInit gives 0x0042.
        /// </summary>
        [Flags]
        public enum Flag : uint {
            Fixed = 0x0000,
            ZeroInit = 0x0040,
            Moveable = 0x0002,
            Modify = 0x0080
        }

        /// <summary>
        /// Fixed, not zeroed memory, with no check on the result.
        /// </summary>
        public static IntPtr Allocate(uint bytes) {
            return sysLocalAlloc(Flag.Fixed, bytes);
        }

        public static IntPtr Allocate(uint bytes, Flag flags) {
            IntPtr ret = sysLocalAlloc(flags, bytes);
            if (ret == IntPtr.Zero) {
                int err = Marshal.GetLastWin32Error();
                throw new Win32Exception(err);
            }
            return ret;
        }

        IntPtr ReAllocate(IntPtr mem, uint bytes, Flag flags) {
            IntPtr ret = sysLocalReAlloc(mem, bytes, flags);
            if (ret == IntPtr.Zero) {
                int err = Marshal.GetLastWin32Error();
                throw new Win32Exception(err);
            }
            return ret;
        }

        public static void Free(IntPtr mem) {
            // LocalFree returns zero on success and the handle back on failure, so a nonzero
            // result throws.
            if (sysLocalFree(mem) != IntPtr.Zero) {
                int err = Marshal.GetLastWin32Error();
                throw new Win32Exception(err);
            }
        }
    }
}
