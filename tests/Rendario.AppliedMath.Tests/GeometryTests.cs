/*
 * Checks CenterFinder, the circle, ellipse and disk-in-box routines of ComputationalGeometry, and
 * ConvexHull against figures whose answers can be worked out by hand. The circle fits run in loops
 * to show that the same answer comes back on each call. The ellipse and hull tests use integer
 * points from System.Drawing. Point comparisons reuse AlignmentTests.AssertPoint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rendario.Types;
using Xunit;

namespace Rendario.AppliedMath.Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so this field carries no
        /// state from one test to another.
        /// </summary>
        private readonly ComputationalGeometry _geometry = new ComputationalGeometry();

        #region CenterFinder

        [Fact]
        public void CircleThroughThreePoints()
        {
            PointD center;
            double radius;
            // (3, 4) is 5 away from (0, 0), (6, 0) and (3, 9); three points on one line have no
            // circle and must throw.
            CenterFinder.CalculateCircle(new PointD(0, 0), new PointD(6, 0), new PointD(3, 9), out center, out radius);
            AlignmentTests.AssertPoint(3, 4, center);
            Assert.Equal(5, radius, 9);

            Assert.Throws<InvalidOperationException>(() => CenterFinder.CalculateCircle(new PointD(0, 0), new PointD(1, 1), new PointD(2, 2), out center, out radius));
        }

        #endregion

        #region Minimum enclosing circle and ellipse

        [Fact]
        public void MinimumEnclosingCircleOfATriangleIsTheSameOnEveryCall()
        {
            // The triangle is acute, so its smallest circle is its circumcircle: centre (2, y)
            // with 4 + y² = (3 - y)², giving y = 5/6 and radius √(4 + 25/36) = 13/6.
            List<PointF> points = new List<PointF> { new PointF(0, 0), new PointF(4, 0), new PointF(2, 3) };
            // Ten calls check that the result does not change from one call to the next.
            for (int i = 0; i < 10; i++)
            {
                CircleParameters circle = _geometry.ComputeMinimimEnclosingCircle(points);
                Assert.Equal(2, circle.CenterX, 9);
                Assert.Equal(5.0 / 6.0, circle.CenterY, 9);
                Assert.Equal(13.0 / 6.0, circle.Radius, 9);
            }
        }

        [Fact]
        public void MinimumEnclosingCircleWithHorizontalAndVerticalPairs()
        {
            // The corners of a 4 x 1 rectangle, an inner point and an apex at (2, 3).
            List<PointF> points = new List<PointF> { new PointF(0, 0), new PointF(4, 0), new PointF(0, 1), new PointF(4, 1), new PointF(2, 1), new PointF(2, 3) };
            for (int i = 0; i < 10; i++)
            {
                CircleParameters circle = _geometry.ComputeMinimimEnclosingCircle(points);
                // The extra points all fall inside the triangle's circle, e.g. (0, 1) is √145/6
                // from (2, 5/6), so the radius stays 13/6; the centre itself is not pinned.
                Assert.Equal(13.0 / 6.0, circle.Radius, 9);
                // Each point must lie within the radius, allowing 1E-9 for rounding.
                Assert.All(points, p => Assert.True(Math.Sqrt(Math.Pow(p.X - circle.CenterX, 2) + Math.Pow(p.Y - circle.CenterY, 2)) <= circle.Radius + 1E-9));
            }
        }

        [Fact]
        public void MinimumEnclosingEllipseOfPointsOnAnAxisAlignedEllipse()
        {
            // Points of x²/100 + y²/25 = 1 around (50, 40).
            int[] offsets = { 10, 0, -10, 0, 0, 5, 0, -5, 8, 3, -8, 3, 8, -3, -8, -3, 6, 4, -6, 4, 6, -4, -6, -4 };
            List<Point> points = new List<Point>();
            for (int i = 0; i < offsets.Length; i += 2)
            {
                // Each offset pair meets the ellipse equation, e.g. (8, 3) gives 64/100 + 9/25 =
                // 1, so every point lies on the ellipse.
                points.Add(new Point(50 + offsets[i], 40 + offsets[i + 1]));
            }

            EllipseParameters ellipse = _geometry.ComputeMinimumEnclosingEllipse(points);
            Assert.Equal(50, ellipse.CenterX, 3);
            Assert.Equal(40, ellipse.CenterY, 3);
            // AxisA and AxisB are expected to be the semi-axes, 10 along X and 5 along Y, to three
            // decimals.
            Assert.Equal(10, ellipse.AxisA, 3);
            Assert.Equal(5, ellipse.AxisB, 3);
        }

        #endregion

        #region Disk against an image box

        [Fact]
        public void DiskWhollyInsideTheBox()
        {
            CircleParameters disk = new CircleParameters { CenterX = 50, CenterY = 50, Radius = 20 };
            Assert.True(_geometry.DiskInBox(disk, new Size(100, 100)));
            Assert.True(_geometry.DiskSmallerThanBox(disk, new Size(100, 100)));
            Assert.Equal(2 * Math.PI, _geometry.FindRegionInBox(disk, new Size(100, 100)), 9);
            // A box 40 high equals the disk's diameter, and the disk is expected not to count as
            // smaller than that box.
            Assert.False(_geometry.DiskSmallerThanBox(disk, new Size(100, 40)));
        }

        [Fact]
        public void DiskCutByOneEdgeOrAtACorner()
        {
            CircleParameters cut = new CircleParameters { CenterX = 50, CenterY = 10, Radius = 20 };
            Assert.False(_geometry.DiskInBox(cut, new Size(100, 100)));
            // The rim crosses y = 0 at about -30 and -150 degrees, rounded to whole pixels.
            Assert.Equal(4.0 * Math.PI / 3.0, _geometry.FindRegionInBox(cut, new Size(100, 100)), 1);

            CircleParameters corner = new CircleParameters { CenterX = 0, CenterY = 0, Radius = 20 };
            // A disk centred on the box corner keeps only the quarter turn from 0 to 90 degrees
            // inside the box.
            Assert.Equal(Math.PI / 2, _geometry.FindRegionInBox(corner, new Size(100, 100)), 9);
        }

        [Fact]
        public void ModulusAndSignedDistanceFromALine()
        {
            // Where the % operator would give -1, Modulus is expected to wrap -1 to 2π - 1; 7 mod
            // 3 gives 1.
            Assert.Equal(2 * Math.PI - 1, _geometry.Modulus(-1, 2 * Math.PI), 12);
            Assert.Equal(1, _geometry.Modulus(7, 3), 12);
            // The expected value is the distance 4 from the line through (0, 0) and (10, 0), with
            // its sign set by the side: positive above the line, negative below it.
            Assert.Equal(4, _geometry.dPerpSq(new PointF(0, 0), new PointF(10, 0), new PointF(3, 4)), 9);
            Assert.Equal(-4, _geometry.dPerpSq(new PointF(0, 0), new PointF(10, 0), new PointF(3, -4)), 9);
        }

        #endregion

        #region ConvexHull

        [Fact]
        public void ConvexHullLeavesOutInteriorAndCollinearPoints()
        {
            List<Point> points = new List<Point>
            {
                new Point(5, 5), new Point(10, 0), new Point(0, 10), new Point(5, 0), new Point(10, 5),
                new Point(10, 10), new Point(0, 5), new Point(5, 10), new Point(0, 0)
            };
            List<Point> hull = new ConvexHull().GetHullPoints(new ConvexHull().ComputeConvexHull(points));
            // Edge midpoints and the centre are dropped, and the corners come back
            // counterclockwise starting at (0, 0).
            Assert.Equal(new[] { new Point(0, 0), new Point(10, 0), new Point(10, 10), new Point(0, 10) }, hull);
        }

        [Fact]
        public void ConvexHullRoundsFloatPointsAndKeepsThreeOrFewer()
        {
            List<PointF> points = new List<PointF> { new PointF(0.2f, 0.4f), new PointF(9.6f, 0.1f), new PointF(5, 3), new PointF(4.9f, 9.8f) };
            // Float points are rounded to whole pixels, e.g. (9.6, 0.1) to (10, 0); (5, 3) lies
            // inside the triangle and is left out.
            List<Point> hull = new ConvexHull().GetHullPoints(new ConvexHull().ComputeConvexHull(points));
            Assert.Equal(new[] { new Point(0, 0), new Point(10, 0), new Point(5, 10) }, hull);

            List<GrahamPoint> three = new List<GrahamPoint> { new GrahamPoint(0, 0), new GrahamPoint(1, 1), new GrahamPoint(2, 2) };
            // Three points come back as the very same list object, with no hull pass, even though
            // these three are collinear.
            Assert.Same(three, new ConvexHull().ComputeConvexHull(three));
        }

        #endregion
    }
}
