using System;
using System.Globalization;

namespace Rendario.Types
{
    /// <summary>
    /// A point or vector in the plane with double coordinates.
    /// </summary>
    public struct PointD
    {
        #region "Attributes"
        /// <summary>
        /// The origin (0, 0), the zero shift of an identity transform.
        /// </summary>
        public static readonly PointD NULL = new PointD(0.0, 0.0);

        private readonly double _x;
        private readonly double _y;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Constructs a point from its coordinates.
        /// </summary>
        public PointD(double x, double y)
        {
            _x = x;
            _y = y;
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// The X coordinate.
        /// </summary>
        public double X
        {
            get
            {
                return _x;
            }
        }

        /// <summary>
        /// The Y coordinate.
        /// </summary>
        public double Y
        {
            get
            {
                return _y;
            }
        }

        /// <summary>
        /// The squared length of the vector, X² + Y².
        /// </summary>
        public double Square
        {
            get
            {
                return _x * _x + _y * _y;
            }
        }

        /// <summary>
        /// Throws when a coordinate is NaN or infinite.
        /// </summary>
        public void AssertRange()
        {
            if (!double.IsFinite(_x) || !double.IsFinite(_y))
            {
                throw new ArgumentOutOfRangeException("point", this, "The point coordinates must be finite numbers.");
            }
        }

        public static PointD operator +(PointD left, PointD right)
        {
            return new PointD(left._x + right._x, left._y + right._y);
        }

        public static PointD operator -(PointD left, PointD right)
        {
            return new PointD(left._x - right._x, left._y - right._y);
        }

        public static PointD operator -(PointD point)
        {
            return new PointD(-point._x, -point._y);
        }

        public static PointD operator /(PointD point, double divisor)
        {
            return new PointD(point._x / divisor, point._y / divisor);
        }

        /// <summary>
        /// Prints the point as "(X, Y)".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", _x, _y);
        }
        #endregion
    }
}
