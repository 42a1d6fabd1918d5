using System;
using Rendario.Types;

namespace Rendario.AppliedMath
{
    /// <summary>
    /// This class adds functions for linear algebraic combinations of vectors to the class MatrixD.
    /// </summary>
    public class MatrixLinearD : MatrixD
    {
        public enum Order
        {
            First = 1,
            Second = 2
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MatrixLinearD()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="matrix"></param>
        public MatrixLinearD(MatrixD matrix)
            : base(matrix)
        { }

        /// <summary>
        /// Construction with elements.
        /// </summary>
        public MatrixLinearD(double a11, double a12, double a21, double a22)
        {
            Element11 = a11;
            Element12 = a12;
            Element21 = a21;
            Element22 = a22;
        }

        /// <summary>
        /// Sets a row of a given MatrixD.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="row"></param>
        public MatrixLinearD SetRow(Order index, PointD row)
        {
            // Returns this so calls can chain, as SolveEquation does with SetColumn.
            switch (index)
            {
                case Order.First:
                    Element11 = row.X;
                    Element12 = row.Y;
                    break;

                case Order.Second:
                    Element21 = row.X;
                    Element22 = row.Y;
                    break;

                // Only reached for undefined enum values, which always throw here.
                default:
                    ValidateIndex(index);
                    break;
            }
            return this;
        }

        /// <summary>
        /// Sets a column of a given MatrixD.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="column"></param>
        public MatrixLinearD SetColumn(Order index, PointD column)
        {
            switch (index)
            {
                case Order.First:
                    Element11 = column.X;
                    Element21 = column.Y;
                    break;

                case Order.Second:
                    Element12 = column.X;
                    Element22 = column.Y;
                    break;

                default:
                    ValidateIndex(index);
                    break;
            }
            return this;
        }

        #region ICloneable Members

        /// <summary>
        /// A deep (reference) copy.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Overrides so the clone stays a MatrixLinearD and the casts in SolveEquation succeed.
            return new MatrixLinearD(this);
        }

        #endregion

        private static void ValidateIndex(Order index)
        {
            if (!Enum.IsDefined(index.GetType(), index))
            {
                throw new ArgumentOutOfRangeException("index", index, "Row or column index is out of range.");
            }
        }
    }
}
