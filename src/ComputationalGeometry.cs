/*
 * Geometric routines over point sets and circles in image coordinates. The minimum enclosing
 * circle is built incrementally over a shuffled copy of the points. Each point that falls outside
 * the current circle triggers a rebuild that puts it on the boundary, narrowing through one-point,
 * two-point and three-point circles. The minimum enclosing ellipse reweights the points through
 * small matrix helpers until the weights settle, then reads centre, axes and angle from a weighted
 * covariance. Further methods test a circle against an image size and measure how much of its
 * circumference lies inside it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using Rendario.LinearAlgebra;

namespace Rendario.AppliedMath 
{
	/// <summary>
	/// This class contains methods that implement various computational geometry algorithms.
	/// </summary>
	public class ComputationalGeometry
	{
		/// <summary>
		/// Returns null for an empty list. After step i the circle encloses points 0..i, so a point
		/// that falls outside must lie on the new circle, which is rebuilt from the earlier points.
		/// </summary>
		public CircleParameters ComputeMinimimEnclosingCircle(List<PointF> points)
		{
			List<PointF> pointsList = new List<PointF>(points);
			// Shuffling a copy leaves the caller's order alone, and the random order is what keeps
			// rebuilds rare on average.
			this.Shuffle(pointsList);

			CircleParameters circle = null;
			for(int i = 0; i < pointsList.Count; i++)
			{
				if (circle == null || !IsPointInCircle(pointsList[i], circle))
				{
					circle = ComputeCircleOnePoint(pointsList, i);
				}
			}

			return circle;
		}

		public EllipseParameters ComputeMinimumEnclosingEllipse(List<Point> points, double tolerance = 0.001)
		{
			// Every point starts with weight 1/n. The weights keep summing to one because each
			// update scales them all by 1 − step and adds step to a single entry.
			Vector u = new Vector(points.Count);
			for(int i = 0; i < u.Count; i++)
			{
				u[i] = 1 / (double)points.Count;
			}

			// Points become columns (x, y, 1), so the 3×3 matrix below captures position as well
			// as spread.
			Matrix q = ToHomogeneousPointMatrix(points);

			int count = 1;
			double error = 1;
			while (error > tolerance)
			{
				Matrix qtran = q.Transpose();
				Matrix m = DiagMult(q, u) * qtran;
				LinearSystemSolver mSolver = new LinearSystemSolver(m);
				Matrix M = qtran * mSolver.Inverse() * q;

				int jIndex;
				double maximum = GetDiagMax(M, out jIndex);
				// The step moves weight toward the point with the largest M[j][j]. For a maximum
				// of 4 the step is 1/9, so every weight shrinks by 8/9 and point j gains 1/9.
				double stepSize = (maximum - 3) / (3 * (maximum - 1));
				Vector newU = ScalarMult(u, 1 - stepSize);
				newU[jIndex] += stepSize;
				error = SSD(newU, u);
				count++;

				u = newU;
				// count starts at 1 and grows once per pass, so null is returned after 1000 passes
				// in which the change in weights never fell to tolerance.
				if(count > 1000)
				{
					return null;
				}
            }

			Matrix p = ToPointMatrix(points);
			// The centre is the weighted mean of the points, and cc below is their weighted
			// covariance about it.
			Vector c = p * u;
			Matrix cc = DiagMult(p, u) * p.Transpose() - OuterProduct(c, c);
			LinearSystemSolver ccSoler = new LinearSystemSolver(cc);
			Matrix sqrtA = 0.5 * ccSoler.Inverse();
			// The inner square root below undoes this squaring, so each semi-axis is 1/√λ for an
			// eigenvalue λ of 0.5·cc⁻¹.
			Matrix A = sqrtA * sqrtA.Transpose();

			EigenSolver eSolver = new EigenSolver(A);
			Vector eigenValues = eSolver.GetRealEigenValues();

			double axisA = Math.Sqrt(1 / Math.Sqrt(eigenValues[0]));
			double axisB = Math.Sqrt(1 / Math.Sqrt(eigenValues[1]));

			Matrix eigenVectors = eSolver.GetEigenVectors();
			Vector baseVector = new Vector(2);
			baseVector[0] = 1;
			baseVector[1] = 0;

			// Multiplying by (1, 0) picks the first eigenvector column. Its direction, turned back
			// by π/2, becomes AxisAngle.
			Vector rotationVector = eigenVectors * baseVector;

			return new EllipseParameters()
			{
				CenterX = c[0],
				CenterY = c[1],
				AxisA = axisA,
				AxisB = axisB,
				AxisAngle = Math.Atan2(rotationVector[1], rotationVector[0]) - (Math.PI / 2)
			};
		}

		/// <summary>
		/// Returns the signed perpendicular distance, not its square, from p3 to the line A·x + B·y
		/// + C = 0 through p1 and p2. For p1 = (0, 0), p2 = (1, 0) and p3 = (0, 2), A = 0, B = 1, C
		/// = 0 and the result is 2. A point below that line gives a negative value, and coinciding
		/// p1 and p2 make the divisor zero.
		/// </summary>
		public double dPerpSq(PointF p1, PointF p2, PointF p3)
		{
			double A = p1.Y - p2.Y;
			double B = p2.X - p1.X;
			double C = (p1.X - p2.X) * p1.Y + (p2.Y - p1.Y) * p1.X;
			return (A * p3.X + B * p3.Y + C) / Math.Sqrt(A * A + B * B);
		}

		public bool DiskInBox(CircleParameters bp, Size imgSize)
		{
			// The right and bottom tests are strict, so a disk touching x = Width or y = Height
			// counts as outside.
			if(bp.CenterX - bp.Radius >= 0 && bp.CenterX + bp.Radius < imgSize.Width && bp.CenterY - bp.Radius >= 0 && bp.CenterY + bp.Radius < imgSize.Height)
			{
				return true;
			}
			return false;
		}

		public bool DiskSmallerThanBox(CircleParameters bp, Size imgSize)
		{
			// Width / 2 and Height / 2 are integer divisions, so for a width of 5 the radius must
			// be under 2.
			if(bp.Radius < imgSize.Width / 2 && bp.Radius < imgSize.Height / 2)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns, in radians from 0 to 2π, how much of the circle's circumference lies inside the
		/// box. It gathers rounded crossings of the circle with the four edge lines, sorts them by
		/// angle about the centre, and removes each arc between neighbours whose midpoint falls
		/// outside. With no crossings nothing is removed and 2π is returned.
		/// </summary>
		public double FindRegionInBox(CircleParameters bp, Size imgSize)
		{
			double maxR = bp.Radius * bp.Radius;
			int x, y;
			List<PointAngle> pointList = new List<PointAngle>();

			y = 0;
			// A negative value means the circle never reaches this edge line, so no crossing is
			// taken from it.
			if (maxR - Math.Pow(bp.CenterY - y, 2) >= 0)
			{
				x = (int)Math.Round(bp.CenterX - Math.Sqrt(maxR - Math.Pow(bp.CenterY - y, 2)));
				if (x >= 0 && x < imgSize.Width)
				{
					pointList.Add(new PointAngle(x, y, bp));
				}

				x = (int)Math.Round(bp.CenterX + Math.Sqrt(maxR - Math.Pow(bp.CenterY - y, 2)));
				if (x >= 0 && x < imgSize.Width)
				{
					pointList.Add(new PointAngle(x, y, bp));
				}
			}

			y = imgSize.Height;
			if (maxR - Math.Pow(bp.CenterY - y, 2) >= 0)
			{
				x = (int)Math.Round(bp.CenterX - Math.Sqrt(maxR - Math.Pow(bp.CenterY - y, 2)));
				if (x >= 0 && x < imgSize.Width)
				{
					pointList.Add(new PointAngle(x, y, bp));
				}

				x = (int)Math.Round(bp.CenterX + Math.Sqrt(maxR - Math.Pow(bp.CenterY - y, 2)));
				if (x >= 0 && x < imgSize.Width)
				{
					pointList.Add(new PointAngle(x, y, bp));
				}
			}

			x = 0;
			if (maxR - Math.Pow(bp.CenterX - x, 2) >= 0)
			{
				y = (int)Math.Round(bp.CenterY - Math.Sqrt(maxR - Math.Pow(bp.CenterX - x, 2)));
				if (y >= 0 && y < imgSize.Height)
				{
					pointList.Add(new PointAngle(x, y, bp));
				}

				y = (int)Math.Round(bp.CenterY + Math.Sqrt(maxR - Math.Pow(bp.CenterX - x, 2)));
				if (y >= 0 && y < imgSize.Height)
				{
					pointList.Add(new PointAngle(x, y, bp));
				}
			}

			x = imgSize.Width;
			if (maxR - Math.Pow(bp.CenterX - x, 2) >= 0)
			{
				y = (int)Math.Round(bp.CenterY - Math.Sqrt(maxR - Math.Pow(bp.CenterX - x, 2)));
				if (y >= 0 && y < imgSize.Height)
				{
					pointList.Add(new PointAngle(x, y, bp));
				}

				y = (int)Math.Round(bp.CenterY + Math.Sqrt(maxR - Math.Pow(bp.CenterX - x, 2)));
				if (y >= 0 && y < imgSize.Height)
				{
					pointList.Add(new PointAngle(x, y, bp));
				}
			}

			double fullArea = 2 * Math.PI;
			// For example, centre (0, 50), radius 10 and a 100×100 box cross only x = 0, at angles
			// −π/2 and π/2. The arc from −π/2 has midpoint (10, 50), which is inside. The wrapped
			// arc from π/2 has midpoint (−10, 50), which is outside, so π is removed and π is
			// returned.
			pointList.Sort(delegate(PointAngle p1, PointAngle p2) { return p1.Angle.CompareTo(p2.Angle); });
			for (int i = 1; i <= pointList.Count; i++)
			{
				// i % Count wraps the last pair back to the first crossing, and Modulus keeps that
				// wrapped difference positive.
				double area = Modulus(pointList[i % pointList.Count].Angle - pointList[i-1].Angle, 2 * Math.PI);
				double avgAngle = (area / 2) + pointList[i-1].Angle;
				PointAngle midPoint = new PointAngle((int)Math.Round(bp.Radius * (Math.Cos(avgAngle)) + bp.CenterX), 
													(int)Math.Round(bp.Radius * (Math.Sin(avgAngle)) + bp.CenterY), bp);

				if (midPoint.X < 0 || midPoint.X >= imgSize.Width || midPoint.Y < 0 || midPoint.Y >= imgSize.Height)
				{
					fullArea -= Modulus(pointList[i % pointList.Count].Angle - pointList[i-1].Angle, 2 * Math.PI);
				}
			}

			return fullArea;
		}

		/// <summary>
		/// The % operator keeps the sign of the dividend, so a negative remainder is raised by one
		/// divisor: Modulus(−1, 2π) is 2π − 1.
		/// </summary>
		public double Modulus(double dividend, double divisor)
		{
			double val = dividend % divisor;
			if(val >= 0)
			{
				return val;
			}
			return val + divisor;
		}

		/// <summary>
		/// Starts from a zero-radius circle on point i and widens it for each earlier point left
		/// outside. The first such point gives the circle with that pair as diameter; later ones
		/// need a circle through both i and j.
		/// </summary>
		private CircleParameters ComputeCircleOnePoint(List<PointF> points, int i)
		{
			CircleParameters circle = new CircleParameters()
			{
				CenterX = points[i].X,
				CenterY = points[i].Y,
				Radius = 0
			};

			for (int j = 0; j < i; j++)
			{
				if (!IsPointInCircle(points[j], circle) && circle != null)
				{
					if(circle.Radius == 0)
					{
						circle = ComputeCirumscribedCircleLine(points[i], points[j]);
					}
					else
					{
						circle = ComputeCircleTwoPoints(points, i, j);
					}
				}
			}

			return circle;
		}

		/// <summary>
		/// The smallest circle through i and j, with that pair as diameter, is tried first.
		/// Otherwise each earlier k gives a circle through i, j and k, and candidates are split by
		/// which side of line i–j point k lies on. On each side the circle whose centre lies
		/// farthest toward that side is kept, and the smaller of the two survivors is returned,
		/// with the left one winning ties.
		/// </summary>
		private CircleParameters ComputeCircleTwoPoints(List<PointF> points, int i, int j)
		{
 			CircleParameters circle = ComputeCirumscribedCircleLine(points[i], points[j]);

			if(ArePointsInCircle(points, circle, j))
			{
				return circle;
			}

 			CircleParameters leftCircle = null;
 			CircleParameters rightCircle = null;

 			for (int k = 0; k < j; k++)
			{
				double crossProd = this.dPerpSq(points[i], points[j], points[k]);
				CircleParameters newCircle = ComputeCirumscribedCircle(points[i], points[j], points[k]);

				if (newCircle != null)
				{
					if ((crossProd > 0) && (leftCircle == null || dPerpSq(points[i], points[j], new PointF((float)newCircle.CenterX, (float)newCircle.CenterY)) >
																  dPerpSq(points[i], points[j], new PointF((float)leftCircle.CenterX, (float)leftCircle.CenterY))))
					{
						leftCircle = newCircle;
					}

					if ((crossProd < 0) && (rightCircle == null || dPerpSq(points[i], points[j], new PointF((float)newCircle.CenterX, (float)newCircle.CenterY)) <
																  dPerpSq(points[i], points[j], new PointF((float)rightCircle.CenterX, (float)rightCircle.CenterY))))
					{
						rightCircle = newCircle;
					}
				}
			}

			return rightCircle == null || (leftCircle != null && leftCircle.Radius <= rightCircle.Radius) ? leftCircle : rightCircle;
		}

		private CircleParameters ComputeCirumscribedCircle(PointF p1, PointF p2, PointF p3)
		{
			// Twice the signed triangle area; zero means collinear or coinciding points and no circle.
			double d = 2.0 * ((double)p1.X * (p2.Y - p3.Y) + (double)p2.X * (p3.Y - p1.Y) + (double)p3.X * (p1.Y - p2.Y));

			// A null here makes ComputeCircleTwoPoints skip that k.
			if (d == 0)
			{
				return null;
			}

			double s1 = (double)p1.X * p1.X + (double)p1.Y * p1.Y;
			double s2 = (double)p2.X * p2.X + (double)p2.Y * p2.Y;
			double s3 = (double)p3.X * p3.X + (double)p3.Y * p3.Y;
			// The centre solves the perpendicular-bisector equations. s1, s2 and s3 are the
			// squared distances of the three points from the origin.
			double x = (s1 * (p2.Y - p3.Y) + s2 * (p3.Y - p1.Y) + s3 * (p1.Y - p2.Y)) / d;
			double y = (s1 * (p3.X - p2.X) + s2 * (p1.X - p3.X) + s3 * (p2.X - p1.X)) / d;

			double r1 = Math.Sqrt((x - p1.X) * (x - p1.X) + (y - p1.Y) * (y - p1.Y));

			return new CircleParameters()
			{
				CenterX = x,
				CenterY = y,
				Radius = r1
			};
		}

		private CircleParameters ComputeCirumscribedCircleLine(PointF p1, PointF p2)
		{
 			double r = Math.Sqrt(Math.Pow(p1.X-p2.X, 2) + Math.Pow(p1.Y-p2.Y, 2)) / 2;

 			return new CircleParameters()
			{
				CenterX = (p1.X + p2.X) / 2,
				CenterY = (p1.Y + p2.Y) / 2,
				Radius = r
			};
		}

		private bool ArePointsInCircle(List<PointF> points, CircleParameters c, int j)
		{
			// Only points before index j are checked, matching the prefix the incremental build
			// has already enclosed.
			for (int i = 0; i < j; i++)
			{
				if (!IsPointInCircle(points[i], c))
				{
					return false;
				}
			}

			return true;
		}

		private const double epsilon = 0.0000001;
		private bool IsPointInCircle(PointF p, CircleParameters c)
		{
			if(c == null)
			{
				return false;
            }

			// epsilon lets points on the boundary count as inside despite rounding, so a point
			// that defines the circle does not fail its own test.
			return Math.Sqrt(Math.Pow(p.X-c.CenterX, 2) + Math.Pow(p.Y-c.CenterY, 2)) < c.Radius + epsilon;
		}

		/// <summary>
		/// Swaps each position, from the end backward, with a random position at or before it,
		/// which gives every order an equal chance. A new Random is created on each call.
		/// </summary>
		private void Shuffle<T>(IList<T> list)
		{
			Random rng = new Random();
			int n = list.Count;
			while (n > 1)
			{
				n--;
				int k = rng.Next(n + 1);

				T value = list[k];
				list[k] = list[n];
				list[n] = value;
			}
		}

		/// <summary>
		/// Returns the Euclidean length of v − u, which serves as the ellipse convergence measure.
		/// </summary>
		private double SSD(Vector v, Vector u)
		{
			double sum = 0;
			for (int i = 0; i < v.Count; i++)
			{
				sum += Math.Pow(v[i] - u[i], 2);
			}

			return Math.Sqrt(sum);
		}

		private void InPlacePerElementSubtraction(Matrix m, double s)
		{
			for (int c = 0; c < m.Columns(); c++)
			{
				for (int r = 0; r < m.Rows(); r++)
				{
					m[r][c] -= s;
				}
			}
		}

		private Vector ScalarMult(Vector v, double s)
		{
			Vector newV = new Vector(v.Count);
			for (int c = 0; c < v.Count; c++)
			{
				newV[c] = v[c] * s;
			}

			return newV;
		}

		/// <summary>
		/// Walks the diagonal of a square matrix. For an empty matrix it returns double.MinValue
		/// with index −1.
		/// </summary>
		private double GetDiagMax(Matrix m, out int index)
		{
			index = -1;
			double max = double.MinValue;
			for (int c = 0; c < m.Columns(); c++)
			{
				if (m[c][c] > max)
				{
					max = m[c][c];
					index = c;
				}
			}

			return max;
		}

		private Matrix DiagMult(Matrix m, Vector v)
		{
			// Scales column c by v[c], which equals m times diag(v) without forming the diagonal
			// matrix.
			Matrix mNew = new Matrix(m.Rows(), m.Columns());
			for (int c = 0; c < m.Columns(); c++)
			{
				for (int r = 0; r < m.Rows(); r++)
				{
					mNew[r][c] = v[c] * m[r][c];
				}
			}
			return mNew;
		}

		private Matrix ToHomogeneousPointMatrix(List<Point> points)
		{
			Matrix m = new Matrix(3, points.Count);
			for (int i = 0; i < points.Count; i++)
			{
				m[0][i] = points[i].X;
				m[1][i] = points[i].Y;
				m[2][i] = 1;
			}

			return m;
		}

		private Matrix ToPointMatrix(List<Point> points)
		{
			Matrix m = new Matrix(2, points.Count);
			for (int i = 0; i < points.Count; i++)
			{
				m[0][i] = points[i].X;
				m[1][i] = points[i].Y;
			}

			return m;
		}

		private Matrix OuterProduct(Vector u, Vector v)
		{
			Matrix m = new Matrix(u.Count, v.Count);
			for (int r = 0; r < u.Count; r++)
			{
				for (int c = 0; c < v.Count; c++)
				{
					m[r][c] = u[r] * v[c];
				}
			}

			return m;
		}

		private sealed class PointAngle
		{
			public int X, Y;
			public double Angle;

			/// <summary>
			/// Atan2 gives the angle about the circle's centre in (−π, π], which is the order
			/// FindRegionInBox sorts by.
			/// </summary>
			public PointAngle(int x, int y, CircleParameters bp)
			{
				this.X = x;
				this.Y = y;
				this.Angle = Math.Atan2(y - bp.CenterY, x - bp.CenterX);
			}
		}
	}
}
