using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

/// <summary>
/// Size fixes the native layout at 16 bytes. Its contents are reached only through the native
/// helpers below.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[DebugInfoInPDB]
[NativeCppClass, MiscellaneousBits(64)]
internal struct MRecipient
{
    /// <summary>
    /// Copies source into pThis. Both must point at valid instances.
    /// </summary>
    [SpecialName]
    public static unsafe void
        CopyFrom(MRecipient* pThis, MRecipient* source) =>
        NativeHelpers.CopyMRecipient(pThis, source);

    /// <summary>
    /// Releases what pThis holds. Call it once per instance.
    /// </summary>
    [SpecialName]
    public static unsafe void
        Release(MRecipient* pThis) =>
        NativeHelpers.ReleaseMRecipient(pThis);
}
