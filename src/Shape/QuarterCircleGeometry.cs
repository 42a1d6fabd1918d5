using Rendario.Common.Quantities;
using Rendario.Common.Quantities.Positioning;

namespace Rendario.AppliedMath.Shape
{
    /// <summary>
    /// A class which holds information about the quarter circle geometry.
    /// </summary>
    [System.Serializable]
    public sealed class QuarterCircleGeometry : PartialCircleGeometry
    {
        /// <summary>
        /// The size parameters for the quarter-ring.
        /// </summary>
        public Size<Length> Size { get; private set; }

        /// <summary>
        /// The constructor of the class.
        /// </summary>
        /// <param name="circleSize"> The size of the full circle 
        /// was projected on the focal plane. This is a length.
        /// </param>
        /// <param name="displacementVector"> A cartesian vector from the rotation center of the wafer scanner to the vertex of the accompanying rectangle.</param>
        /// <param name="offsetR"> The offset R of the wafer scanner. It tells how the scanner is oriented.
        /// </param>
        /// <param name="size">The size parameters for the quarter-ring.</param>
        public QuarterCircleGeometry(Length circleSize, Point<Length> displacementVector, Angle offsetR, Size<Length> size)
        {
            if (circleSize == null)
            {
                throw new System.ArgumentNullException("circleSize", "Cannot construct Quarter wafer geometry with empty argument");
            }
            // Checks the coordinates because the struct itself cannot be null.
            if (displacementVector.X == null || displacementVector.Y == null)
            {
                throw new System.ArgumentNullException("displacementVector", "Cannot construct Quarter wafer geometry with empty argument");
            }
            if (offsetR == null)
            {
                throw new System.ArgumentNullException("offsetR", "Cannot construct Quarter wafer geometry with empty argument");
            }
            DisplacementVector = displacementVector;
            CircleSize = circleSize;
            OffsetR = offsetR;
            Size = size;
        }


        /// <summary>
        /// Print object class properties.
        /// </summary> 
        public override string ToString()
        {
            string output = "{";
            output += "FullSize: " + CircleSize + " | ";
            output += "DisplacementVector: " + DisplacementVector + " | ";
            output += "Size: " + Size + " | ";
            output += "R: " + OffsetR + " | ";
            output += "}";
            return output;
        }


        #region pertinent methods
        /// <summary>
        /// A method returns one of two edges of a quarter wafer geometry given with width, height, the center and radius in micrometers and degrees.
        /// </summary>
        public override LineSegment Edge1
        {
            get
            {
                var p0 = DisplacementVector;
                // Edge1 runs along +X from the vertex by the width, Edge2 along +Y by the height.
                var p1 = new Point<Length>(p0.X + Size.Width, p0.Y);
                var matrixRotation = new MatrixRotD(-OffsetR.GetValue(AngleUnit.Degree));
                return new LineSegment(matrixRotation.RotatePointInGraphicCoordinate(p0), matrixRotation.RotatePointInGraphicCoordinate(p1));
            }
        }

        /// <summary>
        /// A method returns one of two edges of a quarter wafer geometry given with width, height, the center and radius in micrometers and degrees.
        /// </summary>
        public override LineSegment Edge2
        {
            get
            {
                var p0 = DisplacementVector;
                var p1 = new Point<Length>(p0.X, p0.Y + Size.Height);
                var matrixRotation = new MatrixRotD(-OffsetR.GetValue(AngleUnit.Degree));
                return new LineSegment(matrixRotation.RotatePointInGraphicCoordinate(p0), matrixRotation.RotatePointInGraphicCoordinate(p1));
            }
        }

        /// <summary>
        /// This is 90 degree angle. As defined in this class.
        /// </summary>
        public override Angle EdgesRotation
        {
            get { return new Angle(90.0, AngleUnit.Degree); }
        }

        /// <summary>
        /// A public method used to samplewise test the QuarterWafer
        /// </summary>
        public override bool ContainsPoint(Point<Length> p)
        {
            var radius = p.Magnitude();
            if (radius > (double)(CircleSize / 2))
            {
                return false;
            }

            // Same negative-offset rotation as the edges, so the test axes match Edge1 and Edge2.
            var matrixRotation = new MatrixRotD(-OffsetR.GetValue(AngleUnit.Degree));

            // Test point made relative to the rotated vertex of the bounding rectangle.
            var relativeTestPoint = p - RotatedDisplacementVector;

            var xEdgeInRelativeCoord = new Point<Length>(Size.Width, new Length(0.0));
            var xEdgeVectorRelative = matrixRotation.RotatePointInGraphicCoordinate(xEdgeInRelativeCoord);
            var yEdgeInRelativeCoord = new Point<Length>(new Length(0.0), Size.Height);
            var yEdgeVectorRelative = matrixRotation.RotatePointInGraphicCoordinate(yEdgeInRelativeCoord);

            // Both projections non-negative means the point is in the quadrant spanned by the two
            // edges; only their direction matters, not the lengths.
            var projXEdge = Point<Length>.DotProduct(xEdgeVectorRelative, relativeTestPoint);
            var projYEdge = Point<Length>.DotProduct(yEdgeVectorRelative, relativeTestPoint);
            // Points exactly on an edge have a zero projection and count as inside.
            if (projXEdge >= 0.0 && projYEdge >= 0.0)
            {
                return true;
            }
            return false;
        }

        public override PartialCircleGeometry Clone()
        {
            return new QuarterCircleGeometry(CircleSize, DisplacementVector, OffsetR, Size);
        }
        #endregion
    }//class
}//namespace
