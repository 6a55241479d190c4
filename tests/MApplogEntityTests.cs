/*
 * Checks which unit MApplogEntity.GetFileSize picks for a byte count.
 */
using Xunit;

namespace UpdateCore.Tests
{
    public class MApplogEntityTests
    {
        [Fact]
        public void GetFileSizePicksTheUnitByThreshold()
        {
            Assert.Equal("3.00 Gb", MApplogEntity.GetFileSize(3221225472));
            Assert.Equal("1.00 Mb", MApplogEntity.GetFileSize(1048577));
            // Exactly 1048576 bytes still gives Kb, so Mb starts only above that; 0 gives 1 Kb.
            Assert.Equal("1024 Kb", MApplogEntity.GetFileSize(1048576));
            Assert.Equal("1 Kb", MApplogEntity.GetFileSize(0));
        }
    }
}
