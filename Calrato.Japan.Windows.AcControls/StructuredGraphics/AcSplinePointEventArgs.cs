/*
 * Carries the data of a spline edit event: the spline operator being edited, its points and
 * whether a control point is the one edited.
 */
using System;
using System.Collections.Generic;

namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
	/// <summary>
	/// スプライン補間クラスを編集した時に発生するイベントのパラメータを保持する
	/// </summary>
	public class AcSplinePointEventArgs : EventArgs
	{
		// コントロールポイントを編集するものであればtrue
		public bool IsController{ get; set; }
		// 編集を行うスプライン補間オブジェクト
		public AcSplineOperator SplineOperator{ get; set; }
		
		protected List<AcSplinePoint> splinePoints = new List<AcSplinePoint>();
		// AcSplineOperatorに含まれるスプライン補間点の配列
		public List<AcSplinePoint> SplinePoints
		{
			get{ return splinePoints; }
		}
		
		public AcSplinePointEventArgs(AcSplineOperator splineOperator, List<AcSplinePoint> splinePoints, bool isController)
		{
			this.SplineOperator = splineOperator;
			// Stores the caller's list reference rather than a copy, so later changes through
			// either are seen by both; the initial empty list is discarded.
			this.splinePoints = splinePoints;
			this.IsController = isController;
		}
	}
}
