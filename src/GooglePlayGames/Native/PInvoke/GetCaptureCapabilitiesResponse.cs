/*
 * Wraps a native capture-capabilities response pointer, reading its status and video capabilities
 * through VideoManager calls and releasing it on dispose.
 */
namespace GooglePlayGames.Native.PInvoke
{
    using System;
    using System.Runtime.InteropServices;
    using GooglePlayGames.Native.Cwrapper;

    internal class GetCaptureCapabilitiesResponse : BaseReferenceHolder
    {
        internal GetCaptureCapabilitiesResponse(IntPtr selfPointer)
            : base(selfPointer)
        {
        }

        protected override void CallDispose(HandleRef selfPointer)
        {
            VideoManager.VideoManager_GetCaptureCapabilitiesResponse_Dispose(SelfPtr());
        }

        internal CommonErrorStatus.ResponseStatus GetStatus()
        {
            return VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetStatus(SelfPtr());
        }

        internal bool RequestSucceeded()
        {
            // Any status above zero counts as success; zero and negative statuses are errors.
            return (int) GetStatus() > 0;
        }

        internal NativeVideoCapabilities GetData()
        {
            // Builds a managed capabilities object from the pointer that the native call returns.
            return NativeVideoCapabilities.FromPointer(
                VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(SelfPtr()));
        }

        internal static GetCaptureCapabilitiesResponse FromPointer(IntPtr pointer)
        {
            // A zero pointer yields null rather than a wrapper around nothing, so callers must
            // check for null.
            if (pointer.Equals(IntPtr.Zero))
            {
                return null;
            }
            return new GetCaptureCapabilitiesResponse(pointer);
        }
    }
}
