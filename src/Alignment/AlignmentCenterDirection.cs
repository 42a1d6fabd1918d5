using Rendario.Types;

namespace Rendario.AppliedMath.Alignment
{
    /// <summary>
    /// An adapter for an alignment (coordinate transformation)
    /// determined by the center and the direction of the horizontal wafer major orientation flat.
    /// One can SetOrigin and SetRotation and then obtain the transformation.
    /// </summary>
    public class AlignmentCenterDirection : AlignmentBase
    {
        private double _rotation;
        private bool _defined;

        /// <summary>
        /// Constructs an instance using identity transformation.
        /// </summary>
        public AlignmentCenterDirection()
        {
            TransData = new TransformData();
        }

        /// <summary>
        /// Returns true if the alignment has been set.
        /// </summary>
        public override bool IsDefined
        {
            get
            {
                return _defined;
            }
        }

        /// <summary>
        /// Sets the origin (the rotation center).
        /// </summary>
        /// <param name="center"> Wafer center in an aligned coordinate sys. </param>
        public void SetOrigin(PointD center)
        {
            // Shift holds the negated centre; GetOrigin negates it back.
            TransData.ToAlignedTransform.Shift = -center;
            TransData.ToBaseTransform.Shift = TransData.ToAlignedTransform.Skew * center;
            _defined = true;
        }

        /// <summary>
        /// Gets the origin (the rotation center).
        /// </summary>
        public PointD GetOrigin()
        {
            return -TransData.ToAlignedTransform.Shift;
        }

        /// <summary>
        /// Sets the rotation.
        /// </summary>
        /// <param name="rotation"> 
        /// The rotation of the MOF from horizontal direction 
        /// in DEGREES in the trigonometrical sense, counterclock-wise, as in math functions Cos and Sin.
        /// </param>
        public void SetRotation(double rotation)
        {
            _rotation = rotation;
            // ToBase skew is the inverse of the rotation, recomputed whenever the angle changes.
            TransData.ToAlignedTransform.Skew = new MatrixRotD(rotation);
            TransData.ToBaseTransform.Skew = (MatrixD)TransData.ToAlignedTransform.Skew.Clone();
            TransData.ToBaseTransform.Skew.Invert();
            // Recomputes the base shift from the current origin so SetOrigin and SetRotation can
            // be called in either order.
            TransData.ToBaseTransform.Shift = TransData.ToAlignedTransform.Skew * -TransData.ToAlignedTransform.Shift;
            _defined = true;
        }

        /// <summary>
        /// Gets the rotation angle of the MOF from horizontal direction
        /// in DEGREES in the trigonometrical sense, counterclock-wise, as in math functions Cos and Sin.
        /// </summary>
        public double GetRotation()
        {
            return _rotation;
        }

        /// <summary>
        /// Reverts the class to identity transformation.
        /// </summary>
        public void ClearAlignment()
        {
            // Replaces the whole transform so both directions return to identity together.
            TransData = new TransformData();
            _rotation = 0;
            _defined = false;
        }

    }
}
