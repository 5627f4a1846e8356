namespace CommonControls.IOHelper {
	using System;
	using System.Text;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Native Windows API methods are declared here.
	/// </summary>
	public static class NativeMethods {
		/// <summary>
		/// SetWindowPos flag that hides the window.
		/// </summary>
		public const int SWP_HIDEWINDOW = 0x0080;
		/// <summary>
		/// The function returns the NTFS-assigned file name of the specified long file name.
		/// The system uses NTFS file name generation algorithm when creating the new file name.
		/// </summary>
		/// <param name="lpszLongPath">[in] Long file path.</param>
		/// <param name="lpszShortPath">[out] Receives the short path.</param>
		/// <param name="cchBuffer">[in] Size of the buffer, that receives the short path.</param>
		/// <returns>If the function succeeds, the return value is the length of the string 
		/// copied to lpszShortPath, in characters, not including the terminating null character.
		/// If the lpszShortPath buffer is too small to contain the path, the return value is the 
		/// size of the buffer, in characters, required to hold the path.
		/// If the function fails, the return value is zero. For extended error information, call GetLastError.
		/// </returns>
		[DllImport( "kernel32.dll", CharSet = CharSet.Auto, SetLastError = true )]
		private static extern UInt32 GetShortPathName( 
			[MarshalAs( UnmanagedType.LPTStr )] 
			string lpszLongPath, 
			[MarshalAs( UnmanagedType.LPTStr )] 
			StringBuilder lpszShortPath, 
			UInt32 cchBuffer );

		/// <summary>
		/// The SetWindowPos function changes the size, position, and Z order of a child, 
		/// pop-up, or top-level window. These windows are ordered according to their appearance 
		/// on the screen. The topmost window receives the highest rank and is the first window 
		/// in the Z order. 
		/// http://msdn.microsoft.com/en-us/library/ms633545.aspx
		/// </summary>
		/// <param name="hwnd">[in] Handle to the window.</param>
		/// <param name="hWndInsertAfter">[in, optional] Handle to the window to precede the positioned window 
		/// in the Z order. This parameter must be a window handle or one of the following values.
		///  Value				Meaning
		///  <para>
		///  HWND_BOTTOM		Places the window at the bottom of the Z order. 
		///  				If the hWnd parameter identifies a topmost window, the window 
		///  				loses its topmost status and is placed at the bottom of all other windows.
		///  </para>
		///  <para> 
		///  HWND_NOTOPMOST		Places the window above all non-topmost windows (that is, behind all topmost windows). 
		///  				This flag has no effect if the window is already a non-topmost window.
		///  </para>
		///  <para>
		///  HWND_TOP			Places the window at the top of the Z order.
		///  </para>
		///  <para>
		///  HWND_TOPMOST		Places the window above all non-topmost windows. The window maintains its topmost 
		///  				position even when it is deactivated.
		///  </para>
		/// </param>
		/// <param name="x">[in] Specifies the new position of the left side of the window, in client coordinates.</param>
		/// <param name="y">[in] Specifies the new position of the top of the window, in client coordinates.</param>
		/// <param name="cx">[in] Specifies the new width of the window, in pixels.</param>
		/// <param name="cy">[in] Specifies the new height of the window, in pixels.</param>
		/// <param name="wFlags">[in] Specifies the new flags.</param>
		/// <returns>If the function succeeds, the return value is nonzero. If the function fails, the return value is zero. 
		/// To get extended error information, call GetLastError.</returns>
		[DllImport( "user32.dll" )]
        public static extern Int32 SetWindowPos( IntPtr hwnd, IntPtr hWndInsertAfter, Int32 x, Int32 y, Int32 cx, Int32 cy, Int32 wFlags );

		/// <summary>
		/// The function returns the NTFS-assigned short path name for the specified long path name.
		/// The system uses NTFS file name generation algorithm when creating the new file name.
		/// </summary>
		/// <param name="longName">Long file path.</param>
		/// <returns>The short path name.</returns>
		public static string ToShortPathName( string longName ) {
			// Converts a long path to its short form using a fixed 256-character buffer.
			UInt32 shortNameLen;
			StringBuilder buffer;
			
			shortNameLen = 256;
			// Capacity and the size passed to the call must stay equal, or the native side may
			// write past the buffer.
			buffer = new StringBuilder(( Int32 ) shortNameLen);

			// The return value is ignored, so on failure or a path longer than the buffer the
			// result is whatever the buffer holds, not an error.
			GetShortPathName( longName, buffer, shortNameLen );
			return buffer.ToString( );
		}
	}
}
