/*
 * Exposes the user32 SendMessage function through P/Invoke so callers can send a window message
 * with integer parameters to a window handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Calrato.Japan.Windows.AcControls
{
	/// <summary>
	/// Win32API呼び出しのユーティリティクラス。<br/>
	/// WindowsOS以外では呼び出さないでください。
	/// </summary>
	public static class AcWinAPIUtils
	{
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd, int msg,
			int wParam, int lParam);
	}
}
