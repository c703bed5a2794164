using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Calrato.Japan.Windows.AcControls
{
	/// <summary>
	/// Shell関連の様々なユーティリティを提供する静的クラス
	/// </summary>
	public static class AcShellUtils
	{
		#region フペンデスクトップ上でファイルを削除
		[DllImport("Shell32.dll", CharSet = CharSet.Unicode)]
		public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

		/// <summary>
		/// ushort matches the 16-bit native flags field.
		/// </summary>
		public enum FOFlags : ushort
		{
			FOF_MULTIDESTFILES         = 0x0001,
			FOF_CONFIRMMOUSE           = 0x0002,
			FOF_SILENT                 = 0x0004,  // don't create progress/report
			FOF_RENAMEONCOLLISION      = 0x0008,
			FOF_NOCONFIRMATION         = 0x0010,  // Don't prompt the user.
			FOF_WANTMAPPINGHANDLE      = 0x0020,  // Fill in SHFILEOPSTRUCT.hNameMappings
			FOF_ALLOWUNDO              = 0x0040,
			FOF_FILESONLY              = 0x0080,  // on *.*, do only files
			FOF_SIMPLEPROGRESS         = 0x0100,  // means don't show names of files
			FOF_NOCONFIRMMKDIR         = 0x0200,  // don't confirm making any needed dirs
			FOF_NOERRORUI              = 0x0400,  // don't put up error UI
			FOF_NOCOPYSECURITYATTRIBS  = 0x0800,  // dont copy NT file Security Attributes
			FOF_NORECURSION            = 0x1000,  // don't recurse into directories.
			FOF_NO_CONNECTED_ELEMENTS  = 0x2000,  // don't operate on connected file elements.
			FOF_WANTNUKEWARNING        = 0x4000,  // during delete operation, warn if nuking instead of recycling (partially overrides FOF_NOCONFIRMATION)
			FOF_NORECURSEREPARSE       = 0x8000,  // treat reparse points as objects not containers
		}
		public enum FOFunc : uint
		{
			FO_MOVE = 0x0001,
			FO_COPY = 0x0002,
			FO_DELETE = 0x0003,
			FO_RENAME = 0x0004,
		}
		
		/// <summary>
		/// Field order and types follow the native structure layout that marshaling relies on. bool
		/// marshals as a 4-byte BOOL.
		/// </summary>
		public struct SHFILEOPSTRUCT
		{
			public IntPtr hwnd;
			public FOFunc wFunc;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pFrom;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pTo;
			public FOFlags fFlags;
			public bool fAnyOperationsAborted;
			public IntPtr hNameMappings;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpszProgressTitle;
		}
		
		/// <summary>
		/// ゴミ箱に削除します
		/// </summary>
		public static void DeleteRecycleTo(Form parent, List<string> deletePaths)
		{
			var paths = string.Empty;
			// Each path ends in '\0', and string marshaling adds one more terminator, giving the
			// "\0\0" list end the shell expects.
			deletePaths.ForEach(dp => paths += dp + '\0');
			
			SHFILEOPSTRUCT fileop = new SHFILEOPSTRUCT();
			// Owner window for any confirmation or progress dialogs, so parent must not be null.
			fileop.hwnd = parent.Handle;
			fileop.wFunc = FOFunc.FO_DELETE;
			fileop.pFrom = paths;//削除対象（削除するファイルは \0 区切り。最後に \0\0 ）
			fileop.pTo = null;
			// FOF_ALLOWUNDO sends the files to the recycle bin instead of removing them outright.
			// Without FOF_NOCONFIRMATION the shell may still prompt.
			fileop.fFlags = FOFlags.FOF_ALLOWUNDO;
			fileop.fAnyOperationsAborted = false;
			fileop.hNameMappings = IntPtr.Zero;
			fileop.lpszProgressTitle = null;
			
			SHFileOperation(ref fileop);
		}
		#endregion
		
		#region 最近使ったファイルへの登録
		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]  
		public static extern void SHAddToRecentDocs(ShellAddToRecentDocsFlags flag, [MarshalAs(UnmanagedType.LPWStr)]string path);  
		public enum ShellAddToRecentDocsFlags : int  
		{  
			SHARD_PIDL = 0x00000001,  
			SHARD_PATHA = 0x00000002,  
			SHARD_PATHW = 0x00000003,  
		} 
		
		
		/// <summary>
		/// ShellAPIの最近使ったを登録するAPI
		/// unsafeに登録する
		/// </summary>
		[DllImport("shell32.dll")]
	    public static extern void SHAddToRecentDocs(ShellAddToRecentDocsFlags flag, IntPtr pidl);  
	    
	    
	    public static void AddToRecentDocs( string path)  
	    {
	    	// SHARD_PATHW matches the Unicode overload, which passes path as a wide string.
	    	SHAddToRecentDocs(ShellAddToRecentDocsFlags.SHARD_PATHW, path); 
	    }
		#endregion
	}
}
