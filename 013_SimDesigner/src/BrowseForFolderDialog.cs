/*
 * Shows the Windows shell folder picker and returns the chosen folder's file system path.
 * BrowseForFolder fills a BROWSEINFO, calls SHBrowseForFolder, converts the returned item ID list
 * with SHGetPathFromIDListW, then frees it with CoTaskMemFree.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SimDesigner
{
    public static class BrowseForFolderDialog
    {
	    /// <summary>
	    /// Passed by reference to SHBrowseForFolder, so the field order must match the native
	    /// structure.
	    /// </summary>
	    private struct BROWSEINFO
	    {
		    public IntPtr hwndOwner;
		    public IntPtr pidlRoot;
		    public string pszDisplayName;
		    public string lpszTitle;
		    public uint ulFlags;
		    public BrowseCallbackProc lpfn;
		    public IntPtr lParam;
		    public int iImage;
	    }

	    private delegate int BrowseCallbackProc(IntPtr hwnd, int msg, IntPtr lp, IntPtr wp);

	    [DllImport("shell32.dll")]
	    private static extern IntPtr SHBrowseForFolder(ref BROWSEINFO lpbi);

	    [DllImport("shell32.dll")]
	    private static extern bool SHGetPathFromIDListW(IntPtr pidl, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder pszPath);

	    [DllImport("ole32.dll")]
	    private static extern void CoTaskMemFree(IntPtr pv);

	    [DllImport("kernel32.dll")]
	    private static extern bool CreateDirectory(string lpPathName, IntPtr lpSecurityAttributes);

	    public static bool BrowseForFolder(string message, out string path) {
		    BROWSEINFO bi = new BROWSEINFO();
		    bi.lpszTitle = message;
		    bi.ulFlags = 0x00000001;
		    const int MAX_PATH = 4096;
		    // Setting Length pads the builder with null characters, giving pszDisplayName 4096
		    // characters.
		    StringBuilder pszDisplayName = new StringBuilder(MAX_PATH);
		    pszDisplayName.Length = MAX_PATH;
		    bi.pszDisplayName = pszDisplayName.ToString();
		    IntPtr selectedFolderPtr = BrowseForFolderDialog.SHBrowseForFolder(ref bi);

		    // a null pointer means the operation was cancelled
		    if (selectedFolderPtr.ToInt64() != 0) {
			    StringBuilder sb = new StringBuilder(MAX_PATH);
			    BrowseForFolderDialog.SHGetPathFromIDListW(selectedFolderPtr, sb);
			    path = sb.ToString();
			    // The pointer is freed only after the path has been copied into sb.
			    BrowseForFolderDialog.CoTaskMemFree(selectedFolderPtr);
		    } else {
			    // Cancel leaves path null and returns false; the true result below follows only a
			    // chosen folder.
			    path = null;
			    return false;
		    }
			return true;
	    }
    }
}
