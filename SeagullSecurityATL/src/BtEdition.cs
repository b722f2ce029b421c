using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

/// <summary>
/// Size fixes the native layout at 20 bytes. Its contents are reached only through the native
/// helpers below.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
internal struct BtEdition
{
    /// <summary>
    /// Copies source into pThis. Both must point at valid instances.
    /// </summary>
    [SpecialName]
    public static unsafe void
        CopyFrom(BtEdition* pThis, BtEdition* source) =>
        NativeHelpers.CopyBtEdition(pThis, source);

    /// <summary>
    /// Releases what pThis holds. Call it once per instance.
    /// </summary>
    [SpecialName]
    public static unsafe void
        Release(BtEdition* pThis) =>
        NativeHelpers.ReleaseBtEdition(pThis);
}
