/*
 * Estimates y at x0 from sampled points by Lagrange interpolation. GetInterpolationDatum picks
 * three neighbouring samples and hands them to LagrangeInterpolation as a quadratic. With exactly
 * two samples it draws a straight line through them, and with fewer it logs a warning and returns
 * 0.0.
 */
namespace Common
{
    public static class CurveInterpolation
    {
        public static double GetInterpolationDatum(double[] ExperimentalX, double[] ExperimentalY, double x0)
        {
            double[] x = new double[3];
            double[] y = new double[3];
            // The window tests compare x0 with X[2] and X[len-3], so they pick neighbours of x0
            // only when X is ascending, and ExperimentalY needs an entry at every X index used.
            // Example with X={0,1,2,3,4,5}: x0=1.5 takes X[0..2], x0=4.5 takes X[3..5], and an x0
            // outside the range extrapolates from the end window.
            if (ExperimentalX.Length > 2)
            {
                if (x0 <= ExperimentalX[2])
                {
                    for (int i = 0; i <= 2; i++)
                    {
                        x[i] = ExperimentalX[i];
                        y[i] = ExperimentalY[i];
                    }
                }
                else if (x0 >= ExperimentalX[ExperimentalX.Length - 3])
                {
                    for (int j = 0; j <= 2; j++)
                    {
                        x[j] = ExperimentalX[ExperimentalX.Length - 3 + j];
                        y[j] = ExperimentalY[ExperimentalX.Length - 3 + j];
                    }
                }
                else
                {
                    // Take the last index whose X is not above x0. Here X[2] < x0 < X[len-3], so
                    // start + 2 stays inside the array. Example: X={0,1,2,3,4,5} with x0=2.5 gives
                    // start=2 and the window X[2..4].
                    int start = 0;
                    for (int k = 0; k <= ExperimentalX.Length - 1; k++)
                    {
                        if (x0 >= ExperimentalX[k])
                        {
                            start = k;
                        }
                    }
                    for (int l = 0; l <= 2; l++)
                    {
                        x[l] = ExperimentalX[start + l];
                        y[l] = ExperimentalY[start + l];
                    }
                }
                return LagrangeInterpolation(x, y, x0, 2);
            }
            if (ExperimentalX.Length == 2)
            {
                return LagrangeInterpolation(ExperimentalX, ExperimentalY, x0, 1);
            }
            DebugPrint.OutputDebugString(DebugLevel.BuildHYSYSObject, WarningLevel.Warning, "No Enough Points To Interpolate");
            return 0.0;
        }

        /// <summary>
        /// Sums y[j] times the basis product over x[0..order], so each array needs order+1 entries.
        /// Example x={0,1,2}, y={0,1,4}, x0=1.5: the terms -0.125, 0.75 and 0.375 give 2.25. Two
        /// equal x values divide by zero, which gives infinity or NaN, not an exception.
        /// </summary>
        public static double LagrangeInterpolation(double[] x, double[] y, double x0, int order)
        {
            double sum = 0.0;
            for (int j = 0; j <= order; j++)
            {
                double term = 1.0;
                for (int i = 0; i <= order; i++)
                {
                    if (j != i)
                    {
                        term = term * (x0 - x[i]) / (x[j] - x[i]);
                    }
                }
                sum += y[j] * term;
            }
            return sum;
        }
    }
}
