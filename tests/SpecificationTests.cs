using Common;
using Xunit;

namespace Common.Tests
{
    public class SpecificationTests
    {
        [Fact]
        public void StreamSpecIsTypedStreamForBothKeywords()
        {
            Specification spec = new Specification("STRM=S1 RATE(M) PLUS STRM=S2 RATE(M) VALUE=10", "FLASH", "F1");
            Assert.Equal(SpecificationType.STREAM, spec.SpecType);
            Assert.Equal("S1", spec.PrimaryID);
            Assert.Equal(Specification.OperatorType.plus, spec.Operator);
            Assert.Equal("S2", spec.ReferenceID);
            Assert.Equal(10.0, spec.Value.Value);

            spec = new Specification("STREAM=S3 TEMP VALUE=100", "FLASH", "F1");
            Assert.Equal(SpecificationType.STREAM, spec.SpecType);
            Assert.Equal("STREAM", spec.PrimaryName);
        }
    }
}
