using MathNet.Numerics.LinearAlgebra.Factorization;

namespace Rendario.LinearAlgebra
{
    /// <summary>
    /// Eigenvalues and eigenvectors of a square matrix. For a symmetric matrix the eigenvalues come
    /// in ascending order.
    /// </summary>
    public class EigenSolver
    {
        #region "Attributes"
        private readonly Evd<double> _evd;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Decomposes the given square matrix.
        /// </summary>
        public EigenSolver(Matrix m)
        {
            _evd = m.ToMathNet().Evd();
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// Returns the real parts of the eigenvalues.
        /// </summary>
        public Vector GetRealEigenValues()
        {
            Vector values = new Vector(_evd.EigenValues.Count);
            for (int i = 0; i < values.Count; i++)
            {
                values[i] = _evd.EigenValues[i].Real;
            }
            return values;
        }

        /// <summary>
        /// Returns the eigenvectors as columns; column i belongs to eigenvalue i.
        /// </summary>
        public Matrix GetEigenVectors()
        {
            return Matrix.FromMathNet(_evd.EigenVectors);
        }
        #endregion
    }
}
