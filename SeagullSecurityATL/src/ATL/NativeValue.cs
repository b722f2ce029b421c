using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace ATL
{
    /// <summary>
    /// Size fixes the native layout at 4 bytes. The struct has no managed fields, so its contents
    /// are reached only through the native helpers below.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
    internal struct NativeValue
    {
        /// <summary>
        /// Copies the native value from source into pThis. Both pointers must refer to valid
        /// instances.
        /// </summary>
        [SpecialName]
        public static unsafe void
            CopyFrom(NativeValue* pThis, NativeValue* source) =>
            NativeHelpers.CopyNativeValue(pThis, source);

        /// <summary>
        /// Releases what pThis holds. Call it once per instance, and do not use the instance
        /// afterwards.
        /// </summary>
        [SpecialName]
        public static unsafe void
            Release(NativeValue* pThis) =>
            NativeHelpers.ReleaseNativeValue(pThis);
    }
}
