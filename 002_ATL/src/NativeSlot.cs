/*
 * A four-byte native struct whose copy and release steps are passed, as raw pointers, to Module1
 * helpers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace ATL
{
		[StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
		[DebugInfoInPDB]
		[MiscellaneousBits(64)]
		internal struct NativeSlot
		{
    [SpecialName]
    public static unsafe void CopyFrom(NativeSlot* p, NativeSlot* s)
    {
        // Both pointers go to Module1 unchanged and in the same order.
        Module1.CopySlot(p, s);
    }

    [SpecialName]
    public static unsafe void Release(NativeSlot* p)
    {
        Module1.ReleaseSlot(p);
    }
		}
}
