using System;

/// <summary>
/// The native helpers behind BtEdition, MRecipient and ATL.NativeValue: each copies the native
/// bytes of one instance into another, or releases (clears) one.
/// </summary>
internal static unsafe class NativeHelpers
{
    internal static void CopyBtEdition(BtEdition* pThis, BtEdition* source)
    {
        Copy(pThis, source, sizeof(BtEdition));
    }

    internal static void ReleaseBtEdition(BtEdition* pThis)
    {
        Clear(pThis, sizeof(BtEdition));
    }

    internal static void CopyMRecipient(MRecipient* pThis, MRecipient* source)
    {
        Copy(pThis, source, sizeof(MRecipient));
    }

    internal static void ReleaseMRecipient(MRecipient* pThis)
    {
        Clear(pThis, sizeof(MRecipient));
    }

    internal static void CopyNativeValue(ATL.NativeValue* pThis, ATL.NativeValue* source)
    {
        Copy(pThis, source, sizeof(ATL.NativeValue));
    }

    internal static void ReleaseNativeValue(ATL.NativeValue* pThis)
    {
        Clear(pThis, sizeof(ATL.NativeValue));
    }

    private static void Copy(void* destination, void* source, int size)
    {
        Buffer.MemoryCopy(source, destination, size, size);
    }

    private static void Clear(void* destination, int size)
    {
        byte* bytes = (byte*)destination;
        for (int i = 0; i < size; i++)
        {
            bytes[i] = 0;
        }
    }
}
