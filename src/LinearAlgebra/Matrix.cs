using MathNet.Numerics.LinearAlgebra.Double;

namespace Rendario.LinearAlgebra
{
    /// <summary>
    /// A dense matrix of doubles, stored by rows so m[r][c] reads and writes one element.
    /// </summary>
    public class Matrix
    {
        #region "Attributes"
        private readonly double[][] _rows;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Constructs a zero matrix with the given size.
        /// </summary>
        public Matrix(int rows, int columns)
        {
            _rows = new double[rows][];
            for (int r = 0; r < rows; r++)
            {
                _rows[r] = new double[columns];
            }
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// The row at a given index; writing to it changes the matrix.
        /// </summary>
        public double[] this[int row]
        {
            get
            {
                return _rows[row];
            }
        }

        /// <summary>
        /// The number of rows.
        /// </summary>
        public int Rows()
        {
            return _rows.Length;
        }

        /// <summary>
        /// The number of columns.
        /// </summary>
        public int Columns()
        {
            return _rows.Length == 0 ? 0 : _rows[0].Length;
        }

        /// <summary>
        /// Returns the transposed matrix.
        /// </summary>
        public Matrix Transpose()
        {
            return FromMathNet(ToMathNet().Transpose());
        }

        public static Matrix operator *(Matrix left, Matrix right)
        {
            return FromMathNet(left.ToMathNet() * right.ToMathNet());
        }

        public static Matrix operator *(double factor, Matrix matrix)
        {
            return FromMathNet(factor * matrix.ToMathNet());
        }

        public static Matrix operator -(Matrix left, Matrix right)
        {
            return FromMathNet(left.ToMathNet() - right.ToMathNet());
        }

        public static Vector operator *(Matrix matrix, Vector vector)
        {
            Vector result = new Vector(matrix.Rows());
            for (int r = 0; r < result.Count; r++)
            {
                for (int c = 0; c < vector.Count; c++)
                {
                    result[r] += matrix._rows[r][c] * vector[c];
                }
            }
            return result;
        }
        #endregion

        #region "Internal methods"
        internal DenseMatrix ToMathNet()
        {
            return DenseMatrix.Create(Rows(), Columns(), (r, c) => _rows[r][c]);
        }

        internal static Matrix FromMathNet(MathNet.Numerics.LinearAlgebra.Matrix<double> source)
        {
            Matrix result = new Matrix(source.RowCount, source.ColumnCount);
            for (int r = 0; r < source.RowCount; r++)
            {
                for (int c = 0; c < source.ColumnCount; c++)
                {
                    result._rows[r][c] = source[r, c];
                }
            }
            return result;
        }
        #endregion
    }
}
