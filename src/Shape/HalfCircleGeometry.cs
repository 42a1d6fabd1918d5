using System;

using Rendario.Common.Quantities;
using Rendario.Common.Quantities.Positioning;
using Rendario.Common.Types;

namespace Rendario.AppliedMath.Shape
{
    /// <summary>
    /// A class which holds information about the half circle geometry.
    /// </summary>
    public sealed class HalfCircleGeometry : PartialCircleGeometry
    {
        /// <summary>
        /// The constructor of the class.
        /// </summary>
        /// <param name="circleSize"> The size of the full circle 
        /// was projected on the focal plane. This is a length.
        /// </param>
        /// <param name="displacementLength"> The length from the rotation center of the wafer scanner to the edge/chord of the wafer scanner.</param>
        /// <param name="offsetR"> The offset R of the wafer scanner. It tells how the scanner is oriented.
        /// </param>
        public HalfCircleGeometry(Length circleSize, Length displacementLength, Angle offsetR)
        {
            if (circleSize == null)
            {
                throw new ArgumentNullException("circleSize", "Cannot construct Quarter wafer geometry with empty argument");
            }
            if (offsetR == null)
            {
                throw new ArgumentNullException("offsetR", "Cannot construct Quarter wafer geometry with empty argument");
            }
            if (displacementLength == null)
            {
                throw new ArgumentNullException("displacementLength", "Cannot construct Quarter wafer geometry with empty argument");
            }
            CircleSize = circleSize;
            OffsetR = offsetR;
            // The chord lies horizontally at Y = displacementLength before rotation by the offset.
            DisplacementVector = new Point<Length>(new Length(0.0), displacementLength);
        }

        #region pertinent methods
        /// <summary>
        /// A method that returns the north edge of the wafer provided it has been rotated to the right offset R.
        /// </summary>
        public override LineSegment Edge1
        {
            get
            {
                var p0 = DisplacementVector;
                // x is the chord's half length sqrt(r² - d²), where the chord meets the rim; example
                // r = 100, d = 50 gives 86.60.
                var x = Math.Sqrt(Math.Pow(CircleSize.GetValue() / 2, 2.0) - Math.Pow(DisplacementVector.Y.GetValue(), 2.0));
                var y = DisplacementVector.Y;
                var p1 = new Point<Length>(new Length(x, SIPrefix.None), y);
                // Rotating by the negative offset in graphic coordinates places the edge for the
                // scanner orientation.
                var matrixRotation = new MatrixRotD(-OffsetR.GetValue(AngleUnit.Degree));
                return new LineSegment(matrixRotation.RotatePointInGraphicCoordinate(p0), matrixRotation.RotatePointInGraphicCoordinate(p1));
            }
        }

        /// <summary>
        /// A method that returns the south edge of the wafer provided it has been rotated to the right offset R.
        /// </summary>
        public override LineSegment Edge2
        {
            get
            {
                var p0 = DisplacementVector;
                var x = -System.Math.Sqrt(System.Math.Pow(CircleSize.GetValue() / 2, 2.0) - System.Math.Pow(DisplacementVector.Y.GetValue(), 2.0));
                var y = DisplacementVector.Y;
                var p1 = new Point<Length>(new Length(x, SIPrefix.None), y);
                var matrixRotation = new MatrixRotD(-OffsetR.GetValue(AngleUnit.Degree));
                return new LineSegment(matrixRotation.RotatePointInGraphicCoordinate(p0), matrixRotation.RotatePointInGraphicCoordinate(p1));
            }
        }

        /// <summary>
        /// A method that returns the geometry described by the half circle.
        /// That means 180 degree angle, of course. 
        /// </summary>
        public override Angle EdgesRotation
        {
            get { return new Angle(180.0, AngleUnit.Degree); }
        }

        /// <summary>
        /// A method that tests if a given point lies on the wafer shape.
        /// </summary>
        public override bool ContainsPoint(Point<Length> p)
        {
            var radius = p.Magnitude();
            // Points beyond the radius are outside regardless of the chord.
            if (radius > (double) (CircleSize/2))
            {
                return false;
            }

            // Rotates by the positive offset, undoing the edge rotation, so the chord is
            // horizontal again.
            var matrixRotation = new MatrixRotD(OffsetR.GetValue(AngleUnit.Degree));
            var rotatedVector = matrixRotation.RotatePointInGraphicCoordinate(p);

            // A small tolerance lets points exactly on the chord count as inside despite rounding.
            if (rotatedVector.Y.GetValue() - DisplacementVector.Y.GetValue() < -1E-12)
            {
                return false;
            }

            return true;
        }

        public override PartialCircleGeometry Clone()
        {
            // Rebuilds from the chord distance, the Y of the stored displacement vector.
            return new HalfCircleGeometry(CircleSize, DisplacementVector.Y, OffsetR);
        }
        #endregion
    }//class
}//namespace
