/*
 * Declares the COM clipper interface that confines DirectDraw drawing to a clip list or a window;
 * COM calls go by vtable slot, so the order must stay.
 */
using System;
using System.Runtime.InteropServices;
using com.welbetix.win32;

namespace com.welbetix.directdraw
{
    [ComImport, Guid( "6c14db85-a733-11ce-a521-0020af0be560" ),
        InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IDirectDrawClipper
    {
        /// <summary>
        /// lpdwSize is the buffer size in bytes, passed by ref so a size can come back.
        /// </summary>
        [PreserveSig]
        DDError GetClipList( [In] RECT lpRect,
                                [In, Out] ref RGNDATA lpClipList,
                                [In, Out] ref int lpdwSize );
        [PreserveSig]
        DDError GetHWnd( out IntPtr lphWnd );
        [PreserveSig]
        DDError IsClipListChanged( out bool lpbChanged );
        [PreserveSig]
        DDError SetClipList( [In] ref RGNDATA lpClipList, uint dwFlags );
        [PreserveSig]
        DDError SetHWnd( [In] uint dwFlags, [In] IntPtr hWnd );
    }
}
