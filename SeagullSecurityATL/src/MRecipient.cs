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
    /// Copies _that_ref into pThis. Both must point at valid instances.
    /// </summary>
    [SpecialName]
    public static unsafe void
        CopyFrom(MRecipient* pThis, MRecipient* _that_ref) =>
        Module1.abb(pThis, _that_ref);

    /// <summary>
    /// Releases what pThis holds. Call it once per instance.
    /// </summary>
    [SpecialName]
    public static unsafe void
        Release(MRecipient* pThis) =>
        Module1.abc(pThis);
}
