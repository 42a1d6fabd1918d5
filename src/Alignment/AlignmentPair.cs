using Rendario.Types;

namespace Rendario.AppliedMath.Alignment
{
    /// <summary>
    /// Alignment pair consists of two points. The first point is located at base coordinates (in the reference frame of the workpiece stage),
    /// the second point is located in aligned coordinates. (in the reference frame of the image).
    /// </summary>
    public struct AlignmentPair
    {

        #region "Attributes"

        /// <summary>
        /// A struct, so copies are independent; setting properties on a copy does not change a
        /// stored pair.
        /// </summary>
        private PointD _base;
        private PointD _aligned;

        #endregion

        #region "Methods"

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="alignedCoordinates"> Point location in an image.</param>
        /// <param name="baseCoordinates"> Point location on a stage.</param>
        public AlignmentPair(PointD alignedCoordinates, PointD baseCoordinates)
        {
            _aligned = alignedCoordinates;
            _base = baseCoordinates;
        }

        /// <summary>
        /// Location of a point in stage coordinates.
        /// </summary>
        public PointD BaseCoordinates
        {
            get
            {
                return _base;
            }
            set
            {
                _base = value;
            }
        }

        /// <summary>
        /// Location of a point in image coordinates.
        /// </summary>
        public PointD AlignedCoordinates
        {
            get
            {
                return _aligned;
            }
            set
            {
                _aligned = value;
            }
        }

        /// <summary>
        /// Performs a sanity check on coordinates of both alignment points.
        /// </summary>
        public void AssertRange()
        {
            // Checks both points, so either one out of range fails the whole pair.
            _aligned.AssertRange();
            _base.AssertRange();
        }
        #endregion
    }
}
