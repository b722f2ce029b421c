using System;

/// <summary>
/// The native helpers behind BtEdition, MRecipient and ATL.NativeValue: each copies the native
/// bytes of one instance into another, or releases (clears) one.
/// </summary>
internal static unsafe class Module1
{
    internal static void xz(BtEdition* pThis, BtEdition* _that_ref)
    {
        Copy(pThis, _that_ref, sizeof(BtEdition));
    }

    internal static void ya(BtEdition* pThis)
    {
        Clear(pThis, sizeof(BtEdition));
    }

    internal static void abb(MRecipient* pThis, MRecipient* _that_ref)
    {
        Copy(pThis, _that_ref, sizeof(MRecipient));
    }

    internal static void abc(MRecipient* pThis)
    {
        Clear(pThis, sizeof(MRecipient));
    }

    internal static void xm(ATL.NativeValue* pThis, ATL.NativeValue* _that_ref)
    {
        Copy(pThis, _that_ref, sizeof(ATL.NativeValue));
    }

    internal static void xn(ATL.NativeValue* pThis)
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
