/*
 * Maps planar points between a base frame and an aligned frame. An abstract class holds one
 * TransformData pair, which the constructor creates and subclasses may replace through TransData.
 * Each of the two public conversions hands the point to one Transform of that pair, and subclasses
 * supply IsDefined.
 */
using System;
using System.Text;
using Rendario.Types;

namespace Rendario.AppliedMath.Alignment
{
	public abstract class AlignmentBase
		: IPlanarTransform
	{
		#region ---- public management ----

		public abstract bool IsDefined
		{
			get;
		}

		#endregion ---- public management ----

		#region --- protected management ---

		protected AlignmentBase()
		{
			_transData = new TransformData();
		}

		/// <summary>
		/// Subclasses assign this to install their own pair. The public conversions read the
		/// backing field on every call, so a new value takes effect at once.
		/// </summary>
		protected TransformData TransData
		{
			get
			{
				return _transData;
			}

			set
			{
				_transData = value;
			}
		}

		private TransformData _transData;
		#endregion --- protected management ---

		#region --- Public Methods ---

		public PointD TransformToAlignedCoordinates(PointD baseCoordinates)
		{
			// A null assigned through TransData would make this member access throw.
			return _transData.ToAlignedTransform.Convert(baseCoordinates);
		}

		public PointD TransformToBaseCoordinates(PointD alignedCoordinates)
		{
			return _transData.ToBaseTransform.Convert(alignedCoordinates);
		}

		#endregion --- Public Methods ---

		#region --- instanced classes ---

		// Generic transform for rot R - trans.
		protected class Transform
		{
			public Transform()
			{
				_skew = new MatrixD();
				_shift = PointD.NULL;
			}

			public Transform(double defaultSkew)
			{
				_skew = new MatrixRotD(defaultSkew);
				_shift = PointD.NULL;
			}

			public MatrixD Skew
			{
				get
				{
					return _skew;
				}

				set
				{
					_skew = value;
				}
			}

			public PointD Shift
			{
				get
				{
					return _shift;
				}

				set
				{
					_shift = value;
				}
			}

			public PointD Convert(PointD vector)
			{
				// The shift is added before the matrix is applied. A transform that undoes one
				// with matrix S and shift t therefore needs matrix S⁻¹ and shift −S·t, not simply
				// −t. For example, with S the identity and t = (2, 3), the point (1, 1) maps to
				// (3, 4).
				return _skew * (vector + _shift);
			}


			private MatrixD _skew;
			private PointD _shift;
		}

		protected class TransformData
		{
			public TransformData()
			{
				_toAlignedTransform = new Transform();
				_toBaseTransform = new Transform();
			}

			/// <summary>
			/// The base transform is built from the negated argument while both shifts stay at
			/// PointD.NULL. Any shift set later must keep the two transforms matched in the way
			/// described for Convert.
			/// </summary>
			public TransformData(double defaultSkew)
			{
				_toAlignedTransform = new Transform(defaultSkew);
				_toBaseTransform = new Transform(-defaultSkew);
			}

			public Transform ToAlignedTransform
			{
				get
				{
					return _toAlignedTransform;
				}
				set
				{
					_toAlignedTransform = value;
				}
			}

			public Transform ToBaseTransform
			{
				get
				{
					return _toBaseTransform;
				}
				set
				{
					_toBaseTransform = value;
				}
			}

			private Transform _toAlignedTransform;
			private Transform _toBaseTransform;
		}

		#endregion --- instanced classes ---
	}
}
