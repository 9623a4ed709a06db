using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text;

namespace com.welbetix.win32
{
	/// <summary>
	/// WinCE also had some 'interesting' naming differences so I've called them GD instead of GDI
	/// The M3G implementation requires no interface with GD - but you might want to know how to link into GD32* and PSDK_WCE*
	/// If you're going for the full PSDK GD - you will also need additional marshalling information.
	/// Note that in C#, you can also do direct calls to the native C/C++ that the OS comes with based
	/// on reading Microsoft's header files.
	/// 
	/// To call the native language - go to Third Party in the object browser and expand the list. Find coredll and right click on it
	/// Select Add Reference. You will then use the library namespace [system.runtime.interopservices] to link in the library
	/// </summary>
	public class WM
	{
		#region Constants
		/// <summary>
		/// Use default
		/// </summary>
		public const int CW_USEDEFAULT = unchecked(-2147483648);
		#endregion
		#region DLL Imports

		private WM()
		{
		}

		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="RegisterClass"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="lpWndClass">An instance of the <see cref="WNDCLASS"/> structure</param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="RegisterClassW", SetLastError=true)]public static extern ushort RegisterClass([In] ref WNDCLASS lpWndClass);
		
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="DefWindowProc"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd">Window Handle</param>
		/// <param name="Msg">Window Message</param>
		/// <param name="wParam">WParam value for the <see cref="WM_CREATE"/> message</param>
		/// <param name="lParam">LParam value for the <see cref="WM_CREATE"/> message</param>
		/// <returns></returns>		
		[DllImport("coredll", EntryPoint="DefWindowProcW", SetLastError=true)]public static extern uint DefWindowProc(IntPtr hWnd, WindowMessage Msg, uint wParam, uint lParam);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CreateWindowEx"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="dwExStyle">Window style</param>
		/// <param name="lpClassName">class the window is based on</param>
		/// <param name="lpWindowName">window text</param>
		/// <param name="dwStyle">Window style</param>
		/// <param name="x">x position</param>
		/// <param name="y">y position</param>
		/// <param name="nWidth">window width</param>
		/// <param name="nHeight">window height</param>
		/// <param name="hWndParent">parent window or null</param>
		/// <param name="hMenu">menu window or null</param>
		/// <param name="hInstance">aplication instance</param>
		/// <param name="lpParam">system defined param (Win32) not used (WinCE)</param>
		/// <returns>The window handle (or null if failed)</returns>
		[DllImport("coredll", EntryPoint="CreateWindowExW", SetLastError=true)]public static extern IntPtr CreateWindowEx(WindowExStyles dwExStyle, string lpClassName, string lpWindowName, WindowStyle dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, uint lpParam);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetWindowText"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd">Window Handle</param>
		/// <param name="lpString">a value for returning the result</param>
		/// <param name="nMaxCount">the maximum number of characters to return</param>
		/// <returns>The length of the string returned</returns>
		[DllImport("coredll", EntryPoint="GetWindowTextW", SetLastError=true)]public static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetWindowText"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd">Window Handle</param>
		/// <param name="lpString">the value to set the window text</param>
		/// <returns>True if successful</returns>
		[DllImport("coredll", EntryPoint="SetWindowTextW", SetLastError=true)]public static extern bool SetWindowText(IntPtr hWnd, string lpString);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetClientRect"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd">Window Handle</param>
		/// <param name="lpRect">The <see cref="RECT"/> structure to return the values</param>
		/// <returns>True if successful</returns>
		[DllImport("coredll", EntryPoint="GetClientRect", SetLastError=true)]public static extern bool GetClientRect(IntPtr hWnd, [In, Out] RECT lpRect);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetWindowRect"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd">Window Handle</param>
		/// <param name="lpRect">The <see cref="RECT"/> structure to return the values</param>
		/// <returns>True if successful</returns>
		[DllImport("coredll", EntryPoint="GetWindowRect", SetLastError=true)]public static extern bool GetWindowRect(IntPtr hWnd, [In, Out] RECT lpRect);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="IsWindowVisible"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="IsWindowVisible", SetLastError=true)]public static extern bool IsWindowVisible(IntPtr hWnd);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="ShowWindow"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="nCmdShow"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="ShowWindow", SetLastError=true)]public static extern bool ShowWindow(IntPtr hWnd, ShowWindowCommand nCmdShow);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetForegroundWindow"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetForegroundWindow", SetLastError=true)]public static extern IntPtr GetForegroundWindow();
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="InvalidateRect"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd">Window Handle</param>
		/// <param name="lpRect">Rectangle </param>
		/// <param name="bErase"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="InvalidateRect", SetLastError=true)]public static extern bool InvalidateRect(IntPtr hWnd, [In] RECT lpRect, bool bErase);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="ValidateRect"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd">Window Handle</param>
		/// <param name="lpRect">Rectangle as an instance of the <see cref="RECT"/> structure</param>		
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="ValidateRect", SetLastError=true)]public static extern bool ValidateRect(IntPtr hWnd, RECT lpRect);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="UpdateWindow"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd">Window Handle</param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="UpdateWindow", SetLastError=true)]public static extern bool UpdateWindow(IntPtr hWnd);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="BeginPaint"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hwnd">Window Handle</param>
		/// <param name="lpPaint"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="BeginPaint", SetLastError=true)]public static extern IntPtr BeginPaint(IntPtr hwnd, ref PAINTSTRUCT lpPaint);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="EndPaint"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd">Window Handle</param>
		/// <param name="lpPaint"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="EndPaint", SetLastError=true)]public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CreateSolidBrush"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="crColor"></param>
		/// <returns></returns>
		
		[DllImport("coredll", EntryPoint="CreateSolidBrush", SetLastError=true)]public static extern IntPtr CreateSolidBrush(int crColor);
		
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="DeleteObject"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hObject"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="DeleteObject", SetLastError=true)]public static extern bool DeleteObject(IntPtr hObject);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SelectObject"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		///	<param name="hdc">Device Handle or object (GD)</param>
		/// <param name="hgdiobj"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SelectObject", SetLastError=true)]public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="FillRect"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hDC"></param>
		/// <param name="lprc"><see cref="RECT"/></param>
		/// <param name="hbr"><see cref="IntPtr"/></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="FillRect", SetLastError=true)]public static extern int FillRect(IntPtr hDC, [In] RECT lprc, [In] IntPtr hbr);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SelectClipRgn"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		///	<param name="hdc">Device Handle or object (GD)</param>
		/// <param name="hrgn"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SelectClipRgn", SetLastError=true)]public static extern RegionResult SelectClipRgn(IntPtr hdc, IntPtr hrgn);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetClipRgn"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		///	<param name="hdc">Device Handle or object (GD)</param>
		/// <param name="hrgn"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetClipRgn", SetLastError=true)]public static extern int GetClipRgn(IntPtr hdc, IntPtr hrgn);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetRgnBox"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hrgn"><see cref="IntPtr"/></param>
		/// <param name="lprc"><see cref="RECT"/></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetRgnBox", SetLastError=true)]public static extern RegionResult GetRgnBox(IntPtr hrgn, [In, Out] RECT lprc);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CreateRectRgn"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="nLeftRect"></param>
		/// <param name="nTopRect"></param>
		/// <param name="nRightRect"></param>
		/// <param name="nBottomRect"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="CreateRectRgn", SetLastError=true)]public static extern IntPtr CreateRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CombineRgn"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hrgnDest"><see cref="IntPtr"/></param>
		/// <param name="hrgnSrc1"><see cref="IntPtr"/></param>
		/// <param name="hrgnSrc2"><see cref="IntPtr"/></param>
		/// <param name="fnCombineMode"><see cref="RegionCombineMode"/></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="CombineRgn", SetLastError=true)]public static extern RegionResult CombineRgn(IntPtr hrgnDest, IntPtr hrgnSrc1, IntPtr hrgnSrc2, RegionCombineMode fnCombineMode);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CreateRectRgnIndirect"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="lprc"><see cref="RECT"/></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="CreateRectRgnIndirect", SetLastError=true)]public static extern IntPtr CreateRectRgnIndirect([In] RECT lprc);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="Rectangle"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="nLeftRect"></param>
		/// <param name="nTopRect"></param>
		/// <param name="nRightRect"></param>
		/// <param name="nBottomRect"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="Rectangle", SetLastError=true)]public static extern bool Rectangle(IntPtr hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CreatePen"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="fnPenStyle"></param>
		/// <param name="nWidth"></param>
		/// <param name="crColor"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="CreatePen", SetLastError=true)]public static extern IntPtr CreatePen(PenStyle fnPenStyle, int nWidth, int crColor);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="LineTo"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="nXEnd"></param>
		/// <param name="nYEnd"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="LineTo", SetLastError=true)]public static extern bool LineTo(IntPtr hdc, int nXEnd, int nYEnd);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="MoveToEx"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="lpPoint"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="MoveToEx", SetLastError=true)]public static extern bool MoveToEx(IntPtr hdc, int X, int Y, POINT lpPoint);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetPixel"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="crColor"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetPixel", SetLastError=true)]public static extern int SetPixel(IntPtr hdc, int X, int Y, int crColor);
		[DllImport("coredll", EntryPoint="GetPixel", SetLastError=true)]public static extern int GetPixel(IntPtr hdc, int X, int Y);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="Polygon"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="lpPoints"></param>
		/// <param name="nCount"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="Polygon", SetLastError=true)]public static extern bool Polygon(IntPtr hdc, sPOINT[] lpPoints, int nCount);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetNearestColor"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="crColor"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetNearestColor", SetLastError=true)]public static extern int GetNearestColor(IntPtr hdc, int crColor);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetStockObject"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="fnObject"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetStockObject", SetLastError=true)]public static extern IntPtr GetStockObject(StockObject fnObject);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="AdjustWindowRectEx"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="lpRect"></param>
		/// <param name="dwStyle"></param>
		/// <param name="bMenu"></param>
		/// <param name="dwExStyle"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="AdjustWindowRectEx", SetLastError=true)]public static extern bool AdjustWindowRectEx([In, Out] RECT lpRect, WindowStyle dwStyle, bool bMenu, WindowExStyles dwExStyle);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetCursor"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hCursor"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetCursor", SetLastError=true)]public static extern IntPtr SetCursor(IntPtr hCursor);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CreateFontIndirect"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="lplf"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="CreateFontIndirectW", SetLastError=true)]public static extern IntPtr CreateFontIndirect(ref LOGFONT lplf);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="DestroyWindow"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="DestroyWindow", SetLastError=true)]public static extern bool DestroyWindow(IntPtr hWnd);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetTextColor"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="crColor"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetTextColor", SetLastError=true)]public static extern int SetTextColor(IntPtr hdc, int crColor);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetTextAlign"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="fmode"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetTextAlign", SetLastError=true)]public static extern uint SetTextAlign(IntPtr hdc, TextAlignment fmode);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetDC"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetDC", SetLastError=true)]public static extern IntPtr GetDC(IntPtr hWnd);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="ReleaseDC"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="hDC"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="ReleaseDC", SetLastError=true)]public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetCharWidth32"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="iFirstChar"></param>
		/// <param name="iLastChar"></param>
		/// <param name="lpBuffer"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetCharWidth32", SetLastError=true)]public static extern bool GetCharWidth32(IntPtr hdc, uint iFirstChar, uint iLastChar, int[] lpBuffer);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetTextExtentExPoint"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="lpszStr"></param>
		/// <param name="cchString"></param>
		/// <param name="nMaxExtent"></param>
		/// <param name="lpnFit"></param>
		/// <param name="alpDx"></param>
		/// <param name="lpSize"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetTextExtentExPointW", SetLastError=true)]public static extern bool GetTextExtentExPoint(IntPtr hdc, String lpszStr, int cchString, int nMaxExtent, [In, Out]  Int32[] lpnFit, [In, Out]  Int32[] alpDx, POINT lpSize);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetTextExtentPoint"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="lpString"></param>
		/// <param name="cbString"></param>
		/// <param name="lpSize"></param>
		/// <returns></returns>
		public static bool GetTextExtentPoint(IntPtr hdc, string lpString, int cbString, POINT lpSize)
		{
			// Asks GetTextExtentExPoint for the size only. nMaxExtent 0 with null lpnFit and alpDx
			// requests no fit count and no per-character offsets. The native call writes the width
			// and height of the first cbString characters into lpSize. cbString counts UTF-16
			// characters, so passing lpString.Length measures the whole string. On false, the
			// cause is available from Marshal.GetLastWin32Error.
			return  GetTextExtentExPoint(hdc, lpString, cbString, 0, null, null, lpSize);
		}
		
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetTextMetrics"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="lptm"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetTextMetricsW", SetLastError=true)]public static extern bool GetTextMetrics(IntPtr hdc, ref TEXTMETRIC lptm);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="ExtTextOut"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="fuOptions"></param>
		/// <param name="lprc"></param>
		/// <param name="lpString"></param>
		/// <param name="cbCount"></param>
		/// <param name="lpDx"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="ExtTextOutW", SetLastError=true)]public static extern bool ExtTextOut(IntPtr hdc, int X, int Y, ExtTextOutOptions fuOptions, RECT lprc, String lpString, int cbCount, [MarshalAs(UnmanagedType.LPArray)] int[] lpDx);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="PostMessage"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="Msg"></param>
		/// <param name="wParam"></param>
		/// <param name="lParam"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="PostMessageW", SetLastError=true)]public static extern bool PostMessage(IntPtr hWnd, WindowMessage Msg, uint wParam, uint lParam);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SendMessage"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="Msg"></param>
		/// <param name="wParam"></param>
		/// <param name="lParam"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SendMessageW", SetLastError=true)]public static extern bool SendMessage(IntPtr hWnd, WindowMessage Msg, uint wParam, uint lParam);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CreateCompatibleDC"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="CreateCompatibleDC", SetLastError=true)]public static extern IntPtr CreateCompatibleDC(IntPtr hdc);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="DeleteDC"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="DeleteDC", SetLastError=true)]public static extern bool DeleteDC(IntPtr hdc);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CreateDIBSection"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="pbmi"></param>
		/// <param name="iUsage"></param>
		/// <param name="ppvBits"></param>
		/// <param name="hSection"></param>
		/// <param name="dwOffset"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="CreateDIBSection", SetLastError=true)]public static extern IntPtr CreateDIBSection(IntPtr hdc, ref DIBITMAPINFO pbmi, DIBColors iUsage, out IntPtr ppvBits, IntPtr hSection, uint dwOffset);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="TransparentImage"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdcDest">Device Handle or object (GD)</param>
		/// <param name="DstX"></param>
		/// <param name="DstY"></param>
		/// <param name="DstCx"></param>
		/// <param name="DstCy"></param>
		/// <param name="hSrc">Device Handle or object (GD)</param>
		/// <param name="SrcX"></param>
		/// <param name="SrcY"></param>
		/// <param name="SrcCx"></param>
		/// <param name="SrcCy"></param>
		/// <param name="TransparentColor"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="TransparentImage", SetLastError=true)]public static extern bool TransparentImage(IntPtr hdcDest, int DstX, int DstY, int DstCx, int DstCy,				
																					IntPtr hSrc,  int SrcX, int SrcY, int SrcCx,  int SrcCy,	int TransparentColor);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="PostQuitMessage"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="nExitCode"></param>
		[DllImport("coredll", EntryPoint="PostQuitMessage", SetLastError=true)]public static extern void PostQuitMessage(int nExitCode);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="CreateCompatibleBitmap"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="nWidth"></param>
		/// <param name="nHeight"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="CreateCompatibleBitmap", SetLastError=true)]public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="BitBlt"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdcDest">Device Handle or object (GD)</param>
		/// <param name="nXDest"></param>
		/// <param name="nYDest"></param>
		/// <param name="nWidth"></param>
		/// <param name="nHeight"></param>
		/// <param name="hdcSrc">Device Handle or object (GD)</param>
		/// <param name="nXSrc"></param>
		/// <param name="nYSrc"></param>
		/// <param name="dwRop"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="BitBlt", SetLastError=true)]public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, RasterOperation dwRop);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetObject"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hgdiobj">Device Handle or object (GD)</param>
		/// <param name="cbBuffer"></param>
		/// <param name="lpvObject"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetObjectW", SetLastError=true)]public static extern int GetBitmapObject(IntPtr hgdiobj, int cbBuffer, ref DIBITMAPINFO lpvObject);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="StretchBlt"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdcDest">Device Handle or object (GD)</param>
		/// <param name="nXOriginDest"></param>
		/// <param name="nYOriginDest"></param>
		/// <param name="nWidthDest"></param>
		/// <param name="nHeightDest"></param>
		/// <param name="hdcSrc">Device Handle or object (GD)</param>
		/// <param name="nXOriginSrc"></param>
		/// <param name="nYOriginSrc"></param>
		/// <param name="nWidthSrc"></param>
		/// <param name="nHeightSrc"></param>
		/// <param name="dwRop"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="StretchBlt", SetLastError=true)]public static extern bool StretchBlt(IntPtr hdcDest, int nXOriginDest, int nYOriginDest, int nWidthDest, int nHeightDest, IntPtr hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, RasterOperation dwRop);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="StretchDIBits"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="XDest"></param>
		/// <param name="YDest"></param>
		/// <param name="nDestWidth"></param>
		/// <param name="nDestHeight"></param>
		/// <param name="XSrc"></param>
		/// <param name="YSrc"></param>
		/// <param name="nSrcWidth"></param>
		/// <param name="nSrcHeight"></param>
		/// <param name="lpBits"></param>
		/// <param name="lpBitsInfo"></param>
		/// <param name="iUsage"></param>
		/// <param name="dwRop"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="StretchDIBits", SetLastError=true)]public static extern bool StretchDIBits(IntPtr hdc, int XDest, int YDest, int nDestWidth, int nDestHeight, int XSrc, int YSrc ,int nSrcWidth, int nSrcHeight,  IntPtr lpBits, ref DIBITMAPINFO lpBitsInfo, DIBColors iUsage, RasterOperation dwRop);
		/// <summary>
		/// Exported by the shell helper library. <seealso cref="SHSipPreference"/>
		/// </summary>
		/// <remarks>see <seealso cref="aygshell"/></remarks>
		/// <param name="hwnd"></param>
		/// <param name="st"></param>
		/// <returns></returns>
		[DllImport("aygshell", EntryPoint="SHSipPreference", SetLastError=true)]public static extern bool SHSipPreference(IntPtr hwnd, SIPState st);
		 
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetWindowPos"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="hWndInsertAfter"></param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="cx"></param>
		/// <param name="cy"></param>
		/// <param name="uFlags"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetWindowPos", SetLastError=true)]public static extern bool SetWindowPos(IntPtr hWnd, SWPInsertAfter hWndInsertAfter, int X, int Y, int cx, int cy, SWPFlags uFlags);
		
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetWindowPos"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="hWndInsertAfter"></param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="cx"></param>
		/// <param name="cy"></param>
		/// <param name="uFlags"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetWindowPos", SetLastError=true)]public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SWPFlags uFlags);

		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetBkMode"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hdc">Device Handle or object (GD)</param>
		/// <param name="iBkMode"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetBkMode", SetLastError=true)]public static extern int SetBkMode(IntPtr hdc, BackgroundMode iBkMode);
		
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="MoveWindow"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="nWidth"></param>
		/// <param name="nHeight"></param>
		/// <param name="bRepaint"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="MoveWindow", SetLastError=true)]public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
		
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="UnregisterClass"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="lpClassName"></param>
		/// <param name="hInstance"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="UnregisterClassW", SetLastError=true)]public static extern bool UnregisterClass(string lpClassName, IntPtr hInstance);

		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="FindWindow"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="lpClassName"></param>
		/// <param name="lpWindowName"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="FindWindowW", SetLastError=true)]public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
		
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="LoadIcon"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hInstance"></param>
		/// <param name="lpIconName"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="LoadIconW", SetLastError=true)]public static extern IntPtr LoadIcon(IntPtr hInstance, string lpIconName);

		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetWindowLong"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetWindowLongW", SetLastError=true)]public static extern int GetWindowLong(IntPtr hWnd, Int32 nIndex);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="GetWindowLong"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="GetWindowLongW", SetLastError=true)]public static extern int GetWindowLong(IntPtr hWnd, WindowLong nIndex);
			
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetActiveWindow"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetActiveWindow", SetLastError=true)]public static extern IntPtr SetActiveWindow(IntPtr hWnd);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetForegroundWindow"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetForegroundWindow", SetLastError=true)]public static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="SetCapture"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="SetCapture", SetLastError=true)]public static extern IntPtr SetCapture(IntPtr hWnd);
		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="ReleaseCapture"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="ReleaseCapture", SetLastError=true)]public static extern bool ReleaseCapture();

		/// <summary>
		/// Loaded implicitly and exists since WinCE 1.0. <seealso cref="EnableWindow"/>
		/// </summary>
		/// <remarks>see <seealso cref="coredll"/></remarks>
		/// <param name="hWnd"></param>
		/// <param name="bEnable"></param>
		/// <returns></returns>
		[DllImport("coredll", EntryPoint="EnableWindow", SetLastError=true)]public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
	}	
#endregion	
}
