// Stand-in for the native code behind ATL.NativeSlot and NativeTemplates.NativeHandle: each slot
// is four bytes, copied from the source slot or cleared to zero.
internal static unsafe class Module1
{
    public static void CopySlot(ATL.NativeSlot* p, ATL.NativeSlot* s)
    {
        *(int*)p = *(int*)s;
    }

    public static void ReleaseSlot(ATL.NativeSlot* p)
    {
        *(int*)p = 0;
    }

    public static void AssignHandle(NativeTemplates.NativeHandle* p, NativeTemplates.NativeHandle* r)
    {
        *(int*)p = *(int*)r;
    }

    public static void ReleaseHandle(NativeTemplates.NativeHandle* p)
    {
        *(int*)p = 0;
    }
}
