namespace Rendario.LinearAlgebra
{
    /// <summary>
    /// A column vector of doubles.
    /// </summary>
    public class Vector
    {
        #region "Attributes"
        private readonly double[] _elements;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Constructs a zero vector with the given number of elements.
        /// </summary>
        public Vector(int count)
        {
            _elements = new double[count];
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// The number of elements.
        /// </summary>
        public int Count
        {
            get
            {
                return _elements.Length;
            }
        }

        /// <summary>
        /// The element at a given index.
        /// </summary>
        public double this[int index]
        {
            get
            {
                return _elements[index];
            }
            set
            {
                _elements[index] = value;
            }
        }
        #endregion
    }
}
