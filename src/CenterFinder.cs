/*
 * Computes the circle through three points by solving a linear system for the coefficients of the
 * general circle equation.
 */
using Rendario.LinearAlgebra;
using Rendario.Types;
using System;

namespace Rendario.AppliedMath
{
    public static class CenterFinder
    {
        public static void CalculateCircle(PointD p1, PointD p2, PointD p3, out PointD center, out double radius) 
        {
            ///((x-x_c)^2+(y-y_c)^2) = r^2
            ///((x-a)^2+(y-b)^2) = r^2
            ///(x^2-2xa+a^2+ y^2-2yb+b^2) = r^2
            ///(x^2+y^2) = 2xa+2yb+r^2-a^2-b^2 = 2xa+2yb+d
            Matrix m = new Matrix(3, 3);
            // Each row [x, y, 1] times the unknowns [D, E, F] equals -(x²+y²); collinear points
            // make this matrix singular.
            m[0][0] = p1.X; m[0][1] = p1.Y; m[0][2] = 1;
            m[1][0] = p2.X; m[1][1] = p2.Y; m[1][2] = 1;
            m[2][0] = p3.X; m[2][1] = p3.Y; m[2][2] = 1;

            Vector v = new Vector(3);
            v[0] = -p1.X * p1.X - p1.Y * p1.Y;
            v[1] = -p2.X * p2.X - p2.Y * p2.Y;
            v[2] = -p3.X * p3.X - p3.Y * p3.Y;

            LinearSystemSolver lss = new LinearSystemSolver(m);
            var r = lss.Inverse() * v;
            // D = -2a and E = -2b, so halving and negating gives the centre; e.g. (1,0), (0,1),
            // (-1,0) give D=E=0 and F=-1, so centre (0,0), radius 1.
            double xc = -r[0] / 2;
            double yc = -r[1] / 2;
            center = new PointD(xc, yc);
            radius = Math.Sqrt(xc*xc + yc*yc - r[2]);
        }
    }
}
