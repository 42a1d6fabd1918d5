using System;
using System.Globalization;
using Rendario.Common.Types;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// A length, held in metres.
    /// </summary>
    public class Length
    {
        #region "Attributes"
        private readonly double _value;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Constructs a length from a value in metres.
        /// </summary>
        public Length(double value)
        {
            _value = value;
        }

        /// <summary>
        /// Constructs a length from a value in prefixed metres: the value times ten to the prefix.
        /// </summary>
        public Length(double value, SIPrefix prefix)
        {
            _value = value * Math.Pow(10.0, (int)prefix);
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// Returns the length in metres.
        /// </summary>
        public double GetValue()
        {
            return _value;
        }

        public static Length operator +(Length left, Length right)
        {
            return new Length(left._value + right._value);
        }

        public static Length operator -(Length length)
        {
            return new Length(-length._value);
        }

        public static Length operator *(double factor, Length length)
        {
            return new Length(factor * length._value);
        }

        public static Length operator /(Length length, double divisor)
        {
            return new Length(length._value / divisor);
        }

        public static explicit operator double(Length length)
        {
            return length._value;
        }

        /// <summary>
        /// Prints the length with its unit, e.g. "2.5 m".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} m", _value);
        }
        #endregion
    }
}
