/*
 * Declares the COM surface interface used for blits, locks, flips, overlays and device-context
 * drawing on DirectDraw surfaces. COM dispatches by vtable slot, so the methods must stay in this
 * order, including the two declared but barred from use. PreserveSig returns each HRESULT as a
 * DDError rather than throwing, so every call's result needs checking. RECT parameters are
 * classes, so passing null sends a null pointer.
 */
using System;
using System.Runtime.InteropServices;
using com.welbetix.win32;

namespace com.welbetix.directdraw
{
    [ComImport, Guid( "0b0e83e4-f37f-11d2-8b15-00c04f689292" ), 
        InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IDirectDrawSurface
    {
        /*** IDirectDrawSurface methods ***/
        [PreserveSig, Obsolete( "Not supported in mobile DirectDraw", true )]
        DDError AddOverlayDirtyRect( RECT lpRct );
        /// <summary>
        /// A null destination or source RECT means the whole surface.
        /// </summary>
        [PreserveSig]
        DDError Blt( [In] RECT lpDestRect,
            [In, MarshalAs( UnmanagedType.Interface )] IDirectDrawSurface lpDDSrcSurface,
            [In] RECT lpSrcRect, [In] DDBlit dwFlags, [In] ref DDBLTFX lpDDBltFx );
        /// <summary>
        /// The delegate becomes a function pointer for the call; keep it referenced until the call
        /// returns.
        /// </summary>
        [PreserveSig]
        DDError EnumAttachedSurfaces( [In] IntPtr lpContext,
            [In, MarshalAs( UnmanagedType.FunctionPtr )] EnumSurfacesCallback lpEnumSurfacesCallback );
        [PreserveSig]
        DDError EnumOverlayZOrders( DDEnumOverlayZ dwFlags, [In] IntPtr lpContext,
                                    [In] EnumSurfacesCallback lpfnCallback );
        [PreserveSig]
        DDError Flip( [In, MarshalAs( UnmanagedType.Interface )] IDirectDrawSurface lpDDSurfaceTargetOverride,
                        [In] DDFlip dwFlags );
        [PreserveSig]
        DDError GetBltStatus( [In] DDBlitStatus dwFlags );
        [PreserveSig]
        DDError GetCaps( out DDSCAPS lpDDSCaps );
        [PreserveSig]
        DDError GetClipper( [MarshalAs( UnmanagedType.Interface )] out IDirectDrawClipper lplpDDClipper );
        [PreserveSig]
        DDError GetColorKey( [In] DDColorKey dwFlags, out DDCOLORKEY lpDDColorKey );
        /// <summary>
        /// Each successful GetDC needs a matching ReleaseDC with the same handle before the surface
        /// is locked or blitted again.
        /// </summary>
        [PreserveSig]
        DDError GetDC( out IntPtr lphDC );
        [PreserveSig]
        DDError GetFlipStatus( [In] DDFlipStatus dwFlags );
        [PreserveSig]
        DDError GetOverlayPosition( out int lplX, out int lplY );
        [PreserveSig]
        DDError GetPalette( [MarshalAs( UnmanagedType.Interface )] out IDirectDrawPalette lplpDDPalette );
        [PreserveSig]
        DDError GetPixelFormat( out DDPIXELFORMAT lpDDPixelFormat );
        [PreserveSig]
        DDError GetSurfaceDesc( out DDSURFACEDESC lpDDSurfaceDesc );
        /// <summary>
        /// A lost surface needs Restore and then a redraw, since restoring brings back the memory
        /// but not the pixels.
        /// </summary>
        [PreserveSig]
        DDError IsLost();
        /// <summary>
        /// The returned description carries the pixel pointer and pitch, valid only until Unlock;
        /// pass Unlock the same rectangle as here.
        /// </summary>
        [PreserveSig]
        DDError Lock( [In] RECT lpDestRect, out DDSURFACEDESC lpDDSurfaceDesc,
                            [In] DDLock dwFlags, [In] IntPtr hEvent );
        [PreserveSig]
        DDError ReleaseDC( [In] IntPtr hDC );
        [PreserveSig]
        DDError Restore();
        [PreserveSig]
        DDError SetClipper( [In, MarshalAs( UnmanagedType.Interface )] IDirectDrawClipper lpDDClipper );
        [PreserveSig]
        DDError SetColorKey( [In] DDColorKey dwFlags, [In] ref DDCOLORKEY lpDDColorKey );
        [PreserveSig]
        DDError SetOverlayPosition( [In] int lX, [In] int lY );
        /// <summary>
        /// Barred like AddOverlayDirtyRect and kept only to hold its vtable slot.
        /// </summary>
        [PreserveSig, Obsolete( "Not supported in mobile DirectDraw", true )]
        DDError SetPalette( [In, MarshalAs( UnmanagedType.Interface )] IDirectDrawPalette lpDDPalette );
        [PreserveSig]
        DDError Unlock( [In] RECT lpRect );
        [PreserveSig]
        DDError UpdateOverlay( [In] RECT lpSrcRect,
                                [In, MarshalAs( UnmanagedType.Interface )] IDirectDrawSurface lpDDDestSurface,
                                [In] RECT lpDestRect, [In] DDOverlay dwFlags,
                                [In] ref DDOVERLAYFX lpDDOverlayFx );
        [PreserveSig]
        DDError UpdateOverlayZOrder( [In] DDOverlayZ dwFlags,
                                        [In, MarshalAs( UnmanagedType.Interface )] IDirectDrawSurface lpDDSReference );

        /// <summary>
        /// Declared as an out parameter, so the owning interface is handed back to the caller.
        /// </summary>
        [PreserveSig]
        DDError GetDDInterface( [MarshalAs( UnmanagedType.Interface )] out IDirectDraw lplpDD );
        [PreserveSig]
        DDError AlphaBlt( [In] RECT lpDestRect,
            [In, MarshalAs( UnmanagedType.Interface )] IDirectDrawSurface lpDDSrcSurface,
            [In] RECT lpSrcRect, [In] DDAlphaBlit dwFlags, [In] DDALPHABLTFX lpDDAlphaBltFX );
    }
}
