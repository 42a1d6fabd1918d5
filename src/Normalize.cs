using System;

namespace Rendario.AppliedMath
{
    /// <summary>
    /// A class used for normalization of data like deskew angles.
    /// </summary>
    public static class Normalize
    {
        /// <summary>
        /// Normalizes an angle in degrees to the range around zero (-180 to 180 degrees).
        /// A tiny amount is subtracted from positive ratios so that values lying exactly on a
        /// rounding boundary are rounded down consistently.
        /// </summary>
        public static double AngleTo180(double angle)
        {
            double x = angle / 360.0;

            // Convert.ToInt32 rounds halves to even, so 0.5 would give 0 but 1.5 gives 2; the
            // offset makes positive halves round down. Example: 540 gives 180, not -180.
            if (x > 0)
            {
                x -= 1E-12;
            }

            int integer = Convert.ToInt32(x);
            // Negative halves are not shifted, so -540 gives -180 while 540 gives 180.
            return angle - (integer * 360.0);
        }
    }
}
