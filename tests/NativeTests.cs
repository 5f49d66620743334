/*
 * Checks that NativeSlot and NativeHandle copy a four-byte value from a source and then clear it
 * to zero.
 */
using Xunit;

namespace PelneVex.Tests
{
    public unsafe class NativeTests
    {
        [Fact]
        public void NativeSlotCopiesThenReleases()
        {
            int source = 0x12345678, slot = 0;
            // Casting an int's address lets that int serve as the slot's memory.
            ATL.NativeSlot.CopyFrom((ATL.NativeSlot*)&slot, (ATL.NativeSlot*)&source);
            Assert.Equal(source, slot);
            ATL.NativeSlot.Release((ATL.NativeSlot*)&slot);
            Assert.Equal(0, slot);
        }

        [Fact]
        public void NativeHandleAssignsThenReleases()
        {
            int source = 0x12345678, handle = 0;
            NativeTemplates.NativeHandle.Assign((NativeTemplates.NativeHandle*)&handle, (NativeTemplates.NativeHandle*)&source);
            Assert.Equal(source, handle);
            NativeTemplates.NativeHandle.Release((NativeTemplates.NativeHandle*)&handle);
            Assert.Equal(0, handle);
        }
    }
}
