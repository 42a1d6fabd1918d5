/*
 * Checks the three alignment classes by how they map between base and aligned coordinates.
 * Alignment3Point is tested as lock pairs are added, refused, replaced and removed,
 * AlignmentCenterDirection from an origin and a rotation, and AlignmentDeskew through its static
 * angle helpers. Each test works its expected points by hand from a known transform and checks
 * both directions of the mapping where it can. The AssertPoint helper is shared with the geometry
 * tests.
 */
using System;
using Rendario.AppliedMath.Alignment;
using Rendario.Types;
using Xunit;

namespace Rendario.AppliedMath.Tests
{
    public class AlignmentTests
    {
        /// <summary>
        /// Compares both coordinates to nine decimal places, so rounding in the inverse transform
        /// passes but a wrong mapping fails; it is internal because GeometryTests calls it too.
        /// </summary>
        internal static void AssertPoint(double x, double y, PointD actual)
        {
            Assert.Equal(x, actual.X, 9);
            Assert.Equal(y, actual.Y, 9);
        }

        /// <summary>
        /// Takes the aligned point first and the base point second, the order the AlignmentPair
        /// constructor uses, so every call below reads Pair(ax, ay, bx, by).
        /// </summary>
        private static AlignmentPair Pair(double alignedX, double alignedY, double baseX, double baseY)
        {
            return new AlignmentPair(new PointD(alignedX, alignedY), new PointD(baseX, baseY));
        }

        #region Alignment3Point

        [Fact]
        public void ThreePairsGiveAGeneralLinearMapBothWays()
        {
            // aligned = [2 1; 0 3] * base + (5, -1)
            Alignment3Point alignment = new Alignment3Point();
            alignment.AddLockPair(Pair(5, -1, 0, 0));
            alignment.AddLockPair(Pair(7, -1, 1, 0));
            alignment.AddLockPair(Pair(6, 2, 0, 1));

            Assert.True(alignment.IsDefined);
            Assert.Equal(3, alignment.NumberOfPoints);
            AssertPoint(7, -1, alignment.TransformToAlignedCoordinates(new PointD(1, 0)));
            // Base (2, 3) gives (2·2 + 1·3, 0·2 + 3·3) + (5, -1) = (12, 8), and the inverse must
            // bring (12, 8) back to (2, 3).
            AssertPoint(12, 8, alignment.TransformToAlignedCoordinates(new PointD(2, 3)));
            AssertPoint(2, 3, alignment.TransformToBaseCoordinates(new PointD(12, 8)));
        }

        [Fact]
        public void OnePairShiftsAndRotatesByTheDefaultDeskew()
        {
            Alignment3Point alignment = new Alignment3Point();
            alignment.AddLockPair(Pair(10, 20, 1, 2));
            AssertPoint(10, 20, alignment.TransformToAlignedCoordinates(new PointD(1, 2)));
            // With one pair the mapping is a pure shift: (3, 5) is (2, 3) away from the base
            // point, so it lands at (10, 20) + (2, 3) = (12, 23).
            AssertPoint(12, 23, alignment.TransformToAlignedCoordinates(new PointD(3, 5)));

            // A default deskew of 90 turns the offset counterclockwise: (2, 2) is (1, 0) from the
            // pair, which turns to (0, 1) and gives (10, 21).
            alignment.DefaultDeskewAngle = 90;
            AssertPoint(10, 20, alignment.TransformToAlignedCoordinates(new PointD(1, 2)));
            AssertPoint(10, 21, alignment.TransformToAlignedCoordinates(new PointD(2, 2)));
            AssertPoint(2, 2, alignment.TransformToBaseCoordinates(new PointD(10, 21)));
        }

        [Fact]
        public void TwoPairsGiveRotationAndUniformScaleUnaffectedByTheDefaultDeskew()
        {
            // aligned = 2 * rotation(90) * base + (1, 1)
            Alignment3Point alignment = new Alignment3Point();
            alignment.AddLockPair(Pair(1, 1, 0, 0));
            alignment.AddLockPair(Pair(1, 3, 1, 0));
            // Base step (1, 0) becomes aligned step (0, 2), a scale of 2 and a quarter turn, so
            // (0, 1) maps to 2·(-1, 0) + (1, 1) = (-1, 1).
            AssertPoint(1, 3, alignment.TransformToAlignedCoordinates(new PointD(1, 0)));
            AssertPoint(-1, 1, alignment.TransformToAlignedCoordinates(new PointD(0, 1)));

            // Once two pairs fix the rotation, a changed default deskew must leave the mapping as
            // it was.
            alignment.DefaultDeskewAngle = 45;
            AssertPoint(-1, 1, alignment.TransformToAlignedCoordinates(new PointD(0, 1)));
            AssertPoint(0, 1, alignment.TransformToBaseCoordinates(new PointD(-1, 1)));
        }

        [Fact]
        public void RejectedPairsLeaveTheAcceptedAlignment()
        {
            Alignment3Point alignment = new Alignment3Point();
            alignment.AddLockPair(Pair(1, 1, 0, 0));
            // Refused because its base point repeats the first pair's base point (0, 0).
            Assert.Throws<InvalidAlignmentOperationException>(() => alignment.AddLockPair(Pair(5, 5, 0, 0)));
            alignment.AddLockPair(Pair(1, 3, 1, 0));
            // Refused because base (2, 0) lies on the line through the two accepted base points;
            // the count and the mapping stay as they were.
            Assert.Throws<InvalidAlignmentOperationException>(() => alignment.AddLockPair(Pair(1, 5, 2, 0)));
            Assert.Equal(2, alignment.NumberOfPoints);
            AssertPoint(-1, 1, alignment.TransformToAlignedCoordinates(new PointD(0, 1)));

            alignment.AddLockPair(Pair(3, 1, 0, 1));
            // With three pairs already held, a fourth pair is refused.
            Assert.Throws<InvalidAlignmentOperationException>(() => alignment.AddLockPair(Pair(9, 9, 5, 7)));
            Assert.Equal(3, alignment.NumberOfPoints);
            // (0, 1) is the third pair's own base point, so it maps exactly to that pair's aligned
            // point.
            AssertPoint(3, 1, alignment.TransformToAlignedCoordinates(new PointD(0, 1)));
        }

        [Fact]
        public void PairsAreReplacedRemovedAndDeleted()
        {
            Alignment3Point alignment = new Alignment3Point();
            alignment.AddLockPair(Pair(1, 1, 0, 0));
            alignment.AddLockPair(Pair(1, 3, 1, 0));
            // Index 2 is one past the last of two pairs, so replacing it is out of range, as is
            // removing index -1.
            Assert.Throws<ArgumentOutOfRangeException>(() => alignment.ReplaceLockPair(2, Pair(0, 0, 0, 0)));
            Assert.Throws<ArgumentOutOfRangeException>(() => alignment.RemoveLockPair(-1));

            // The new second pair turns base step (1, 0) into aligned step (3, 0), a scale of 3
            // with no turn, so (0, 1) lands at (1, 1) + (0, 3) = (1, 4).
            alignment.ReplaceLockPair(1, Pair(4, 1, 1, 0));
            Assert.Equal(4, alignment.GetLockPair(1).AlignedCoordinates.X);
            AssertPoint(1, 4, alignment.TransformToAlignedCoordinates(new PointD(0, 1)));

            // Only the pair (4, 1) to (1, 0) is left, so the map is a shift and (2, 1) goes to (5,
            // 2).
            alignment.RemoveLockPair(0);
            Assert.Equal(1, alignment.NumberOfPoints);
            AssertPoint(5, 2, alignment.TransformToAlignedCoordinates(new PointD(2, 1)));

            // With no pairs left the alignment is undefined and maps each point to itself.
            alignment.DeleteAllLockPairs();
            Assert.False(alignment.IsDefined);
            AssertPoint(2, 1, alignment.TransformToAlignedCoordinates(new PointD(2, 1)));
        }

        #endregion

        #region AlignmentCenterDirection

        [Fact]
        public void CenterDirectionMapsAroundTheOriginItWasGiven()
        {
            AlignmentCenterDirection alignment = new AlignmentCenterDirection();
            // Base (10, 21) sits (0, 1) from the origin, and turned by 90 degrees that offset
            // becomes (-1, 0); clearing afterwards gives the identity map.
            alignment.SetOrigin(new PointD(10, 20));
            alignment.SetRotation(90);

            Assert.True(alignment.IsDefined);
            AssertPoint(10, 20, alignment.GetOrigin());
            Assert.Equal(90, alignment.GetRotation());
            AssertPoint(-1, 0, alignment.TransformToAlignedCoordinates(new PointD(10, 21)));
            AssertPoint(10, 21, alignment.TransformToBaseCoordinates(new PointD(-1, 0)));

            alignment.ClearAlignment();
            Assert.False(alignment.IsDefined);
            AssertPoint(3, 4, alignment.TransformToAlignedCoordinates(new PointD(3, 4)));
        }

        #endregion

        #region AlignmentDeskew

        [Fact]
        public void OnePairSnapsToTheNearestAxis()
        {
            AlignmentDeskew.SnapDirections direction;
            // (10, 1) is closer to the X axis, so it snaps horizontal, and the angle is
            // -atan(1/10) ≈ -5.7106 degrees, the turn that brings it back onto the axis.
            double angle = AlignmentDeskew.CalculateAngle(new PointD(0, 0), new PointD(10, 1), out direction);
            Assert.Equal(AlignmentDeskew.SnapDirections.Horizontal, direction);
            Assert.Equal(-5.7105931, angle, 6);

            // (1, 10) snaps vertical with the opposite sign; the reversed vector (-10, -1) gives
            // the same horizontal angle, and a NaN coordinate is refused.
            angle = AlignmentDeskew.CalculateAngle(new PointD(0, 0), new PointD(1, 10), out direction);
            Assert.Equal(AlignmentDeskew.SnapDirections.Vertical, direction);
            Assert.Equal(5.7105931, angle, 6);

            Assert.Equal(-5.7105931, AlignmentDeskew.CalculateAngle(new PointD(0, 0), new PointD(-10, -1)), 6);
            Assert.Throws<ArgumentOutOfRangeException>(() => AlignmentDeskew.CalculateAngle(new PointD(double.NaN, 0), new PointD(1, 1)));
        }

        [Fact]
        public void TwoPairsGiveTheAngleBetweenTheFrames()
        {
            // Base step (1, 0) against aligned step (0, 1) gives 90 degrees; two pairs that share
            // an aligned point give a zero aligned step and are refused.
            Assert.Equal(90, AlignmentDeskew.CalculateAngle(Pair(0, 0, 0, 0), Pair(0, 1, 1, 0)), 9);
            Assert.Throws<InvalidAlignmentOperationException>(() => AlignmentDeskew.CalculateAngle(Pair(1, 1, 0, 0), Pair(1, 1, 1, 0)));
        }

        [Fact]
        public void AngleBetweenTwoVectorsIsFoldedInto180()
        {
            // (0, -1) lies at -90 degrees and (-1, 1) at 135, a difference of 225 that folds to
            // -135; swapping the vectors flips the sign, and a zero vector is refused.
            Assert.Equal(-135, AlignmentDeskew.CalculateAngleBetweenTwoVectors(new PointD(0, -1), new PointD(-1, 1)), 9);
            Assert.Equal(135, AlignmentDeskew.CalculateAngleBetweenTwoVectors(new PointD(-1, 1), new PointD(0, -1)), 9);
            Assert.Throws<InvalidAlignmentOperationException>(() => AlignmentDeskew.CalculateAngleBetweenTwoVectors(new PointD(0, 0), new PointD(1, 0)));
        }

        #endregion
    }
}
