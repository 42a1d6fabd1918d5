using System;
using System.Collections.Generic;
using System.Drawing;
using Rendario.AppliedMath;
using Rendario.AppliedMath.Alignment;
using Rendario.Types;

namespace Rendario.AppliedMath.Example
{
    /// <summary>
    /// Aligns stage and image coordinates from three lock pairs, and fits a circle around a few points.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Image = 2 x stage, turned by 90 degrees and shifted by (100, 50).
            Alignment3Point alignment = new Alignment3Point();
            alignment.AddLockPair(new AlignmentPair(new PointD(100, 50), new PointD(0, 0)));
            alignment.AddLockPair(new AlignmentPair(new PointD(100, 70), new PointD(10, 0)));
            alignment.AddLockPair(new AlignmentPair(new PointD(80, 50), new PointD(0, 10)));

            PointD stage = new PointD(5, 5);
            PointD image = alignment.TransformToAlignedCoordinates(stage);
            Console.WriteLine("Stage {0} is image {1}, and back {2}", stage, image, alignment.TransformToBaseCoordinates(image));

            List<PointF> points = new List<PointF> { new PointF(0, 0), new PointF(4, 0), new PointF(2, 3), new PointF(2, 1) };
            CircleParameters circle = new ComputationalGeometry().ComputeMinimimEnclosingCircle(points);
            Console.WriteLine("Smallest circle around the points: centre ({0:0.###}, {1:0.###}), radius {2:0.###}", circle.CenterX, circle.CenterY, circle.Radius);
        }
    }
}
