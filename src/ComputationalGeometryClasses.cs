using System;
using System.Drawing;

namespace Rendario.AppliedMath
{
	/// <summary>
	/// Class designed to fit number of Graham Scan.
	/// </summary>
	public class GrahamPoint
		: IComparable
	{
		/// <summary>
		/// Initializes a new instance of the GrahamPoint class.
		/// </summary>
		public GrahamPoint(double xCord, double yCord)
		{
			X = xCord;
			Y = yCord;
			Angle    = 0;
			Distance = 0;
			Flagged  = false;
		}

		/// <summary>
		/// Comparison function for sorting points.
		/// </summary>
		public int CompareTo(object obj)
		{
			// Throws InvalidCastException if obj is not a GrahamPoint.
			GrahamPoint other = (GrahamPoint)obj;
			if (this.Angle < other.Angle) return -1;
			if (this.Angle > other.Angle) return +1;
			// On equal angles the farther point sorts first. The scan then drops the nearer points
			// on the same ray.
			if (this.Distance < other.Distance) return +1;
			if (this.Distance > other.Distance) return -1;

			return 0;
		}

		/// <summary>
		/// Truncates toward zero, so -0.5 becomes 0 and not -1.
		/// </summary>
		public static implicit operator Point(GrahamPoint point)
		{
			return new Point((int)point.X, (int)point.Y);
		}

		public static implicit operator PointF(GrahamPoint point)
		{
			return new PointF((float)point.X, (float)point.Y);
		}

		public double X;
		public double Y;
		public double Angle;
		public double Distance;
		public bool Flagged;
	}

	[Serializable()]
	public class CircleParameters
	{
		public double Radius;
		public double CenterX;
		public double CenterY;
	}


	///<summary>
	///Holds an ellipse. Success is set if a valid ellipse was fit.
	///Center is in image coords (cols, rows).
	///AxisA is semimajor axis, AxisB semiminor axis, angle is from X, radians.
	///</summary>
	[Serializable()]
	public class EllipseParameters
	{
		public bool Success;
		public double AxisA;
		public double AxisB;
		public double AxisAngle;
		public double CenterX;
		public double CenterY;
		public double[] Coefficients;

		public double RMSD; //RMS error

		#region --- xml persistence methods ---

		/// <summary>
		/// This constructor is used for persistence. DO NOT DELETE!
		/// </summary>
		public EllipseParameters() 
		{
		}

		#endregion --- xml persistence methods ---
	}
}
