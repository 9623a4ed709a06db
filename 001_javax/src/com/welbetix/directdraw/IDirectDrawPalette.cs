/*
 * Declares the COM palette interface after its IUnknown slots; PreserveSig returns each HRESULT as
 * a DDError instead of throwing, so callers check every result.
 */
using System;
using System.Runtime.InteropServices;

namespace com.welbetix.directdraw
{
    [ComImport, Guid( "6c14db84-a733-11ce-a521-0020af0be560" ), 
        InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IDirectDrawPalette
    {
        /*** IDirectDrawPalette methods ***/
        [PreserveSig]
        DDError GetCaps( out uint lpdwCaps );
        /// <summary>
        /// lpEntries needs at least dwNumEntries elements, one packed uint per entry.
        /// </summary>
        [PreserveSig]
        DDError GetEntries( [In] uint dwFlags, [In] uint dwBase,
                            [In] uint dwNumEntries,
                            [In, Out] uint[] lpEntries );
        [PreserveSig]
        DDError SetEntries( [In] uint dwFlags, [In] uint dwStartingEntry,
                            [In] uint dwCount,
                            [In, Out] uint[] lpEntries );
    }
}
