using Rendario.Common.Quantities;
using Rendario.Common.Quantities.Positioning;

namespace Rendario.AppliedMath.Shape
{
    /// <summary>
    /// A base class which holds information about the geometry of a part of a circle.
    /// </summary>
    public abstract class PartialCircleGeometry
    {
        /// <summary>
        /// The constructor of the class.
        /// </summary>
        protected PartialCircleGeometry()
        {
        }

        #region pertinent fields
        /// <summary>
        /// Angle the wafer has been rotated clockwise.
        /// </summary>        
        public virtual Angle OffsetR { get; protected set; }
        /// <summary>
        /// A relative cartesian location of the wafer rotation center and the edge of the bounding quarter circle.
        /// </summary>
        public virtual Point<Length> DisplacementVector { get; protected set; }
        /// <summary>
        /// The double diameter size of the wafer.
        /// </summary>        
        public virtual Length CircleSize { get; protected set; }

        /// <summary>
        /// The cartesian vector of the middle point. As a rotated vector.
        /// </summary>
        public virtual Point<Length> RotatedDisplacementVector
        {
            get
            {
                // Uses the same rotation as the edges so this vector is the start point of both
                // edges.
                var matrixRotation = new MatrixRotD(-OffsetR.GetValue(AngleUnit.Degree));
                return matrixRotation.RotatePointInGraphicCoordinate(DisplacementVector);
            }
        }

        /// <summary>
        /// The angle of the first edge to X axis.
        /// </summary>
        public virtual Angle EdgeAngle1
        {
            get
            {
                var x = new Point<Length>(new Length(1.0), new Length(0.0));
                // The angle is taken to the edge's end point from the origin, not to the edge's
                // direction vector.
                var point = Edge1.P2;
                return Point<Length>.AngleBetween(x, point);
            }
        }

        /// <summary>
        /// The angle of the second edge to X axis.
        /// </summary>
        public virtual Angle EdgeAngle2
        {
            get
            {
                var x = new Point<Length>(new Length(1.0), new Length(0.0));
                var point = Edge2.P2;
                return Point<Length>.AngleBetween(x, point);
            }
        }
        #endregion

        #region pertinent methods
        /// <summary>
        /// A method that returns the north edge.
        /// </summary>
        public abstract LineSegment Edge1
        {
            get;
        }

        /// <summary>
        /// A method that returns the south edge.
        /// </summary>
        public abstract LineSegment Edge2
        {
            get;
        }

        /// <summary>
        /// A method that returns angle between the edges in degree.
        /// </summary>
        public abstract Angle EdgesRotation
        {
            get;
        }

        /// <summary>
        /// A method that tests if a given point lies on the wafer shape.
        /// </summary>
        public abstract bool ContainsPoint(Point<Length> p);

        /// <summary>
        /// A method that returns an exact copy of the object.
        /// </summary>
        public abstract PartialCircleGeometry Clone();
        #endregion
    }//class
}//namespace
