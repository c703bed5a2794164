/*
 * Keeps a curve as an ordered list of segments in which neighbouring segments share one
 * AcSplinePoint object: the Out point of one is the In point of the next. Points are listed by
 * taking the first segment's In point and then every segment's Out point, so n segments hold n+1
 * points. The editing methods add, reorder by X or remove points and relink the neighbours so the
 * chain stays connected. When IsLinearConstrained is set, tangent handles are re-spaced
 * horizontally after construction and removal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
    /// <summary>
    /// AcSplineをAcGeneralCanvasへ追加したとき
    /// 曲線をコントロールパネル上で操作するのための機能を実装しています。
    /// 
    /// 曲線のデータ類は基本的にAcSplineにあり、AcSplineOperatorはそれをラップして操作する機能をもっています。
    /// たとえば、
    /// - AcSplineを利用する建物などの機能では、利用する側はAcSplineOperatorから共有しているAcSplineを取り出して操作可能です。
    /// - ツール関係はこちらから操作していまいます。
    /// </summary>
    public class AcSplineOperator
    {
        public string Name { get; set; }

        /// <summary>
        /// Canvas上に表示するための座標情報が格納されています。
        /// 
        /// このAcSplineOperatorはAcSplineへ表示用情報を適用するため
        /// 内部で同期して操作できるのはこのAcSplineOperatorだけになるため
        /// 外部で対応し辛い座標データを保持します。
        /// </summary>
        protected List<AcSplineSegment> segments;

        /// <summary>
        /// Passed to every new segment and point, and used for UpdateRect calls and to receive
        /// segment draw elements in UpdateDrawElement.
        /// </summary>
        protected AcSplineCanvas canvas;

        public object Tag { get; set; }

        public List<AcSplineSegment> Segments
        {
            get { return this.segments; }
        }

        /// <summary>
        /// A public GetEnumerator lets the operator itself be used in foreach, yielding the
        /// segments in list order.
        /// </summary>
        public System.Collections.Generic.IEnumerator<AcSplineSegment> GetEnumerator()
        {
            for (int i = 0; i < segments.Count; ++i)
            {
                yield return segments[i];
            }
        }

        /// <summary>
        /// The same Pen object is handed to every segment created here.
        /// </summary>
        protected Pen drawLinePen;

        /// <summary>
        /// When true, construction and RemoveSelectedSplinePoint finish with
        /// AdjustTangentPointToLinear; AddSplinePoint and SortBySplinePointX do not apply it.
        /// </summary>
        public bool IsLinearConstrained { get; set; }

        public AcSplineOperator(AcSplineCanvas canvas, string name,
            Pen drawLinePen, AcSplineSegment.CurveKind curveKind, List<AcSplinePoint> splinePoints)
        {
            this.segments = new List<AcSplineSegment>();
            this.canvas = canvas;
            this.Name = name;
            this.drawLinePen = drawLinePen;
            this.IsLinearConstrained = true;

            // Each pair of neighbouring points makes one segment, so n points give n-1 segments
            // and every middle point belongs to two segments; fewer than two points give none.
            for(int i = 1; i < splinePoints.Count; ++i)
            {
                AcSplineSegment segment = new AcSplineSegment(canvas, curveKind,
                    splinePoints[i-1], splinePoints[i], drawLinePen);
                segments.Add(segment);
            }

            // The flag was set to true just above, so this always runs during construction.
            if (this.IsLinearConstrained)
            {
                AdjustTangentPointToLinear();
            }
        }

        public virtual AcSplinePoint AddSplinePoint(Ac2DVector pt, AcSplineSegment.CurveKind segmentKind)
        {
            int n = segments.Count;
            if (n == 0)
            {
                // The first point makes a segment between the origin and pt, ordered from smaller
                // to larger X, with handles a third of |pt.X| on either side of each end. pt (9,5)
                // gives origin handles (-3,0) and (3,0) and pt handles (6,5) and (12,5).
                if (pt.X >= 0)
                {
                    AcSplineSegment ss = new AcSplineSegment(canvas, segmentKind,
                        new AcSplinePoint(canvas, new Ac2DVector(0, 0), new Ac2DVector(-pt.X / 3, 0), new Ac2DVector(pt.X / 3, 0)),
                        new AcSplinePoint(canvas, pt, pt + new Ac2DVector(-pt.X / 3, 0), pt + new Ac2DVector(pt.X / 3, 0)),
                        this.drawLinePen
                        );
                    this.segments.Add(ss);
                    return ss.OutSplinePoint;
                }
                else
                {
                    AcSplineSegment ss = new AcSplineSegment(canvas, segmentKind,
                        new AcSplinePoint(canvas, pt, pt + new Ac2DVector(pt.X / 3, 0), pt + new Ac2DVector(-pt.X / 3, 0)),
                        new AcSplinePoint(canvas, new Ac2DVector(0, 0), new Ac2DVector(pt.X / 3, 0), new Ac2DVector(-pt.X / 3, 0)),
                        this.drawLinePen
                        );
                    // The list is empty here, so Insert at 0 makes this the only segment, and pt,
                    // being its In point, is returned.
                    this.segments.Insert(0, ss);
                    return ss.InSplinePoint;
                }
            }
            else
            {
                // Later points are always appended after the current last point, whatever their X.
                // The new segment reuses that Out point as its In point and gives pt fixed handles
                // 10 units to each side.
                AcSplineSegment ss = this.segments[this.segments.Count - 1];
                AcSplineSegment ss1 = new AcSplineSegment(this.canvas, segmentKind, 
                    ss.OutSplinePoint,
                    new AcSplinePoint(canvas, pt, pt + new Ac2DVector(-10, 0), pt + new Ac2DVector(10, 0)),
                    drawLinePen
                    );
                this.segments.Add(ss1);
                return ss1.OutSplinePoint;
            }
            
        }

        /// <summary>
        /// Segment elements go to the canvas's own DrawElements, while point elements go to the
        /// list passed in; the first In point and then each Out point are added, so shared points
        /// appear once.
        /// </summary>
        public virtual void UpdateDrawElement(List<AcDrawElement> drawElements, bool drawSplinePoint)
        {
            foreach (AcSplineSegment segment in this.segments)
            {
                this.canvas.DrawElements.Add(segment.DrawElement);
            }

            if (drawSplinePoint)
            {
                for (int i = 0; i < this.segments.Count; ++i)
                {
                    AcSplineSegment segment = this.segments[i];

                    if (i == 0)
                    {
                        drawElements.Add(segment.InSplinePoint.DrawElement);
                    }

                    drawElements.Add(segment.OutSplinePoint.DrawElement);
                }
            }
        }

        public virtual AcSplinePoint FindSplinePoint(AcDrawElement drawElement, out bool isFirst, out bool isLast)
        {
            // A shared point is found first as the Out point of the earlier segment, so isFirst is
            // true only for the very first point and isLast only for the last segment's Out point;
            // with no match the result is null and both flags are false.
            foreach (AcSplineSegment segment in this.segments)
			{
                if (segment.InSplinePoint.HasDrawElement(drawElement))
                {
                    isFirst = this.segments.IndexOf(segment) == 0;
                    isLast = false;
                    return segment.InSplinePoint;
                }
                else if (segment.OutSplinePoint.HasDrawElement(drawElement))
                {
                    isFirst = false;
                    isLast = this.segments.IndexOf(segment) == this.segments.Count-1;
                    return segment.OutSplinePoint;
                }
            }

            isFirst = false;
            isLast = false;
            return null;
        }

        public virtual AcSplineSegment FindSplineSegment(AcDrawElement drawElement)
        {
            foreach (AcSplineSegment segment in this.segments)
            {
                if (segment.HasAcDrawElement(drawElement))
                {
                    return segment;
                }
            }

            return null;
        }

        public virtual bool SortBySplinePointX()
        {
            bool result = false;
            for (int i = 0; i < this.segments.Count; ++i)
            {
                AcSplineSegment swapTargetSegment = this.segments[i];
                Ac2DVector pt0;
                Ac2DVector pt1;
                Ac2DVector pt2;
                // pt0 and pt3, the first values from each end, are compared by X; the values
                // written into pt1 and pt2 are not used.
                swapTargetSegment.InSplinePoint.GetBezierParameter(out pt0, out pt1, out pt2);
                Ac2DVector pt3;
                swapTargetSegment.OutSplinePoint.GetBezierParameter(out pt3, out pt1, out pt2);

                // A backward segment has its ends swapped. Its neighbours are relinked first so
                // they keep sharing points with it: the previous segment now ends at its old Out
                // point, and the next one starts at its old In point.
                if (pt0.X > pt3.X)
                {
                    if (i > 0)
                    {
                        AcSplineSegment s = this.segments[i - 1];
                        s.OutSplinePoint = swapTargetSegment.OutSplinePoint;
                    }

                    if(i+1 < this.segments.Count)
                    {
                        AcSplineSegment s = this.segments[i + 1];
                        s.InSplinePoint = swapTargetSegment.InSplinePoint;
                    }

                    AcSplinePoint t1 = swapTargetSegment.InSplinePoint;
                    swapTargetSegment.InSplinePoint = swapTargetSegment.OutSplinePoint;
                    swapTargetSegment.OutSplinePoint = t1;

                    if(i > 0)
                    {
                        // With the loop's ++i, this re-examines the previous segment, whose end
                        // just changed, so a point moves left one segment at a time. X values 0,
                        // 5, 3 become [0-3],[3-5].
                        i -= 2;
                    }

                    result = true;
                }
            }

            return result;
        }

        public virtual bool IsFirstSplinePoint(AcSplinePoint splinePoint)
        {
            // Points are compared by reference, so only the very object at that end matches.
            return this.segments.Count > 0 && this.segments[0].InSplinePoint == splinePoint;
        }

        public virtual bool IsLastSplinePoint(AcSplinePoint splinePoint)
        {
            return this.segments.Count > 0 && this.segments[this.segments.Count-1].OutSplinePoint == splinePoint;
        }

        /// <summary>
        /// Each point appears once, in the order first point, then for every segment its Out point
        /// followed by the segment's own element.
        /// </summary>
        public virtual List<AcDrawElement> GetAllDrawElements()
        {
            List<AcDrawElement> drawElements = new List<AcDrawElement>();
            for (int i = 0; i < this.segments.Count; ++i)
            {
                AcSplineSegment segment = this.segments[i];
                if (i == 0)
                {
                    drawElements.Add(segment.InSplinePoint.DrawElement);
                }
                drawElements.Add(segment.OutSplinePoint.DrawElement);
                drawElements.Add(segment.DrawElement);
            }
            return drawElements;
        }

        public virtual void ShowSpline(bool b)
        {
            List<AcDrawElement> drawElements = this.GetAllDrawElements();
            foreach (AcDrawElement drawElement in drawElements)
            {
                drawElement.Visible = b;
                this.canvas.UpdateRect(drawElement);
            }
            this.canvas.UpdateRect();
        }

        /// <summary>
        /// For each segment, only the X of the In point's second handle and the Out point's first
        /// handle changes: it is set a third of the segment's horizontal span from its point. Ends
        /// at X 0 and 9 give length 3, so those handles land at X 3 and 6.
        /// </summary>
        public virtual void AdjustTangentPointToLinear()
        {
            this.segments.ForEach((ss) =>
            {
                Ac2DVector inPoint;
                Ac2DVector outPoint;
                Ac2DVector _2;
                ss.InSplinePoint.GetBezierParameter(out inPoint, out _2, out _2);
                ss.OutSplinePoint.GetBezierParameter(out outPoint, out _2, out _2);

                double length = Math.Abs(inPoint.X - outPoint.X) / 3;

                ss.InSplinePoint.TangentSecond.X = ss.InSplinePoint.Point.X + length;
                ss.OutSplinePoint.TangentFirst.X = ss.OutSplinePoint.Point.X - length;
            });

            // t1 and t2 are each handle's angle from the horizontal in [0, π/2]; AdjustDiagonally
            // receives true when the first handle lies flatter than the second.
            List<AcSplinePoint> sps = this.GetSplinePoints();
            sps.ForEach((sp) =>
            {
                if (sp.IsAdjustableDiagonally)
                {
                    double t1 = Math.Abs(Math.Atan2(Math.Abs(sp.TangentFirst.Y - sp.Point.Y),
                        Math.Abs(sp.TangentFirst.X - sp.Point.X)));
                    double t2 = Math.Abs(Math.Atan2(Math.Abs(sp.TangentSecond.Y - sp.Point.Y),
                        Math.Abs(sp.TangentSecond.X - sp.Point.X)));
                    sp.AdjustDiagonally(t1 < t2);
                }
            });
        }

        /// <summary>
        /// n segments give n+1 points in chain order; no segments give an empty list.
        /// </summary>
        public List<AcSplinePoint> GetSplinePoints()
        {
            List<AcSplinePoint> splinePoints = new List<AcSplinePoint>();
            for (int i = 0; i < this.segments.Count; ++i)
            {
                if (i == 0)
                {
                    splinePoints.Add(this.segments[i].InSplinePoint);
                }
                splinePoints.Add(this.segments[i].OutSplinePoint);
            }
            return splinePoints;
        }

        public List<AcSplinePoint> GetSelectedSplinePoints()
        {
            List<AcSplinePoint> sps = this.GetSplinePoints();
            List<AcSplinePoint> selectedSplinePoints = new List<AcSplinePoint>();
            sps.ForEach((sp) =>
            {
                if (sp.IsSelected())
                {
                    selectedSplinePoints.Add(sp);
                }
            });
            return selectedSplinePoints;
        }

        public virtual bool IsSelectedSplinePoint()
        {
            // The check runs over each distinct point's draw element and returns at the first
            // selected one.
            for(int i = 0; i < this.segments.Count; ++i)
            {
                AcSplineSegment segment = this.segments[i];
                if (i == 0 && segment.InSplinePoint.DrawElement.IsSelected)
                {
                    return true;
                }
                else if(segment.OutSplinePoint.DrawElement.IsSelected)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void RemoveSelectedSplinePoint()
        {
            for (int i = 0; i < this.segments.Count; ++i)
            {
                AcSplineSegment segment = this.segments[i];
                // A selected first point drops the first segment, so the next segment's In point
                // becomes the new first point.
                if (i == 0 && segment.InSplinePoint.DrawElement.IsSelected)
                {
                    this.segments.RemoveAt(i);
                    --i;
                }
                else if (segment.OutSplinePoint.DrawElement.IsSelected)
                {
                    if (i < this.segments.Count-1)
                    {
                        // A selected Out point is bridged: the next segment takes this segment's
                        // In point before this one is removed, so A-B, B-C with B selected becomes
                        // A-C.
                        this.segments[i + 1].InSplinePoint = segment.InSplinePoint;
                    }
                    this.segments.RemoveAt(i);
                    // This cancels the loop's ++i so the segment shifted into index i is checked
                    // too.
                    --i;
                }
            }
            if (this.IsLinearConstrained)
            {
                this.AdjustTangentPointToLinear();
            }
        }
    }
}
