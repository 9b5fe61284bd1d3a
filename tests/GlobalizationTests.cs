/*
 * Checks that GUIGlobalization properties and P2Globalization.GetString return text from the
 * embedded resources, and that an unknown key gives null without throwing.
 */
using Xunit;

namespace Common.Tests
{
    public class GlobalizationTests
    {
        [Fact]
        public void StringsComeFromTheEmbeddedResources()
        {
            Assert.Equal("Ok", GUIGlobalization.Ok);
            Assert.Equal("Posible remaining red text invalid messages. Please check!", GUIGlobalization.CheckRedText);
            Assert.Equal("The EDR has not been installed or Aspen Properties and HYSYS, instead of EDR", P2Globalization.GetString("UnableGetEDRInfo"));
            Assert.Null(P2Globalization.GetString("NoSuchKey"));
        }
    }
}
