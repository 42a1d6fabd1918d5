using System;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A point or vector in the plane whose coordinates are lengths.
    /// </summary>
    public struct Point<T>
        where T : Length
    {
        #region "Attributes"
        private readonly T _x;
        private readonly T _y;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Constructs a point from its coordinates.
        /// </summary>
        public Point(T x, T y)
        {
            _x = x;
            _y = y;
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// The X coordinate.
        /// </summary>
        public T X
        {
            get
            {
                return _x;
            }
        }

        /// <summary>
        /// The Y coordinate.
        /// </summary>
        public T Y
        {
            get
            {
                return _y;
            }
        }

        /// <summary>
        /// The length of the vector from the origin, in the base unit.
        /// </summary>
        public double Magnitude()
        {
            return Math.Sqrt(DotProduct(this, this));
        }

        /// <summary>
        /// The dot product of two vectors, in the base unit squared.
        /// </summary>
        public static double DotProduct(Point<T> a, Point<T> b)
        {
            return a._x.GetValue() * b._x.GetValue() + a._y.GetValue() * b._y.GetValue();
        }

        /// <summary>
        /// The signed angle that turns the first vector onto the second, counterclockwise positive,
        /// from -180 to 180 degrees.
        /// </summary>
        public static Angle AngleBetween(Point<T> from, Point<T> to)
        {
            double cross = from._x.GetValue() * to._y.GetValue() - from._y.GetValue() * to._x.GetValue();
            return new Angle(Math.Atan2(cross, DotProduct(from, to)), AngleUnit.Radian);
        }

        public static Point<T> operator -(Point<T> left, Point<T> right)
        {
            return new Point<T>((T)(left._x + -right._x), (T)(left._y + -right._y));
        }

        /// <summary>
        /// Prints the point as "(X, Y)".
        /// </summary>
        public override string ToString()
        {
            return "(" + _x + ", " + _y + ")";
        }
        #endregion
    }
}
