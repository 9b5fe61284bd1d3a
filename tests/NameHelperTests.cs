/*
 * Checks NameHelper's naming rules. It cuts long names to eight characters, gives the same short
 * name for a repeated input, skips names already taken or noted, and numbers generated stream,
 * equipment and energy-stream names.
 */
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// NameHelper is static, so each test resets it first.
    /// </summary>
    public class NameHelperTests
    {
        [Fact]
        public void NamesForTheTargetSimulator()
        {
            NameHelper.Reset();
            // A name over eight characters is cut so that the kept letters plus a number make
            // eight, while FEED is returned as given.
            Assert.Equal("FEEDSTR0", NameHelper.ConvertName("FEEDSTREAM1", true));
            Assert.Equal("FEED", NameHelper.ConvertName("FEED", true));
            // Generated names start with S for true and E for false. A suffix such as A adds A_
            // before the number, and energy streams use Q- with their own count.
            Assert.Equal("S0", NameHelper.CreateName(true));
            Assert.Equal("EA_0", NameHelper.CreateName(false, "A"));
            Assert.Equal("Q-0", NameHelper.CreateEnergyStreamName());
            Assert.Equal("Q-1", NameHelper.CreateEnergyStreamName());
        }

        [Fact]
        public void OnlyNamesLongerThanEightAreCutAndKept()
        {
            NameHelper.Reset();
            Assert.Equal("FEEDSTRM", NameHelper.ConvertName("FEEDSTRM", true));
            Assert.Equal("FEEDSTR0", NameHelper.ConvertName("FEEDSTREAM1", true));
            Assert.Equal("FEEDSTR1", NameHelper.ConvertName("FEEDSTREAM2", true));
            // A repeated long name gives back its first short name, whichever flag is passed.
            Assert.Equal("FEEDSTR0", NameHelper.ConvertName("FEEDSTREAM1", true));
            Assert.Equal("FEEDSTR0", NameHelper.ConvertName("FEEDSTREAM1", false));

            NameHelper.Reset();
            // The expected names fit one count shared by conversions. ABCDEF10 takes 0 and the
            // nine PRODUCT names take 1 to 9. ABCDEFPROD then gets 10, which leaves room for six
            // letters, but ABCDEF10 is taken, so it moves on to ABCDEF11.
            Assert.Equal("ABCDEF10", NameHelper.ConvertName("ABCDEF1FEED", true));
            for (int i = 1; i < 10; i++)
            {
                NameHelper.ConvertName("PRODUCT" + i + "X", true);
            }
            Assert.Equal("ABCDEF11", NameHelper.ConvertName("ABCDEFPROD", true));
        }

        [Fact]
        public void NotedNamesAreNotGenerated()
        {
            NameHelper.Reset();
            // Noted names count as taken, so both conversion and generation skip to the next
            // number.
            NameHelper.NotesName("FEEDSTR0", true);
            NameHelper.NotesName("S0", true);
            NameHelper.NotesName("E0", false);
            Assert.Equal("FEEDSTR1", NameHelper.ConvertName("FEEDSTREAM1", true));
            Assert.Equal("S1", NameHelper.CreateName(true));
            Assert.Equal("E1", NameHelper.CreateName(false));
        }

        [Fact]
        public void ResetStartsNumberingAgain()
        {
            NameHelper.Reset();
            NameHelper.ConvertName("FEEDSTREAM1", true);
            NameHelper.CreateName(true, "A");
            NameHelper.CreateEnergyStreamName();
            NameHelper.Reset();
            // After Reset, earlier names and counts are forgotten and numbering starts at 0 again.
            Assert.Equal("FEEDSTR0", NameHelper.ConvertName("FEEDSTREAM2", true));
            Assert.Equal("SA_0", NameHelper.CreateName(true, "A"));
            Assert.Equal("Q-0", NameHelper.CreateEnergyStreamName());
        }
    }
}
