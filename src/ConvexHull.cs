/*
 * Builds the convex hull of a point set with a Graham scan. The integer and float overloads
 * convert points to GrahamPoint, rounding floats to whole pixels, and pass them to the core scan.
 * The scan picks a pivot, orders the other points by slope from it, and keeps only turns in one
 * direction. GetHullPoints converts the result back into integer points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rendario.LinearAlgebra;

namespace Rendario.AppliedMath
{
	public class ConvexHull
	{
		#region --- public methods ---

		#region --- compute ---

		public List<GrahamPoint> ComputeConvexHull(List<Point> pointsList)
		{
			List<GrahamPoint> points = new List<GrahamPoint>(pointsList.Count);
			foreach(Point p in pointsList)
			{
				points.Add(new GrahamPoint(p.X, p.Y));
			}
			return ComputeConvexHull(points);
		}

		public List<GrahamPoint> ComputeConvexHull(List<PointF> pointsList)
		{
			//Convert the points to the format used by graham scan.
			List<GrahamPoint> points = new List<GrahamPoint>(pointsList.Count);
			foreach(PointF p in pointsList)
			{
				// Rounding goes to the nearest integer, so 2.6 becomes 3, whereas the conversion
				// used by GetHullPoints truncates.
				points.Add(new GrahamPoint((int)Math.Round(p.X), (int)Math.Round(p.Y)));
			}
			return ComputeConvexHull(points);
		}
		#endregion --- compute ---

		#region --- utility ---

		public List<Point> GetHullPoints(List<GrahamPoint> grahmPoints)
		{
			List<Point> points = new List<Point>(grahmPoints.Count);
			foreach(GrahamPoint p in grahmPoints)
			{
				points.Add(p);
			}
			return points;
		}

		#endregion --- utility ---

		#endregion --- public methods ---

		#region --- private methods ---

		#region --- compute ---

		/// <summary>
		/// This algorithm is an implementation of the 'Graham Scan' algorithm.
		/// It forms boundaries that contain all of the points.
		/// </summary>
		public List<GrahamPoint> ComputeConvexHull(List<GrahamPoint> pointsList)
		{
			// With three or fewer points the caller's own list is returned, unsorted and not
			// copied.
			if (pointsList.Count <= 3)
			{
				return pointsList;
			}

			// The scan removes points as it goes, so it works on a copy of the caller's list.
			pointsList = new List<GrahamPoint>(pointsList);

			// The pivot is the leftmost point, with the lowest Y among ties, so every other point
			// has deltaX ≥ 0 and its slope orders it around the pivot.
			int pivotIndex = 0;
			GrahamPoint pivotPoint = pointsList[0];
			for (int i = 1, l = pointsList.Count; i < l; i++)
			{
				if (pointsList[i].X < pivotPoint.X || (pointsList[i].X == pivotPoint.X && pointsList[i].Y < pivotPoint.Y))
				{
					pivotPoint = pointsList[i];
					pivotIndex = i;
				}
			}
			pointsList.RemoveAt(pivotIndex);

			// The list was copied, but the GrahamPoint objects are shared, so the caller's points
			// have their Angle and Distance overwritten here.
			for (int i = 0, l = pointsList.Count; i < l; i++)
			{
				double deltaX = pointsList[i].X - pivotPoint.X;
				double deltaY = pointsList[i].Y - pivotPoint.Y;
				pointsList[i].Distance = deltaX * deltaX + deltaY * deltaY;
				// Angle holds a slope, not an angle. Points at the pivot's X get positive
				// infinity. For a pivot at (0, 0), the point (2, 1) gets 0.5 and (1, 3) gets 3.
				pointsList[i].Angle = deltaX == 0 ? double.PositiveInfinity : (float)deltaY / deltaX;
			}

			// CompareTo sorts by ascending slope and, for equal slopes, farthest first.
			pointsList.Sort();

			List<GrahamPoint> hullList = new List<GrahamPoint>();
			hullList.Add(pivotPoint);
			hullList.Add(pointsList[0]);
			pointsList.RemoveAt(0);
			GrahamPoint lastPoint = hullList[1];
			GrahamPoint secondLastPoint = hullList[0];
			while (pointsList.Count != 0)
			{
				GrahamPoint newPoint = pointsList[0];
				// Since the farthest point of each slope comes first, nearer points sharing its
				// slope are dropped, and so are copies of the pivot.
				if (newPoint.Angle == lastPoint.Angle || newPoint.Distance == 0)
				{
					pointsList.RemoveAt(0);
				}
				else if ((newPoint.X - secondLastPoint.X) * (lastPoint.Y - newPoint.Y) - (lastPoint.X - newPoint.X) * (newPoint.Y - secondLastPoint.Y) < 0)
				{
					// A negative cross product means the turn at the last point is kept, and the
					// new point joins the chain.
					hullList.Add(newPoint);
					pointsList.RemoveAt(0);
					secondLastPoint = lastPoint;
					lastPoint = newPoint;
				}
				else
				{
					// Otherwise the last hull point is popped, and the same new point is tested
					// again against the shorter chain.
					hullList.RemoveAt(hullList.Count - 1);
					lastPoint = secondLastPoint;
					secondLastPoint = hullList[hullList.Count - 2];
				}
			}

			return hullList;
		}
		#endregion --- compute ---

		#endregion --- private methods ---
	}
}
