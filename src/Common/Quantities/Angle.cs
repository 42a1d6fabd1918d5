using System;
using System.Globalization;

namespace Rendario.Common.Quantities
{
    /// <summary>
    /// Units an angle can be given and read in.
    /// </summary>
    public enum AngleUnit
    {
        Degree,
        Radian
    }

    /// <summary>
    /// An angle, kept in the unit it was given in.
    /// </summary>
    public class Angle
    {
        #region "Attributes"
        private readonly double _value;
        private readonly AngleUnit _unit;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Constructs an angle from a value in the given unit.
        /// </summary>
        public Angle(double value, AngleUnit unit)
        {
            _value = value;
            _unit = unit;
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// Returns the angle in the given unit.
        /// </summary>
        public double GetValue(AngleUnit unit)
        {
            if (unit == _unit)
            {
                return _value;
            }
            return unit == AngleUnit.Degree ? _value * 180.0 / Math.PI : _value * Math.PI / 180.0;
        }

        /// <summary>
        /// Prints the angle with its unit, e.g. "90 deg".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", _value, _unit == AngleUnit.Degree ? "deg" : "rad");
        }
        #endregion
    }
}
