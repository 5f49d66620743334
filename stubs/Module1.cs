// Stand-in for the native code behind ATL.NativeSlot and NativeTemplates.NativeHandle: each slot
// is four bytes, copied from the source slot or cleared to zero.
internal static unsafe class Module1
{
    public static void ahl(ATL.NativeSlot* p, ATL.NativeSlot* s)
    {
        *(int*)p = *(int*)s;
    }

    public static void aho(ATL.NativeSlot* p)
    {
        *(int*)p = 0;
    }

    public static void na(NativeTemplates.NativeHandle* p, NativeTemplates.NativeHandle* r)
    {
        *(int*)p = *(int*)r;
    }

    public static void ow(NativeTemplates.NativeHandle* p)
    {
        *(int*)p = 0;
    }
}
