/*
 * Keeps up to three pairs of matched base and aligned points and derives from them the transform
 * in both directions between the two coordinate systems. Each public change to the pairs, or to
 * the default deskew angle, works on a copy (AlignmentData), recomputes the transform from the
 * whole list in CalculateTransform, and only then commits list and transform through
 * AcceptAlignment. One pair sets only the shifts, two pairs fit a rotation with uniform scale, and
 * three pairs fit a full linear skew. Point sets that make a solve or inversion singular raise
 * InvalidAlignmentOperationException.
 */
using System;
using System.Collections.Generic;
using Rendario.Types;

namespace Rendario.AppliedMath.Alignment
{
    /// <summary>
    /// Implements alignment using up to three points.
    /// Number of alignment points can be added up to 3.
    /// When fewer then three points were added new transformation will be calculated
    /// using linear approximation.
    /// </summary>
    public class Alignment3Point : AlignmentBase
    {
        /// <summary>
        /// Scratch holder for a candidate list and transform, so a failed recalculation leaves the
        /// committed list and TransData untouched.
        /// </summary>
        private class AlignmentData
        {
            private List<AlignmentPair> _alignmentDataPairList;
            private TransformData _transData;

            public AlignmentData()
                :
                this(new List<AlignmentPair>())
            { }

            public AlignmentData(List<AlignmentPair> pairListToCopy)
            {
                // Copies the list, so the Add, set and RemoveAt calls made by the public methods
                // change only the candidate and never _pairList.
                _alignmentDataPairList = new List<AlignmentPair>(pairListToCopy);
                _transData = new TransformData();
            }

            public List<AlignmentPair> PairList
            {
                get
                {
                    return _alignmentDataPairList;
                }
                set
                {
                    _alignmentDataPairList = value;
                }
            }

            public TransformData TransData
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

        }
        #region "Constant definitions"
        /// <summary>
        /// Caps the pair count; CalculateTransform has a case for each count from 0 to this value.
        /// </summary>
        const int _maximumNumberOfAlgPairs = 3;
        private const string _invalidNumberOfPointsMessage = "Number of alignment points must be smaller or equal to {0}";
        private const string _invalidAlignmentPointsMessage = "Invalid alignment coordinates. This may be caused by equal or collinear points. ";
        #endregion

        #region "Attributes"
        /// <summary>
        /// Replaced as a whole by AcceptAlignment rather than edited in place.
        /// </summary>
        private List<AlignmentPair> _pairList = null;
        private double _defaultDeskewAngle;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Alignment3Point()
        {
            _pairList = new List<AlignmentPair>();
        }
        #endregion

        #region "Public methods"
        /// <summary>
        /// Adds a pair of alignment points.
        /// </summary>
        /// <param name="algPair"> The pair of points to add. </param>
        public void AddLockPair(AlignmentPair algPair)
        {
            // Count is checked before copying, so a fourth pair throws without any recalculation.
            if (_pairList.Count < _maximumNumberOfAlgPairs)
            {
                AlignmentData algData = new AlignmentData(_pairList);
                algData.PairList.Add(algPair);
                // Runs before AcceptAlignment; if it throws, for example for a duplicate base
                // point, the new pair is dropped and the previous alignment stays.
                CalculateTransform(algData, _defaultDeskewAngle);
                AcceptAlignment(algData);
            }
            else
            {
                throw new InvalidAlignmentOperationException(string.Format(_invalidNumberOfPointsMessage, _maximumNumberOfAlgPairs));
            }
        }

        /// <summary>
        /// Replaces an existing pair of alignment points at a given position/index.
        /// </summary>
        /// <param name="algPair">  The new pair of points. </param>
        /// <param name="index"> Where to place new pair of points within current array. </param>
        public void ReplaceLockPair(int index, AlignmentPair algPair)
        {
            // Rejects indices outside the current list before the copy's indexer is used.
            CheckAlignmentPointIndex(index);
            AlignmentData algData = new AlignmentData(_pairList);
            algData.PairList[index] = algPair;
            CalculateTransform(algData, _defaultDeskewAngle);
            AcceptAlignment(algData);
        }

        /// <summary>
        /// Removes a pair of alignment points from a given position.
        /// </summary>
        /// <param name="index"> Where to remove the pair of points within current array. </param>
        public void RemoveLockPair(int index)
        {
            CheckAlignmentPointIndex(index);
            AlignmentData algData = new AlignmentData(_pairList);
            // Later pairs move down one index, and the first remaining pair becomes the anchor for
            // the shifts.
            algData.PairList.RemoveAt(index);
            CalculateTransform(algData, _defaultDeskewAngle);
            AcceptAlignment(algData);
        }

        /// <summary>
        /// Returns a pair of alignment points at a given position.
        /// </summary>
        /// <param name="index"> The position of the alignment pair within array. </param>
        public AlignmentPair GetLockPair(int index)
        {
            return _pairList[index];
        }

        /// <summary>
        /// Removes all pairs of alignment points.
        /// </summary>
        public void DeleteAllLockPairs()
        {
            _pairList.Clear();
            // Matches what CalculateTransform builds for an empty list, without going through the
            // copy.
            TransData = new TransformData(_defaultDeskewAngle);
        }

        /// <summary>
        /// Returns number of alignment pairs in actual alignment.
        /// </summary>
        public int NumberOfPoints
        {
            get
            {
                return _pairList.Count;
            }
        }

        /// <summary>
        /// Returns true if at least one alignment pair of points has been defined, otherwise returns false.
        /// </summary>
        public override bool IsDefined
        {
            get
            {
                // A single pair already counts as defined, although it sets only shifts.
                return (_pairList.Count > 0);
            }
        }

        /// <summary>
        /// Set and get default deskew angle in degrees.
        /// </summary>
        public double DefaultDeskewAngle
        {
            get
            {
                return _defaultDeskewAngle;
            }
            set
            {
                _defaultDeskewAngle = value;
                // The new angle only changes the result when 0 or 1 pairs are held; with 2 or 3
                // pairs the skew comes from the points.
                AlignmentData algData = new AlignmentData(_pairList);
                CalculateTransform(algData, _defaultDeskewAngle);
                AcceptAlignment(algData);
            }
        }

        #endregion

        #region "Private methods"
        /// <summary>
        /// Writes the skews before the shifts because CalculateTransformShifts reads the skews.
        /// </summary>
        private static void CalculateTransform(AlignmentData algData, double defaultSkew)
        {
            switch (algData.PairList.Count)
            {
                case 0:
                    algData.TransData = new TransformData(defaultSkew);
                    break;

                // Skews come from TransformData(defaultSkew); the single pair then fixes only the
                // shifts.
                case 1:
                    algData.TransData = new TransformData(defaultSkew);
                    AlignmentPair algPair1 = algData.PairList[0];
                    CalculateTransformShifts(algPair1, algData.TransData);
                    break;

                // This case keeps the TransformData created with algData and overwrites its skews
                // and shifts, so defaultSkew is not used.
                case 2:
                    AlignmentPair algPair = algData.PairList[0];
                    AlignmentPair algPair2 = algData.PairList[1];

                    PointD alignedDelta = algPair2.AlignedCoordinates - algPair.AlignedCoordinates;
                    PointD baseDelta = algPair2.BaseCoordinates - algPair.BaseCoordinates;

                    MatrixLinearD baseMatrix = new MatrixLinearD();
                    baseMatrix.SetRow(MatrixLinearD.Order.First, baseDelta);
                    // The second row (y, -x) limits the fit to a matrix [[a, b], [-b, a]], that
                    // is, rotation with uniform scale. Its determinant is -(x² + y²), so it is
                    // singular only when the two base points coincide.
                    baseMatrix.SetRow(MatrixLinearD.Order.Second, new PointD(baseDelta.Y, -baseDelta.X));

                    PointD toAlignedSkew = SolveEquation(alignedDelta, baseMatrix);
                    // Worked example: base delta (1,0) and aligned delta (0,1) give a = 0 and b =
                    // -1, so the matrix is [[0,-1],[1,0]]. It maps (1,0) to (0,1), a 90° turn
                    // counterclockwise.
                    MatrixLinearD toAlignedSkewMatrix = new MatrixLinearD(toAlignedSkew.X, toAlignedSkew.Y, -toAlignedSkew.Y, toAlignedSkew.X);

                    algData.TransData.ToAlignedTransform.Skew = toAlignedSkewMatrix;
                    algData.TransData.ToBaseTransform.Skew = ComputeToStageSkew(toAlignedSkewMatrix);

                    CalculateTransformShifts(algPair, algData.TransData);
                    break;

                // Three pairs determine all four skew elements; the shift is anchored on the first
                // pair.
                case 3:
                    AlignmentPair pair1 = algData.PairList[0];
                    AlignmentPair pair2 = algData.PairList[1];
                    AlignmentPair pair3 = algData.PairList[2];
                    PointD alignedDelta21 = pair2.AlignedCoordinates - pair1.AlignedCoordinates;
                    PointD baseDelta21 = pair2.BaseCoordinates - pair1.BaseCoordinates;
                    PointD alignedDelta32 = pair3.AlignedCoordinates - pair2.AlignedCoordinates;
                    PointD baseDelta32 = pair3.BaseCoordinates - pair2.BaseCoordinates;

                    MatrixLinearD baseDeltaMatrix = new MatrixLinearD();
                    baseDeltaMatrix.SetRow(MatrixLinearD.Order.First, baseDelta21);
                    // Rows are the two base deltas; this matrix is singular when the three base
                    // points are collinear or two of them coincide.
                    baseDeltaMatrix.SetRow(MatrixLinearD.Order.Second, baseDelta32);

                    MatrixLinearD toAlignedSkewMatrix2 = new MatrixLinearD();
                    // Each skew row r solves r·baseDelta21 = alignedDelta21 and r·baseDelta32 =
                    // alignedDelta32, one solve for the X row and one for the Y row.
                    toAlignedSkewMatrix2.SetRow(MatrixLinearD.Order.First, SolveEquation(new PointD(alignedDelta21.X, alignedDelta32.X), baseDeltaMatrix));
                    toAlignedSkewMatrix2.SetRow(MatrixLinearD.Order.Second, SolveEquation(new PointD(alignedDelta21.Y, alignedDelta32.Y), baseDeltaMatrix));

                    algData.TransData.ToAlignedTransform.Skew = toAlignedSkewMatrix2;
                    algData.TransData.ToBaseTransform.Skew = ComputeToStageSkew(toAlignedSkewMatrix2);
                    CalculateTransformShifts(pair1, algData.TransData);
                    break;

                default:
                    throw new InvalidAlignmentOperationException(string.Format(_invalidNumberOfPointsMessage, _maximumNumberOfAlgPairs));
            }
        }

        private static PointD SolveEquation(PointD domainVector, MatrixLinearD matrix)
        {
            // Checked before dividing by the determinant below.
            if (matrix.IsSingular)
            {
                throw new InvalidAlignmentOperationException(_invalidAlignmentPointsMessage);
            }

            double det = matrix.Det;
            MatrixLinearD matrix1 = (MatrixLinearD)matrix.Clone();
            MatrixLinearD matrix2 = (MatrixLinearD)matrix.Clone();
            // Cramer's rule: each unknown is the determinant with one column swapped for
            // domainVector, divided by det. Clones are needed because SetColumn changes the matrix
            // it is called on.
            return new PointD(matrix1.SetColumn(MatrixLinearD.Order.First, domainVector).Det / det, matrix2.SetColumn(MatrixLinearD.Order.Second, domainVector).Det / det);
        }

        private static MatrixLinearD ComputeToStageSkew(MatrixLinearD alignedSkew)
        {
            // Catches degenerate aligned points, for example equal aligned points in the two-pair
            // case, which give a zero skew.
            if (alignedSkew.IsSingular)
            {
                throw new InvalidAlignmentOperationException(_invalidAlignmentPointsMessage);
            }

            // Inverts a copy so the to-aligned skew stored by the caller is left unchanged.
            MatrixLinearD baseSkew = (MatrixLinearD)alignedSkew.Clone();
            baseSkew.Invert();
            return baseSkew;
        }

        private static void CalculateTransformShifts(AlignmentPair algPair, TransformData transData)
        {
            // Each shift is computed from the anchor pair with the skew of the opposite direction,
            // so both skews must already be set.
            transData.ToAlignedTransform.Shift = transData.ToBaseTransform.Skew * algPair.AlignedCoordinates - algPair.BaseCoordinates;
            transData.ToBaseTransform.Shift = transData.ToAlignedTransform.Skew * algPair.BaseCoordinates - algPair.AlignedCoordinates;
        }

        private void CheckAlignmentPointIndex(int index)
        {
            // Valid indices run from 0 to Count - 1; with an empty list every index is rejected.
            if (index < 0 || index >= _pairList.Count)
            {
                throw new ArgumentOutOfRangeException("index", index, "The index specified must reference an existing pair of alignment points.");
            }
        }

        private void AcceptAlignment(AlignmentData algData)
        {
            // Takes over the candidate's list object itself; the copy made earlier keeps callers
            // from sharing it.
            _pairList = algData.PairList;
            TransData = algData.TransData;
        }

        #endregion

    }  // of class Alignment3Point

}// of namespace Rendario.AppliedMath.Alignment
