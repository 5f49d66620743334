/*
 * Gives managed code a four-byte struct for a native handle, whose static assign and release calls
 * forward raw pointers to Module1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;


namespace NativeTemplates
{
	/// Managed view of a native handle type
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	internal struct NativeHandle
	{
		/// <summary>
		/// Nothing here checks either pointer for null before forwarding.
		/// </summary>
		[SpecialName]
		public static unsafe void Assign(
			NativeHandle* p,
			NativeHandle* r)
		{
			Module1.AssignHandle(p, r);
		}

		[SpecialName]
		public static unsafe void Release(
			NativeHandle* p)
		{
			Module1.ReleaseHandle(p);
		}
	}
}
