/*
 * Tests the 2x2 double matrix types, including products with vectors and points, determinant,
 * inversion, row and column setters and rotation, and also checks unit conversion and angle
 * normalization. Elements are compared through AssertMatrix in row-major order. Points are
 * compared through the AssertPoint helpers of AlignmentTests and ShapeTests, so the matrix
 * operators are checked against both PointD and Point<Length>.
 */
using System;
using Rendario.Common.Quantities;
using Rendario.Types;
using Xunit;

namespace Rendario.AppliedMath.Tests
{
    public class MatrixTests
    {
        /// <summary>
        /// Takes the expected elements in row-major order (11, 12, 21, 22) and compares all four at
        /// once, with an absolute tolerance of 1E-12 per element.
        /// </summary>
        private static void AssertMatrix(double a11, double a12, double a21, double a22, MatrixD actual)
        {
            Assert.Equal(new[] { a11, a12, a21, a22 }, new[] { actual.Element11, actual.Element12, actual.Element21, actual.Element22 }, (x, y) => Math.Abs(x - y) < 1E-12);
        }

        #region MatrixD, MatrixLinearD, MatrixRotD

        [Fact]
        public void MatrixProductsDeterminantAndInverse()
        {
            MatrixD m = new MatrixD(1, 2, 3, 4);
            // For (1, 2, 3, 4) the determinant is 1*4 - 2*3 = -2, and the product with (1, 1) is
            // (1+2, 3+4) = (3, 7).
            Assert.Equal(-2, m.Det, 12);
            AlignmentTests.AssertPoint(3, 7, m * new PointD(1, 1));
            double x, y;
            // Row by row, (1, -1) gives 1-2 = -1 and 3-4 = -1.
            m.MultiplyWithVector(1, -1, out x, out y);
            Assert.Equal(new[] { -1.0, -1.0 }, new[] { x, y });
            ShapeTests.AssertPoint(3, 7, m * new Point<Length>(new Length(1), new Length(1)));

            // Invert works in place, so it is applied to a clone; the next assertion checks that
            // the original m keeps its elements.
            MatrixD inverse = (MatrixD)m.Clone();
            inverse.Invert();
            AssertMatrix(1, 2, 3, 4, m);
            AssertMatrix(1, 0, 0, 1, inverse * m);
            // Squaring gives (1*1+2*3, 1*2+2*4, 3*1+4*3, 3*2+4*4) = (7, 10, 15, 22).
            AssertMatrix(7, 10, 15, 22, m * m);
        }

        [Fact]
        public void SingularMatrixIsNotInverted()
        {
            // The determinant is 1*4 - 2*2 = 0, so the matrix must report itself as singular.
            MatrixD m = new MatrixD(1, 2, 2, 4);
            Assert.True(m.IsSingular);
            // A failed inversion must throw and must leave the elements as they were.
            Assert.Throws<InvalidOperationException>(() => m.Invert());
            AssertMatrix(1, 2, 2, 4, m);
        }

        [Fact]
        public void RowsAndColumnsAreSet()
        {
            // A new matrix starts at zero in the element that neither setter touches. Row First
            // sets a11=1 and a12=2, then column Second overwrites a12 with 5 and sets a22=6, which
            // gives (1, 5, 0, 6).
            MatrixLinearD m = new MatrixLinearD().SetRow(MatrixLinearD.Order.First, new PointD(1, 2)).SetColumn(MatrixLinearD.Order.Second, new PointD(5, 6));
            AssertMatrix(1, 5, 0, 6, m);
            // Order matters here. Row Second gives (1, 5, 7, 8), then column First overwrites a11
            // and a21, which gives (3, 5, 4, 8).
            m.SetRow(MatrixLinearD.Order.Second, new PointD(7, 8)).SetColumn(MatrixLinearD.Order.First, new PointD(3, 4));
            AssertMatrix(3, 5, 4, 8, m);
            Assert.IsType<MatrixLinearD>(m.Clone());
            // Order values outside its defined members are rejected.
            Assert.Throws<ArgumentOutOfRangeException>(() => m.SetRow((MatrixLinearD.Order)3, new PointD(0, 0)));
        }

        [Fact]
        public void RotationIsCounterclockwiseAndClockwiseOnScreen()
        {
            // In mathematical axes, 90 degrees turns (1, 0) counterclockwise onto (0, 1).
            MatrixRotD rotation = new MatrixRotD(90);
            AlignmentTests.AssertPoint(0, 1, rotation * new PointD(1, 0));

            // In graphic coordinates, where y points down, the same angle takes (1, 0) to (0, -1),
            // so the turn appears clockwise on screen.
            ShapeTests.AssertPoint(0, -1, rotation.RotatePointInGraphicCoordinate(new Point<Length>(new Length(1), new Length(0))));
        }

        #endregion

        #region ConvertUnit and Normalize

        [Fact]
        public void UnitsAreConverted()
        {
            Assert.Equal(180, ConvertUnit.DegreeFromRadian(Math.PI), 12);
            Assert.Equal(Math.PI, ConvertUnit.RadianFromDegree(180), 12);
            Assert.Equal(2.5, ConvertUnit.MMFromMicrons(2500), 12);
            Assert.Equal(2500, ConvertUnit.MicronsFromMM(2.5), 12);
            AlignmentTests.AssertPoint(1000, -2500, ConvertUnit.MicronsFromMM(new PointD(1, -2.5)));
            AlignmentTests.AssertPoint(1, -2.5, ConvertUnit.MMFromMicrons(new PointD(1000, -2500)));
        }

        [Fact]
        public void AnglesAreNormalizedTo180()
        {
            // These cases pin the range. 540 - 360 = 180 is kept, -180 stays as it is, 190 wraps
            // to -170 and -190 wraps to 170.
            Assert.Equal(180, Normalize.AngleTo180(540), 9);
            Assert.Equal(-180, Normalize.AngleTo180(-180), 9);
            Assert.Equal(-170, Normalize.AngleTo180(190), 9);
            Assert.Equal(170, Normalize.AngleTo180(-190), 9);
        }

        #endregion
    }
}
