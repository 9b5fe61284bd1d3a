/*
 * Checks CurveInterpolation.GetInterpolationDatum on y = x^3 sampled at x = 0 to 5 and on a
 * straight line, to nine decimal places.
 */
using Xunit;

namespace Common.Tests
{
    public class CurveInterpolationTests
    {
        [Fact]
        public void QuadraticWindowBelowInsideAndAboveTheTable()
        {
            double[] adX = { 0, 1, 2, 3, 4, 5 };
            double[] adY = { 0, 1, 8, 27, 64, 125 };
            // Each result fits a quadratic through three neighbouring points. At 2.5 the points 2,
            // 3 and 4 give 8 + 19*0.5 + 9*0.5*(-0.5) = 15.25. Below the table the points 0, 1 and
            // 2 give 5 at -1, and above it the points 3, 4 and 5 give 210 at 6.
            Assert.Equal(5.0, CurveInterpolation.GetInterpolationDatum(adX, adY, -1), 9);
            Assert.Equal(15.25, CurveInterpolation.GetInterpolationDatum(adX, adY, 2.5), 9);
            Assert.Equal(210.0, CurveInterpolation.GetInterpolationDatum(adX, adY, 6), 9);
        }

        [Fact]
        public void TwoPointsAreLinear()
        {
            // With two points the result lies on the line through them, y = 2x, so 2.5 gives 5.
            Assert.Equal(5.0, CurveInterpolation.GetInterpolationDatum(new double[] { 0, 10 }, new double[] { 0, 20 }, 2.5), 9);
        }
    }
}
