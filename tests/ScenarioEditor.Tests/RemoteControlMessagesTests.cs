/*
 * Checks that the COPYDATASTRUCT used by the remote control messages marshals with cbData at
 * offset IntPtr.Size and lpData at 2 × IntPtr.Size; the native buffer has room for three
 * pointer-sized slots and is freed in finally even when an assert fails.
 */
using System;
using System.Runtime.InteropServices;
using SimMan;
using Xunit;

public class RemoteControlMessagesTests
{
    [Fact]
    public void TheCopyDataOfAMessageHasTheLayoutTheReceivingWindowReads()
    {
        // WM_COPYDATA's receiver reads a pointer-sized dwData, then cbData, then lpData at the next pointer boundary.
        var cds = new RemoteControlMessages.COPYDATASTRUCT();
        cds.cbData = 21;
        cds.lpData = new IntPtr(0x1234);
        IntPtr native = Marshal.AllocHGlobal(3 * IntPtr.Size);
        try
        {
            Marshal.StructureToPtr(cds, native, false);
            Assert.Equal(21, Marshal.ReadInt32(native, IntPtr.Size));
            Assert.Equal(cds.lpData, Marshal.ReadIntPtr(native, 2 * IntPtr.Size));
        }
        finally
        {
            Marshal.FreeHGlobal(native);
        }
    }
}
