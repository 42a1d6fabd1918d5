namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A width and a height.
    /// </summary>
    public struct Size<T>
    {
        #region "Attributes"
        private readonly T _width;
        private readonly T _height;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Constructs a size from its width and height.
        /// </summary>
        public Size(T width, T height)
        {
            _width = width;
            _height = height;
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// The extent along X.
        /// </summary>
        public T Width
        {
            get
            {
                return _width;
            }
        }

        /// <summary>
        /// The extent along Y.
        /// </summary>
        public T Height
        {
            get
            {
                return _height;
            }
        }

        /// <summary>
        /// Prints the size as "Width x Height".
        /// </summary>
        public override string ToString()
        {
            return _width + " x " + _height;
        }
        #endregion
    }
}
