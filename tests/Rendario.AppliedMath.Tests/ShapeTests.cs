/*
 * Tests half-circle and quarter-circle geometries: their edge line segments, edge angles,
 * containment checks, rotation of the displacement vector, cloning and text form. At builds length
 * points, AssertPoint compares them to 9 decimal places and is also used by MatrixTests.
 * AssertSameEdges checks that a clone reproduces both edges of its source.
 */
using System;
using Rendario.AppliedMath.Shape;
using Rendario.Common.Quantities;
using Rendario.Common.Quantities.Positioning;
using Xunit;

namespace Rendario.AppliedMath.Tests
{
    public class ShapeTests
    {
        private static Point<Length> At(double x, double y)
        {
            return new Point<Length>(new Length(x), new Length(y));
        }

        internal static void AssertPoint(double x, double y, Point<Length> actual)
        {
            Assert.Equal(x, actual.X.GetValue(), 9);
            Assert.Equal(y, actual.Y.GetValue(), 9);
        }

        /// <summary>
        /// Pairs Edge1 with Edge1 and Edge2 with Edge2 as [expected, actual] arrays, then compares
        /// both endpoints of each pair.
        /// </summary>
        private static void AssertSameEdges(PartialCircleGeometry expected, PartialCircleGeometry actual)
        {
            foreach (LineSegment[] edges in new[] { new[] { expected.Edge1, actual.Edge1 }, new[] { expected.Edge2, actual.Edge2 } })
            {
                AssertPoint(edges[0].P1.X.GetValue(), edges[0].P1.Y.GetValue(), edges[1].P1);
                AssertPoint(edges[0].P2.X.GetValue(), edges[0].P2.Y.GetValue(), edges[1].P2);
            }
        }

        #region HalfCircleGeometry

        [Fact]
        public void HalfCircleEdgesAndAngles()
        {
            // With full size 200 the edges lie on a circle of radius 100 about the origin. A
            // displacement of 50 puts the chord at y=50, where it meets the circle at x =
            // ±sqrt(100² - 50²) = ±sqrt(7500).
            HalfCircleGeometry half = new HalfCircleGeometry(new Length(200), new Length(50), new Angle(0, AngleUnit.Degree));
            AssertPoint(0, 50, half.Edge1.P1);
            AssertPoint(Math.Sqrt(7500), 50, half.Edge1.P2);
            AssertPoint(-Math.Sqrt(7500), 50, half.Edge2.P2);
            // atan2(50, sqrt(7500)) is 30 degrees, and the mirrored end on the other side is at
            // 150 degrees.
            Assert.Equal(30, half.EdgeAngle1.GetValue(AngleUnit.Degree), 9);
            Assert.Equal(150, half.EdgeAngle2.GetValue(AngleUnit.Degree), 9);
            Assert.Equal(180, half.EdgesRotation.GetValue(AngleUnit.Degree));

            HalfCircleGeometry shifted = new HalfCircleGeometry(new Length(200), new Length(10), new Angle(90, AngleUnit.Degree));
            // At 0 degrees the displacement points along +y as (0, 10), and turning it by 90
            // degrees gives (-10, 0).
            AssertPoint(-10, 0, shifted.RotatedDisplacementVector);
            AssertSameEdges(shifted, shifted.Clone());
        }

        [Fact]
        public void HalfCircleContainsPointsOnItsSideOfTheChord()
        {
            HalfCircleGeometry half = new HalfCircleGeometry(new Length(200), new Length(10), new Angle(0, AngleUnit.Degree));
            Assert.True(half.ContainsPoint(At(0, 50)));
            // (30, 10) lies exactly on the chord y=10, and the test counts it as inside.
            Assert.True(half.ContainsPoint(At(30, 10)));
            Assert.False(half.ContainsPoint(At(0, -50)));
            // (0, 120) is on the correct side of the chord, but it is beyond the radius of 100.
            Assert.False(half.ContainsPoint(At(0, 120)));

            HalfCircleGeometry turned = new HalfCircleGeometry(new Length(200), new Length(10), new Angle(90, AngleUnit.Degree));
            // After a 90-degree turn the chord is at x=-10, so the side that counts as inside is
            // negative x.
            Assert.True(turned.ContainsPoint(At(-50, 0)));
            Assert.False(turned.ContainsPoint(At(50, 0)));
            Assert.False(turned.Clone().ContainsPoint(At(50, 0)));
        }

        #endregion

        #region QuarterCircleGeometry

        [Fact]
        public void QuarterCircleContainsPrintsAndClones()
        {
            // Edges start at the displacement (10, 20). Edge1 runs 50 along x to (60, 20), and
            // Edge2 runs 40 along y to (10, 60).
            QuarterCircleGeometry quarter = new QuarterCircleGeometry(new Length(200), At(10, 20), new Angle(0, AngleUnit.Degree), new Size<Length>(new Length(50), new Length(40)));
            Assert.Equal(90, quarter.EdgesRotation.GetValue(AngleUnit.Degree));
            AssertPoint(60, 20, quarter.Edge1.P2);
            AssertPoint(10, 60, quarter.Edge2.P2);

            Assert.True(quarter.ContainsPoint(At(30, 30)));
            // (5, 30) is left of x=10 and (30, 15) is below y=20, so each fails one edge.
            Assert.False(quarter.ContainsPoint(At(5, 30)));
            Assert.False(quarter.ContainsPoint(At(30, 15)));
            // (80, 80) lies about 113 from the origin, outside radius 100, and also beyond both
            // edge ends.
            Assert.False(quarter.ContainsPoint(At(80, 80)));

            // The exact text is pinned. It shows full size, displacement, size and rotation, with
            // lengths in metres and the angle in degrees.
            Assert.Equal("{FullSize: 200 m | DisplacementVector: (10 m, 20 m) | Size: 50 m x 40 m | R: 0 deg | }", quarter.ToString());
            AssertSameEdges(quarter, quarter.Clone());
        }

        [Fact]
        public void TurnedQuarterCircleFollowsItsEdges()
        {
            QuarterCircleGeometry quarter = new QuarterCircleGeometry(new Length(200), At(10, 20), new Angle(90, AngleUnit.Degree), new Size<Length>(new Length(50), new Length(40)));
            // Turning (10, 20) by 90 degrees gives (-20, 10), so the inside region moves to
            // negative x.
            AssertPoint(-20, 10, quarter.RotatedDisplacementVector);
            Assert.True(quarter.ContainsPoint(At(-30, 30)));
            Assert.False(quarter.ContainsPoint(At(30, 30)));
        }

        #endregion
    }
}
