using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using SimDesigner.Resources;

namespace SimDesigner
{
  /// <summary>
  /// Shows the native save dialog through GetSaveFileName. FileName is the start name, and it is
  /// replaced by lpstrFile after a successful call.
  /// </summary>
  public class Win32SaveFileDialog
  {
    // ====================
    // Helper functions to show the native save dialog from WPF

    private string filter = "";
    public string DefaultExt { get { return defaultExt; } set { defaultExt = value; } }
    public string Filter { get { return filter; } set { filter = value; } }
    public string InitialDirectory { get { return initialDir; } set { initialDir = value; } }
    public string FileName { get { return fileName; } set { fileName = value; } }
    public string Title { get { return title; } set { title = value; } }
    string defaultExt = "";
    string initialDir = "";
    string fileName = "";
    string title = Application.Win32SaveFileDialog_SaveFileAs;


    // ================================================
    // *** Windows Dialog Code ***
    // DO NOT touch anything below unless you understand:
    // + Windows programming
    // + C/C++
    // + C#, P/Invoke
    // + Doh!

    #region WinDlg Interop
    const int OFN_ENABLEHOOK = 0x00000020;	      // Enable hook procedure
    const int OFN_EXPLORER = 0x00080000;          // Enable explorer view
    const int OFN_FILEMUSTEXIST = 0x00001000;     // Must exist
    const int OFN_HIDEREADONLY = 0x00000004;      // Hide (or show) the read-only check box.
    const int OFN_CREATEPROMPT = 0x00002000;      // Create
    const int OFN_NOTESTFILECREATE = 0x00010000;  // Allow creation
    const int OFN_OVERWRITEPROMPT = 0x00000002;
    const int OFN_PATHMUSTEXIST = 0x00000800;     // Path must exist

    /// <summary>
    /// CharSet.Auto makes the strings Unicode and binds the wide entry point on Windows NT
    /// platforms.
    /// </summary>
    [DllImport("Comdlg32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern bool GetSaveFileName([In, Out] ref OPENFILENAME lpofn);

    [DllImport("Comdlg32.dll")]
    private static extern int CommDlgExtendedError();

    // User32.DLL
    [DllImport("user32.dll")]
    static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
    [DllImport("user32.dll")]
    static extern int GetParent(int hWnd);

    const int SWP_NOSIZE = 0x0001;
    const int SWP_NOMOVE = 0x0002;
    const int SWP_NOZORDER = 0x0004;

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern bool SetWindowText(int hWnd, string lpString);

    [DllImport("user32.dll")]
    static extern int SendMessage(int hWnd,         // handle to destination window 
                                       int Msg,     // message 
                                       int wParam,  // first message parameter 
                                       int lParam   // second message parameter 
                                       );
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern int SendMessage(int hWnd,         // handle to destination window 
                                     int Msg,       // message 
                                     int wParam,    // first message parameter 
                                     string lParam  // second message parameter 
                                     );


    const int WM_INITDIALOG = 0x0110;
    const int WM_DESTROY = 0x0002;

    const int WM_SETFONT = 0x0030;
    const int WM_GETFONT = 0x0031;
    const int CBS_DROPDOWNLIST = 0x0003;
    const int CBS_HASSTRINGS = 0x0200;

    const int CB_ADDSTRING = 0x0143;
    const int CB_SETCURSEL = 0x014E;
    const int CB_GETCURSEL = 0x0147;

    const uint WS_VISIBLE = 0x10000000;
    const uint WS_CHILD = 0x40000000;
    const uint WS_TABSTOP = 0x00010000;


    [DllImport("user32.dll")]
    static extern bool DestroyWindow(int hwnd);

    const int CDN_FILEOK = -606;

    const int WM_NOTIFY = 0x004E;

    /// <summary>
    /// Field order and sizes must match the native OPENFILENAME, since the API reads it by offset.
    /// The trailing reserved fields and FlagsEx make up the extended form.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct OPENFILENAME
    {
      public int lStructSize;
      public System.IntPtr hwndOwner;
      public int hInstance;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrFilter;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrCustomFilter;
      public int nMaxCustFilter;
      public int nFilterIndex;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrFile;
      public int nMaxFile;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrFileTitle;
      public int nMaxFileTitle;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrInitialDir;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrTitle;
      public int Flags;
      public short nFileOffset;
      public short nFileExtension;
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpstrDefExt;
      public int lCustData;
      //
      // The following members are only used when the dialog box function
      // receives the WM_INITDIALOG message.
      //
      // where lpfnHook is a pointer to a hook procedure.  This member is ignored unless the Flags member includes 
      // the OFN_ENABLEHOOK flag. 
      //
      // typedef UINT (CALLBACK *LPOFNHOOKPROC) (HWND, UINT, WPARAM, LPARAM);
      //
      public OFNHookProcDelegate lpfnHook;
      /*
      For open file name dialog box, hook procedure returns TRUE to pass the message to the dialog box procedure. 
      To enable the system to process the message, the hook procedure must return FALSE.
      
      For the save file name dialog box, the hook procedure returns TRUE to reject the specified default 
      value for the File Name edit control. To accept the value, the hook procedure must return FALSE.
      
      A hook procedure can't return TRUE in response to a CDN_FILEOK notification. To receive the notification, 
      the hook procedure must send WM_NOTIFY message and lParam with the OFNOTIFY structure.
      */
      [MarshalAs(UnmanagedType.LPTStr)]
      public string lpTemplateName;
      public int pvReserved;
      public int dwReserved;
      public int FlagsEx;
    }

    delegate int OFNHookProcDelegate(int hdlg, int msg, int wParam, int lParam);

    [AllowReversePInvokeCalls]
    int HookProc(int hdlg, int msg, int wParam, int lParam)
    {
      switch (msg)
      {
        case WM_INITDIALOG: // 0x110
          break;

        // WM_DESTROY = 
        // +Fires when dismissed
        case WM_DESTROY: // 0x002
          break;


        case WM_NOTIFY:
          break;
      }

      return 0;
    }

    #endregion




    /// <summary>
    /// The filter "Text|*.txt|All|*.*" becomes null-separated with one extra null appended, so with
    /// the marshaller's own terminator the list ends in the double null the API expects.
    /// </summary>
    [AllowReversePInvokeCalls]
    public  bool ShowDialog()
    {
      var openFilename = new OPENFILENAME();
      // The API checks lStructSize to know which layout it was given, so it is taken from the
      // marshalled size.
      openFilename.lStructSize = Marshal.SizeOf(openFilename);
      // Use null separator instead of '|'
      openFilename.lpstrFilter = filter.Replace('|', '\0') + "\0";

      // Pass output directory in
      // Pad the buffers so the dialog can write longer values back
      openFilename.lpstrInitialDir = initialDir + new string(' ', CBS_HASSTRINGS);
      // Default Filename, we want to return the selected FULL path
      openFilename.lpstrFile = fileName + new string(' ', CBS_HASSTRINGS);
      // nMaxFile is the padded length, 512 characters longer than the name, which tells the dialog
      // how much room lpstrFile has.
      openFilename.nMaxFile = openFilename.lpstrFile.Length;
      // Only the name part goes into the title buffer, so "a\b.txt" gives "b.txt".
      openFilename.lpstrFileTitle = System.IO.Path.GetFileName(fileName) + new string(' ', CBS_HASSTRINGS);
      openFilename.nMaxFileTitle = openFilename.lpstrFileTitle.Length;
      openFilename.lpstrTitle = Title;
      openFilename.lpstrDefExt = defaultExt;
      openFilename.hwndOwner = IntPtr.Zero; // SET YOUR OWN OWNER

      // The folder must exist, the file is not test-created, replacing an existing file asks
      // first, the read-only box is hidden, and the Explorer-style dialog is used.
      openFilename.Flags =  (int)OFN_PATHMUSTEXIST
                           | (int)OFN_NOTESTFILECREATE
                           | (int)OFN_OVERWRITEPROMPT
                           | (int)OFN_HIDEREADONLY
                           | (int)OFN_EXPLORER
                           ;

      // A false return with extended error 0 means the user cancelled. Any nonzero error is a
      // failure and is thrown.
      if (!GetSaveFileName(ref openFilename))
      {
        var err = CommDlgExtendedError();
        if (err != 0)
          throw new Exception("Couldn't show file open dialog - " + err);
        else
          return false;
      }

      // Read back only after success; on cancel or failure fileName keeps its previous value.
      fileName = openFilename.lpstrFile;
      return true;
    }
  }
}
