/*
 * Wraps Win32 user, shell and GDI calls and starts the editor executables as child processes from
 * the program's code base directory. The launch methods build a space-separated key=value argument
 * string with the file name quoted. They either hand it to ShellExecute without waiting, or block
 * on Process.WaitForExit and return the exit code. For unified handler conversion, a named pipe
 * server is opened before the child starts, and a callback thread passes each status line it reads
 * to Unified.ProgressUpdate until the launcher raises a stop flag and waits on an event the
 * callback sets as it ends. Other helpers read screen DPI and printer hard margins and send a
 * string to another window with WM_COPYDATA.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.IO.Pipes;
using System.Threading;
using SapsCommonResources;

namespace SimMan
{
	//-------------
	// Win32 APIs
	//-------------

	public class Win32 
	{
		public const int HANDLERNAME = 1235;
		/// <summary>
		/// Windows message id of WM_COPYDATA, used by sendInfoToProcess.
		/// </summary>
		public const int WM_COPYDATA = 0x4A;
		/// <summary>
		/// Set by statusUpdate's finally block when the pipe callback ends; set to null at the
		/// start of each unified conversion call and recreated only when a pipe is opened.
		/// </summary>
		static EventWaitHandle updateThreadStopped;

		//--------------------
		// 	DllImport Methods
		//--------------------
		[DllImport("User32.dll")]
		public static extern int FindWindow( 
			string lpClassName, 
			string lpWindowName );

		[DllImport("User32.dll")]
		public static extern int OpenIcon(
			int hWnd);

		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		unsafe public static extern int SendMessage( 
			int hWnd,                    // handle to destination window
			uint Msg,                    // message
			int wParam,                  // first message parameter
			ref COPYDATASTRUCT lParam // second message parameter
			);

		[DllImport("User32.Dll")]
		unsafe public static extern int PostMessage(
			int hWnd,      
			int msg, 
			int wParam, 
			int lParam);

		[DllImport("user32.dll")]
		public static extern uint RegisterWindowMessage(
			string lpString
			);

		[DllImport("User32.dll")]
		public static extern int SetForegroundWindow(
			int hWnd 
			);

		[DllImport("User32.dll")]
		unsafe public static extern int GetWindowText(
			int hWnd,
			System.Text.StringBuilder s,
			int nMaxCount);

		[DllImport("User32.dll")]
		public static extern int GetWindowTextLength(
			int hwnd);

		[DllImport("user32.dll")]
		public static extern int GetDesktopWindow();

		[DllImport("user32")]
		unsafe public static extern int IsWindow(
			int hwnd
			);

		[DllImport("User32.dll")]
		public static extern bool MessageBeep(
			uint Sound
			);

		/// <summary>
		/// Sound values for MessageBeep.
		/// </summary>
		public static uint MB_OK = 0;
		public static uint MB_ICONHAND = 0x00000010;
		public static uint MB_ICONQUESTION = 0x00000020;
		public static uint MB_ICONEXCLAMATION = 0x00000030;
		public static uint MB_ICONASTERISK = 0x00000040;
		public static uint SIMPLE_BEEP = 0xFFFFFFFF;

		public static uint SW_SHOWNORMAL = 1;
		/// <summary>
		/// ShellExecute returns a value greater than 32 on success; startHandler treats any result
		/// at or below this as a failed start.
		/// </summary>
		public static uint SHELL_EXECUTE_SUCCESS_IF_LARGER_THAN_ME = 32;

		[DllImport("Shell32.dll", CharSet=CharSet.Auto)]
		unsafe public static extern uint ShellExecute(
			int hwnd,
			string operation,
			string file,
			string parameters,
			string directory,
			uint showCmd
			);

		[DllImport("User32.dll")]
		public static extern int GetWindowDC(int hWnd);

		[DllImport("User32.dll")]
		public static extern int ReleaseDC(int hwnd, int hdc);

		[DllImport("GDI32.dll")]
		public static extern int GetDeviceCaps(int hdc, int capindex);

		/// <summary>
		/// Returns the horizontal logical pixels per inch of the desktop DC and releases the DC
		/// afterwards; if GetWindowDC returns -1 the query is skipped and -1 is returned.
		/// </summary>
		public static int GetScreenDPI()
		{
			int hdc = GetWindowDC(GetDesktopWindow());
			int hr = -1;
			if (hdc != -1)
			{
				hr = GetDeviceCaps(hdc, LOGPIXELSX);
				ReleaseDC(GetDesktopWindow(), hdc);
			}
			return hr;
		}

		/// <summary>
		/// Capability indexes for GetDeviceCaps: getPrinterHardMargins uses the size, physical and
		/// offset entries, and GetScreenDPI uses LOGPIXELSX.
		/// </summary>
		public static short HORZSIZE =  4; /* Horizontal size in millimeters */
		public static short VERTSIZE =  6; /* Vertical size in millimeters */
		public static short HORZRES  =  8; /* Horizontal width in pixels */
		public static short VERTRES  = 10; /* Vertical height in pixels */
		public static short LOGPIXELSX = 88;
		public static short LOGPIXELSY = 90;
		public static short PHYSICALWIDTH = 110; /* Physical Width in device units */
		public static short PHYSICALHEIGHT = 111; /* Physical Height in device units */
		public static short PHYSICALOFFSETX = 112; /* Physical Printable Area x margin */
		public static short PHYSICALOFFSETY = 113; /* Physical Printable Area y margin */

		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[DllImport("User32.dll")]
		public static extern int GetUpdateRect(
			IntPtr hwnd, 
			ref RECT rect, 
			bool erase);

		[DllImport("User32.dll", SetLastError = true)]
		public static extern bool GetWindowRect(
			IntPtr handle,
			ref RECT rect
			);

		/// <summary>
		/// Mirrors the Win32 PAINTSTRUCT field order, with the reserved tail laid out as eight
		/// ints, for passing by ref to BeginPaint and EndPaint.
		/// </summary>
		public struct PAINTSTRUCT
		{
			public IntPtr hdc;
			public int  fErase;
			public RECT rcPaint;
			public int  fRestore;
			public int  fIncUpdate;
			public int  Reserved1;
			public int  Reserved2;
			public int  Reserved3;
			public int  Reserved4;
			public int  Reserved5;
			public int  Reserved6;
			public int  Reserved7;
			public int  Reserved8;
		}

		[DllImport("User32.dll")]
		public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct);

		[DllImport("User32.dll")]
		public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT paintStruct);

		//---------
		// Structs
		//---------


		[StructLayout(LayoutKind.Sequential)]
		public class COPYDATACLASS
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		/// <summary>
		/// Passed by ref to SendMessage as the WM_COPYDATA lParam: dwData carries a caller-chosen
		/// type code, cbData a byte count and lpData a pointer to the data.
		/// </summary>
		public struct COPYDATASTRUCT 
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		} 




		/// <summary>
		/// Polled by statusUpdate between reads; the launcher sets it after the child exits so the
		/// reading loop stops.
		/// </summary>
		private static bool stopUpdateThread = false;


		/// <summary>
		/// Opens EventHandlerEditor.exe on fileName through ShellExecute without waiting for it.
		/// ForceEnglish is always False and runningMode follows RuntimeModeController. A failed
		/// start is reported and logged but not thrown.
		/// </summary>
		public static void startHandler(string fileName)
		{
			string exe_directory = Params.CodeBase;
			string editor_exe_path = exe_directory + "EventHandlerEditor.exe";
			Console.WriteLine("starting Handler Editor. Path: " + editor_exe_path);
			bool forceEnglish = false;
			string param_string = "ForceEnglish=" + forceEnglish.ToString();
			param_string += " HandlerMode=GEN";
			if (RuntimeModeController.IsSimManMode())
				param_string += " runningMode=SimMan";
			else
				param_string += " runningMode=SimBaby";
			// The file name is quoted so a path with spaces stays one argument.
			param_string += " OpenFile=\"" + fileName + "\"";
			param_string += " lang=" + CommandLineArgs.getValueOfArg("lang");
			param_string += " NewuserConvention=" + Params.newUserConvention.ToString();
			uint result = ShellExecute( 0, "open", editor_exe_path, param_string, exe_directory, SW_SHOWNORMAL );
			if (result <= SHELL_EXECUTE_SUCCESS_IF_LARGER_THAN_ME)
			{
				Params.dbPriOut("Unable to open EventHandlerEditor.exe", 1);
				// log it, too
				Params.log(System.DateTime.Now.ToString() + " (Win32.cs) startHandler(string, string):  Unable to start EventHandler.exe at location \"" + editor_exe_path + "\"");
			}
		}

		/// <summary>
		/// Runs ScenarioEditor.exe in convertMode=CONVERT on fileName and blocks until it exits,
		/// returning its exit code; if Process.Start throws, the failure is logged and -1 is
		/// returned.
		/// </summary>
		public static int startEditorAndWaitForConversion(string fileName)
		{
			int exitCode = -1;
            string exe_directory = Params.CodeBase;
			string editor_exe_path = exe_directory + "ScenarioEditor.exe";
			Console.WriteLine("starting Handler Editor. Path: " + editor_exe_path);
			string param_string = "ForceEnglish=" + false.ToString();
			param_string += " convertMode=CONVERT";
			param_string += " OpenFile=\"" + fileName + "\"";
			param_string += " lang=" + CommandLineArgs.getValueOfArg("lang");
			ProcessStartInfo fileToOpen = new ProcessStartInfo();
            fileToOpen.FileName = editor_exe_path;
            fileToOpen.Arguments = param_string;
			fileToOpen.WorkingDirectory = exe_directory;
			fileToOpen.UseShellExecute = false;
			try
			{
				Process proc = Process.Start(fileToOpen);
				proc.WaitForExit();
				exitCode = proc.ExitCode;
				proc.Close();
			}
			catch (Exception)
			{
				Params.dbPriOut("Unable to open ScenarioEditor.exe", 1);
				// log it, too
				Params.log(System.DateTime.Now.ToString() + " (Win32.cs) startEditorAndWaitForConversion(string, string):  Unable to start ScenarioEditor.exe at location \"" + editor_exe_path + "\"");
			}
			return exitCode;
		}

		/// <summary>
		/// Runs a handler conversion through the private overload, with convertConvention always
		/// false. When toUnifiedFormat is set, a status pipe is opened and its connection awaited
		/// asynchronously before the child starts, so the child can connect at any point while it
		/// runs. A patientWeight left as NaN is omitted from the arguments.
		/// </summary>
		public static int startHandlerAndWaitForConversion(string fileName, bool toUnifiedFormat, bool batchMode, bool autoConvert, double patientWeight = Double.NaN)
		{
			updateThreadStopped = null;
			NamedPipeServerStream npss = null;
			IAsyncResult callBackResult = null;
			if (toUnifiedFormat)
			{
				// The pipe name must match the one the child connects to. The pipe is asynchronous
				// so that BeginWaitForConnection can be used. Mono's pipes off Windows have no message
				// mode; the status is read line by line, which byte mode carries as well.
				npss = new NamedPipeServerStream("HandlerConversionStatusPipe", 
					PipeDirection.In, 10, Environment.OSVersion.Platform == PlatformID.Win32NT ? PipeTransmissionMode.Message : PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
				stopUpdateThread = false;
				updateThreadStopped = new EventWaitHandle(false, EventResetMode.AutoReset);
				// statusUpdate runs on a thread pool thread once the child connects and receives
				// the pipe through AsyncState.
				callBackResult = npss.BeginWaitForConnection(new AsyncCallback(statusUpdate), npss);
			}
			int result = startHandlerAndWaitForConversion(fileName, false, toUnifiedFormat, batchMode, autoConvert, patientWeight);
			if (callBackResult != null)
			{
				// If the child never connected, disposing the pipe ends the pending wait; any
				// exception the callback then hits is swallowed, and its finally block still sets
				// updateThreadStopped.
				if (!callBackResult.IsCompleted)
					npss.Dispose();
				stopUpdateThread = true;
				// Waits at most 200 ms; because the read loop sleeps 100 ms per pass, this
				// normally lets it notice the flag, and the result is returned either way.
				updateThreadStopped.WaitOne(200);  // This is used as a latch to make sure that the thread catch finalization finish before the code move on
			}
			return result;
		}

		/// <summary>
		/// Completes the pipe connection, then reads lines until stopUpdateThread is set, passing
		/// each non-empty line on as a ConversionStatus progress update. ReadLine returns null once
		/// the child closes its end, so from then on the loop only sleeps until stopped. Disposing
		/// the reader closes the pipe; every exception is swallowed and the event is always set on
		/// the way out.
		/// </summary>
		private static void statusUpdate(IAsyncResult result)
		{
			try
			{
				((NamedPipeServerStream)result.AsyncState).EndWaitForConnection(result);
				using (StreamReader sr = new StreamReader((NamedPipeServerStream)result.AsyncState))
				{
					while (!stopUpdateThread)
					{
						string msg = sr.ReadLine();
						if (!string.IsNullOrEmpty(msg))
							Unified.ProgressUpdate(msg, (int)ProgressUpdateType.ConversionStatus);
						Thread.Sleep(100);
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				updateThreadStopped.Set();
			}
		}

		/// <summary>
		/// Builds the EventHandlerEditor.exe arguments and blocks until the child exits, returning
		/// its exit code, or -1 if it could not start. HandlerMode is UNIFIED if toUnifiedFormat is
		/// set, else CONVERTCONVENTION if convertConvention is set, else CONVERT.
		/// </summary>
		private static int startHandlerAndWaitForConversion(string fileName, bool convertConvention, bool toUnifiedFormat, bool batchMode, bool autoConvert, double patientWeight)
		{
			// The progress text uses the file name without directory or extension.
			Unified.ProgressUpdate(String.Format("Converting Handler '{0}'", Path.GetFileNameWithoutExtension(fileName)),(int)ProgressUpdateType.SubProcess);
			int exitCode = -1;
			string exe_directory = Params.CodeBase;
			string editor_exe_path = exe_directory + "EventHandlerEditor.exe";
			Console.WriteLine("starting Handler Editor. Path: " + editor_exe_path);
			string param_string = "ForceEnglish=" + false.ToString();
			if (toUnifiedFormat)
				param_string += " HandlerMode=UNIFIED";
			else if (convertConvention)
				param_string += " HandlerMode=CONVERTCONVENTION";
			else
				param_string += " HandlerMode=CONVERT";
			if (batchMode)
				param_string += " batchMode=true";
			if (RuntimeModeController.IsSimManMode())
				param_string += " runningMode=SimMan";
			else
				param_string += " runningMode=SimBaby";
			param_string += " OpenFile=\"" + fileName + "\"";
			param_string += " lang=" + CommandLineArgs.getValueOfArg("lang");
			if (!Double.IsNaN(patientWeight))
			{
				// A fixed '.' decimal separator keeps the value the same in every culture, so 72.5
				// is passed as patientWeight=72.5 even where the current culture writes 72,5.
				NumberFormatInfo nfi = new NumberFormatInfo();
				nfi.NumberDecimalSeparator = ".";
				param_string += " patientWeight=" + patientWeight.ToString(nfi);
			}
			if (autoConvert)
				param_string += " autoConvert=true";
			ProcessStartInfo fileToOpen = new ProcessStartInfo();
			fileToOpen.FileName = editor_exe_path;
			fileToOpen.Arguments = param_string;
			fileToOpen.WorkingDirectory = exe_directory;
			fileToOpen.UseShellExecute = false;
			try
			{
				Process proc = Process.Start(fileToOpen);
				proc.WaitForExit();
				exitCode = proc.ExitCode;
				proc.Close();
			}
			catch (Exception)
			{
				Params.dbPriOut("Unable to open EventHandlerEditor.exe", 1);
				// log it, too
				Params.log(System.DateTime.Now.ToString() + " (Win32.cs) startHandlerAndWaitForConversion(string, string):  Unable to start EventHandler.exe at location \"" + editor_exe_path + "\"");
			}
			return (exitCode);
		}

		/// <summary>
		/// Sends info to targetWindowHandle as WM_COPYDATA with type in dwData. The sender passed
		/// in wParam is this program's window, found by ScenEdit.windowTitle. The string is copied
		/// to unmanaged memory with StringToCoTaskMemAuto, and since SendMessage returns only after
		/// the target has handled the message, the buffer is freed right after.
		/// </summary>
		public static void sendInfoToProcess(string info, int targetWindowHandle, int type)
		{
			string sendstr= info.ToString();
			COPYDATASTRUCT cd;
			cd = new COPYDATASTRUCT();
			cd.dwData = (IntPtr)type;
			cd.cbData = sendstr.Length * 3;
			IntPtr ptrData = Marshal.StringToCoTaskMemAuto(info);
			cd.lpData = ptrData;
			// find my own handle
			int sourceWindow = FindWindow(null, ScenEdit.windowTitle);
			// send message
			SendMessage(targetWindowHandle, (uint)WM_COPYDATA, sourceWindow, ref cd);
			
			Marshal.FreeCoTaskMem(ptrData);
		}

		/// <summary>
		/// Reads the printer's physical offsets, its printable size in millimetres and its physical
		/// size from the Graphics DC, and returns the four unprintable margins in hundredths of an
		/// inch. Right and bottom are what remains of the full page after the left or top offset
		/// and the printable area. For example, at 600 dpi an offset of 100, a HORZSIZE of 203 mm
		/// and a physical width of 5100 give left 16.7 and right 850 - 16.7 - 799.2 = 34.1.
		/// </summary>
		public static void getPrinterHardMargins(out float left, out float top, 
			out float right, out float bottom, Graphics _gfx)
			// see section 11.4 of http://msdn2.microsoft.com/en-us/library/ms969442.aspx
			// and http://msdn2.microsoft.com/en-us/library/ms969427.aspx#unmng_margins
		{
			System.IntPtr dc = _gfx.GetHdc();
			
			int hardmarginX = Win32.GetDeviceCaps(dc.ToInt32(), Win32.PHYSICALOFFSETX);
			int hardmarginY = Win32.GetDeviceCaps(dc.ToInt32(), Win32.PHYSICALOFFSETY);

			int printSpaceX_mm = Win32.GetDeviceCaps(dc.ToInt32(), Win32.HORZSIZE);
			int printSpaceY_mm = Win32.GetDeviceCaps(dc.ToInt32(), Win32.VERTSIZE);

			int totalX_pixels = Win32.GetDeviceCaps(dc.ToInt32(), Win32.PHYSICALWIDTH );
			int totalY_pixels = Win32.GetDeviceCaps(dc.ToInt32(), Win32.PHYSICALHEIGHT  );

			// The HDC is released before DpiX and DpiY are read, because a Graphics whose HDC is
			// held cannot be used.
			_gfx.ReleaseHdc(dc);

			left = ((float)hardmarginX / _gfx.DpiX) * 100f;
			top = ((float)hardmarginY / _gfx.DpiY) * 100f;
			// Dividing millimetres by 0.254 gives hundredths of an inch, since one inch is 25.4
			// mm.
			right = ((float)totalX_pixels / _gfx.DpiX) * 100f 
				- left - printSpaceX_mm / 0.254f;
			bottom = ((float)totalY_pixels / _gfx.DpiY) * 100f 
				- top - printSpaceY_mm / 0.254f;
		}
	}

}
