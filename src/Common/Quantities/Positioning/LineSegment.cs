namespace Rendario.Common.Quantities.Positioning
{
    /// <summary>
    /// A straight line segment between two points.
    /// </summary>
    public class LineSegment
    {
        #region "Attributes"
        private readonly Point<Length> _p1;
        private readonly Point<Length> _p2;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Constructs the segment from its start and end points.
        /// </summary>
        public LineSegment(Point<Length> p1, Point<Length> p2)
        {
            _p1 = p1;
            _p2 = p2;
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// The start point.
        /// </summary>
        public Point<Length> P1
        {
            get
            {
                return _p1;
            }
        }

        /// <summary>
        /// The end point.
        /// </summary>
        public Point<Length> P2
        {
            get
            {
                return _p2;
            }
        }
        #endregion
    }
}
