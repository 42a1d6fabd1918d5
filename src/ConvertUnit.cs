using System;

using Rendario.Types;

namespace Rendario.AppliedMath
{
    /// <summary>
    /// A class implementing the typical goniometric transformations and distance scaling transformation defined as static methods.
    /// </summary>
    public static class ConvertUnit
    {
        private const Double _ConvertMMToMicrons = 1000.0;
        /// <summary>
        /// Set once in the static constructor; degrees times π/180, e.g. 180 gives π.
        /// </summary>
        private static readonly double _ConvertToRadians;

        /// <summary>
        /// A static constructor of the class for calculating conversion factor for degrees.
        /// </summary>
        static ConvertUnit()
        {
            _ConvertToRadians = Math.PI / 180.0;
        }

        /// <summary>
        /// A method which converts degrees to radians.
        /// </summary>
        public static double RadianFromDegree(double degrees)
        {
            return degrees * _ConvertToRadians;
        }

        /// <summary>
        /// A method which converts radians to degrees.
        /// </summary>
        public static double DegreeFromRadian(double radians)
        {
            // Example: π radians gives 180 degrees.
            return radians / _ConvertToRadians;
        }

        /// <summary>
        /// A method which converts microns to millimeters.
        /// </summary>
        public static double MMFromMicrons(double microns)
        {
            // Example: 2500 microns gives 2.5 mm.
            return microns / _ConvertMMToMicrons;
        }

        /// <summary>
        /// A method which converts millimeters to microns.
        /// </summary>
        public static double MicronsFromMM(double mm)
        {
            return mm * _ConvertMMToMicrons;
        }

        /// <summary>
        /// A method which converts millimeters to microns. Applies to a 2D vector.
        /// </summary>
        public static PointD MicronsFromMM(PointD mm)
        {
            return new PointD(mm.X * _ConvertMMToMicrons, mm.Y * _ConvertMMToMicrons);
        }

        /// <summary>
        /// A method which converts microns to millimeters. Applies to a 2D vector.
        /// </summary>
        public static PointD MMFromMicrons(PointD microns)
        {
            return microns / _ConvertMMToMicrons;
        }
    }
}
