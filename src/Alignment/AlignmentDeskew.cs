using System;
using Rendario.Types;

namespace Rendario.AppliedMath.Alignment
{
   /// <summary>
   /// Calculates deskew angles between aligned and base coordinates.
   /// A single pair of points is snapped to the nearest horizontal or vertical direction (see SnapDirections);
   /// two pairs of alignment points give the angle between the aligned and the base coordinate systems.
   /// </summary>
   public static class AlignmentDeskew
    {
        #region constants
        /// <summary>
        /// Same threshold as the matrix singularity test; it rejects only exactly zero or subnormal
        /// deltas.
        /// </summary>
        private const double MinimumVectorMagnitudeRequirement = 4.940656e-318;
        #endregion
        #region enumerates
        public enum SnapDirections
        {
            Horizontal = 1,
            Vertical = 2
        }
        #endregion
        #region public methods

        public static double CalculateAngle(PointD first, PointD second)
        {
            SnapDirections dir;
            return CalculateAngle(first, second, out dir);
        }

        /// <summary>
        /// Method calculates deskew angle using one pair of alignment points.
        /// The method accepts two points and calculates the angle between the line through them and the nearest horizontal or vertical axis.
        /// </summary>
        /// <param name="first">First point in alignment pair.</param>
        /// <param name="second">Second point in alignment pair.</param>
        /// <param name="snapDir">The axis direction the line was snapped to.</param>
        /// <returns> The deskew angle in degrees. </returns>
        public static double CalculateAngle(PointD first, PointD second, out SnapDirections snapDir)
        {            
            first.AssertRange();
            second.AssertRange();
            PointD delta = second - first;
            double rawDeskewAngle = ConvertUnit.DegreeFromRadian(Math.Atan2(delta.Y, delta.X));
            // Rounds the angle to the nearest multiple of 90; after normalising to -180..180 the
            // result is -2..2, and ±1 means vertical.
            int xAxisProximity = Convert.ToInt32(Normalize.AngleTo180(rawDeskewAngle) / 90.0);
            snapDir = Math.Abs(xAxisProximity) == 1 ? SnapDirections.Vertical : SnapDirections.Horizontal;
            // Example: a line at 30 degrees snaps to 0 and returns -30; at 100 degrees it snaps to
            // 90 and returns -10.
            return (xAxisProximity * 90.0) - rawDeskewAngle;
        }
        /// <summary>
        /// A Method determines angle measured from specified two pairs of alignment and base points.
        /// The method calculates the angle between base and aligned coordinate systems.
        /// </summary>
        /// <param name="first">First Alignment pair of aligned and base point cooordinates.</param>
        /// <param name="second">Second Alignment pair of aligned and base point cooordinates.</param>
        /// <returns>Double value - the calculated angle. </returns>
        public static double CalculateAngle(AlignmentPair first, AlignmentPair second)
        {
            first.AssertRange();
            second.AssertRange();
            PointD alignedDelta = second.AlignedCoordinates - first.AlignedCoordinates;
            PointD baseDelta = second.BaseCoordinates - first.BaseCoordinates;
            AssertMinimumDistance(alignedDelta);
            AssertMinimumDistance(baseDelta);
            // The raw difference of two Atan2 values is not normalised and can lie between -360
            // and 360 degrees.
            return ConvertUnit.DegreeFromRadian(Math.Atan2(alignedDelta.Y, alignedDelta.X) - Math.Atan2(baseDelta.Y, baseDelta.X));
        }

        /// <summary>
        /// A Method which determines angle measured between two the specified vectors aligned and base.
        /// </summary>
        /// <param name="a">First vector representing the difference between two points.</param>
        /// <param name="b">Second vector representing the difference between two points.</param>
        /// <returns>Returns double representing calculated angle in degree.</returns>
        public static double CalculateAngleBetweenTwoVectors(PointD a, PointD b)
        {
            AssertMinimumDistance(a);
            AssertMinimumDistance(b);
            double angleA = Math.Atan2(a.Y, a.X);
            double angleB = Math.Atan2(b.Y, b.X);
            double rawAngle = angleB - angleA;
            double deskew = ConvertUnit.DegreeFromRadian(rawAngle);
            // Folds the difference into -180..180; example 270 becomes -90.
            for (; deskew > 180.0; deskew -= (2.0 * 180.0)) { ;}
            for (; deskew < -180.0; deskew += (2.0 * 180.0)) { ;}
            return deskew;
        }
        #endregion
        #region private methods
        /// <summary>
        /// Ensures that a delta vector is long enough for calculating a deskew angle.
        /// </summary>
        /// <param name="delta">The difference between two points.</param>
        private static void AssertMinimumDistance(PointD delta)
        {
            if (Math.Sqrt(delta.Square) < MinimumVectorMagnitudeRequirement)
            {
                throw new InvalidAlignmentOperationException(string.Format("Internal error. The alignment points for calculating the deskew angle are too close. The point delta is {0}",
                    delta));
            }
        }
      #endregion
    }//class
}//namespace
