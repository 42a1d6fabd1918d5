using System;
using Rendario.Types;
using Rendario.Common.Quantities;

namespace Rendario.AppliedMath
{
    #region MatrixD class

    /// <summary>
    /// MatrixD class.
    /// 
    /// A convenience class can be used to create matrix objects and perform transformations on points and other coordinates.
    /// </summary>
    public class MatrixD : ICloneable
    {
        #region Constructors

        /// <summary>
        /// Constructs MatrixD identity matrix.
        /// </summary>
        public MatrixD()
        {
            _11 = 1.0;
            _12 = 0.0;
            _21 = 0.0;
            _22 = 1.0;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public MatrixD(MatrixD matrix)
        {
            _11 = matrix._11;
            _12 = matrix._12;
            _21 = matrix._21;
            _22 = matrix._22;
        }

        /// <summary>
        /// Full constructor.
        /// </summary>
        public MatrixD(double a11, double a12, double a21, double a22)
        {
            _11 = a11;
            _12 = a12;
            _21 = a21;
            _22 = a22;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Multiply matrix and 2D Point and return product 2D Point.
        /// </summary>
        public static PointD operator *(MatrixD left, PointD right)
        {
            // Row-major: the result X uses the first row, so _12 multiplies Y.
            return new PointD(left._11 * right.X + left._12 * right.Y, left._21 * right.X + left._22 * right.Y);
        }

        public void MultiplyWithVector(double vectorX, double vectorY, out double resultX, out double resultY)
        {
            PointD vector = new PointD(vectorX, vectorY);
            var result = this * vector;
            resultX = result.X;
            resultY = result.Y;
        }

        /// <summary>
        /// Multiply two matrixes and return the product.
        /// </summary>
        public static MatrixD operator *(MatrixD left, MatrixD right)
        {
            return new MatrixD(
                  left._11 * right._11 + left._12 * right._21,
                  left._11 * right._12 + left._12 * right._22,
                  left._21 * right._11 + left._22 * right._21,
                  left._21 * right._12 + left._22 * right._22);

        }

        /// <summary>
        /// Multiply matrix and 2D poitn and return product 2D Point.
        /// </summary>
        public static Point<Length> operator *(MatrixD left, Point<Length> right)
        {
            // ReSharper disable ArrangeStaticMemberQualifier
            return new Point<Length>(left._11 * right.X + left._12 * right.Y, left._21 * right.X + left._22 * right.Y);
            // ReSharper restore ArrangeStaticMemberQualifier
        }

        /// <summary>
        /// Negates all elements of a matrix.
        /// </summary>
        public static MatrixD operator -(MatrixD right)
        {
            return new MatrixD(-right._11, -right._12, -right._21, -right._22);
        }

        /// <summary>
        /// A matrix element 11.
        /// </summary>
        public double Element11 { get { return _11; } set { _11 = value; } }

        /// <summary>
        /// A matrix element 12.
        /// </summary>
        public double Element12 { get { return _12; } set { _12 = value; } }

        /// <summary>
        /// A matrix element 21.
        /// </summary>
        public double Element21 { get { return _21; } set { _21 = value; } }

        /// <summary>
        /// A matrix element 22.
        /// </summary>
        public double Element22 { get { return _22; } set { _22 = value; } }

        /// <summary>
        /// The determinant of the matrix.
        /// </summary>
        public double Det
        {
            get { return _11 * _22 - _12 * _21; }
        }

        /// <summary>
        /// Inverts the matrix. Throws an invalid operation exception when the matrix is singular.
        /// </summary>
        public void Invert()
        {
            // Near-zero determinants throw before any element changes, so a failed Invert leaves
            // the matrix intact.
            if (this.IsSingular)
            {
                throw new InvalidOperationException(string.Format("Singular matrix cannot be inverted. Type: {0}", this.GetType().AssemblyQualifiedName));
            }
            var det = this.Det;
            // _11 is saved because it is overwritten before _22 needs it.
            var old11 = this._11;
            _11 = this._22 / det;
            _22 = old11 / det;
            // Off-diagonals are only negated and scaled, not swapped: [a b; c d] becomes [d -b; -c
            // a]/det.
            _12 = -_12 / det;
            _21 = -_21 / det;
        }

        /// <summary>
        /// True when the determinant of the matrix is too close to zero for an inversion.
        /// </summary>
        public bool IsSingular
        {
            // The threshold is tiny, so badly conditioned but nonzero matrices still count as
            // invertible.
            get { return Math.Abs(Det) <= _singularityThreshold; }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// A deep (reference) copy.
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            return new MatrixD(this);
        }
        #endregion

        #region Attributes

        private double _11;
        private double _12;
        private double _21;
        private double _22;

        readonly private double _singularityThreshold = 4.940656E-318;

        #endregion

    }//MatrixD
    #endregion
}
