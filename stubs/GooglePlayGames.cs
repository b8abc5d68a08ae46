// Stands in for the Google Play Games plugin's native pieces that GetCaptureCapabilitiesResponse
// calls; not the plugin. A capture-capabilities response is native memory laid out as:
//   offset 0:            the status, an int (CommonErrorStatus.ResponseStatus);
//   offset IntPtr.Size:  a pointer to the video capabilities, zero for none.
// Disposing a response frees that memory with Marshal.FreeHGlobal.
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.Cwrapper
{
    public static class CommonErrorStatus
    {
        // Above zero for success, zero and below for failure.
        public enum ResponseStatus
        {
            Valid = 1,
            Failed = 0,
            InternalError = -1,
            Timeout = -2
        }
    }

    public static class VideoManager
    {
        // For the host and tests, as the native side: a new response in the layout above.
        public static IntPtr NewCaptureCapabilitiesResponse(CommonErrorStatus.ResponseStatus status, IntPtr capabilities)
        {
            IntPtr response = Marshal.AllocHGlobal(2 * IntPtr.Size);
            Marshal.WriteInt32(response, (int)status);
            Marshal.WriteIntPtr(response, IntPtr.Size, capabilities);
            return response;
        }

        public static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self)
        {
            return (CommonErrorStatus.ResponseStatus)Marshal.ReadInt32(self.Handle);
        }

        public static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self)
        {
            return Marshal.ReadIntPtr(self.Handle, IntPtr.Size);
        }

        public static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self)
        {
            Marshal.FreeHGlobal(self.Handle);
        }
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    // Holds a native handle; Dispose releases it through the subclass once, and never again.
    public abstract class BaseReferenceHolder : IDisposable
    {
        IntPtr selfPointer;

        protected BaseReferenceHolder(IntPtr pointer)
        {
            selfPointer = pointer;
        }

        protected HandleRef SelfPtr() => new HandleRef(this, selfPointer);

        protected abstract void CallDispose(HandleRef selfPointer);

        public void Dispose()
        {
            if (selfPointer != IntPtr.Zero)
            {
                CallDispose(SelfPtr());
                selfPointer = IntPtr.Zero;
            }
        }
    }

    public class NativeVideoCapabilities
    {
        public readonly IntPtr pointer;

        NativeVideoCapabilities(IntPtr pointer)
        {
            this.pointer = pointer;
        }

        // No wrapper for a zero pointer.
        public static NativeVideoCapabilities FromPointer(IntPtr pointer)
        {
            return pointer == IntPtr.Zero ? null : new NativeVideoCapabilities(pointer);
        }
    }
}
