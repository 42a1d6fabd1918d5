using System;
using MathNet.Numerics.LinearAlgebra.Factorization;

namespace Rendario.LinearAlgebra
{
    /// <summary>
    /// Solves linear systems of a square matrix through its LU decomposition.
    /// </summary>
    public class LinearSystemSolver
    {
        #region "Attributes"
        private readonly LU<double> _lu;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Decomposes the given square matrix.
        /// </summary>
        public LinearSystemSolver(Matrix m)
        {
            _lu = m.ToMathNet().LU();
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// Returns the inverse of the matrix. Throws an invalid operation exception when the matrix
        /// is singular.
        /// </summary>
        public Matrix Inverse()
        {
            if (_lu.Determinant == 0.0)
            {
                throw new InvalidOperationException("Singular matrix cannot be inverted.");
            }
            return Matrix.FromMathNet(_lu.Inverse());
        }
        #endregion
    }
}
