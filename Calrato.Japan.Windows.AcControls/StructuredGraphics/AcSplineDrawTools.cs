/*
 * Provides three mouse-and-keyboard tools for an AcSplineCanvas: a select tool, a point-create
 * tool and a pan tool. The select tool picks spline points, drags them or one Bezier tangent
 * handle, and draws a rubber band to select points. The point-create tool adds a point where the
 * user presses, and the pan tool scrolls the canvas. The select tool chooses a mode in MouseDown,
 * acts on it in MouseMove, then raises the final events and resets its state in MouseUp, so one
 * gesture needs those calls in that order. Each dragged point keeps a copy of its element matrix
 * from mouse-down in a shared dictionary, and every move rebuilds its transform from that copy
 * plus the total pointer offset. The select and pan tools pass control back and forth through the
 * canvas on Space, the middle button and button release.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;


namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
    /// <summary>
    /// Selection tool for spline points across all of the canvas's spline operators. Its drag
    /// fields only matter between a MouseDown and the MouseUp that resets them.
    /// </summary>
    public class AcDrawToolSplineSelect : AcDrawTool
    {
        /// <summary>
        /// Drag mode chosen in MouseDown. Simple means no drag is in progress, PointMove moves the
        /// selected points, the two Tangent modes move one Bezier handle of a single point, and
        /// Rect draws a rubber-band selection.
        /// </summary>
        public enum SplineSelectModeKind
        {
            Simple,
            PointMove,
            TangentFirstControllerMove,
            TangentSecondControllerMove,
            Rect
        }
        /// <summary>
        /// MouseDown sets this, MouseMove and ToolDraw read it, and MouseUp always puts it back to
        /// Simple.
        /// </summary>
        public SplineSelectModeKind SelectMode { get; set; }
        /// <summary>
        /// Maps each point taking part in the current drag or rubber band to a clone of its element
        /// matrix, taken when the point joined. The clone keeps this baseline independent of later
        /// transforms, and MouseUp clears the map.
        /// </summary>
        protected Dictionary<AcSplinePoint, Matrix> savedSplinePointAndMatrix = new Dictionary<AcSplinePoint, Matrix>();
        /// <summary>
        /// Edge length in pixels of the square used both to hit-test and to draw each tangent
        /// handle.
        /// </summary>
        private const float CONTROL_EDGE_SIZE = 7f;
        /// <summary>
        /// Minimum pointer travel in pixels, along X or Y, before a press becomes a move. For
        /// example, a press at (100,100) moved to (101,101) moves nothing, while moving to
        /// (102,100) starts the move.
        /// </summary>
        private const int CAN_MOVE_QUALITY = 2;

        /// <summary>
        /// Screen position of the pointer at the last processed event; getModeMoveMouseVolume maps
        /// it into logical space.
        /// </summary>
        protected Ac2DVector savedDragPoint;
        /// <summary>
        /// Logical value of the dragged tangent at mouse-down. Each move adds the total offset to
        /// this value, so the result depends only on the distance from the press.
        /// </summary>
        protected Ac2DVector savedDragControllerPoint;
        /// <summary>
        /// Rubber-band rectangle in device pixels; it is empty when no band has been drawn.
        /// </summary>
        protected Rectangle dragRect;

        /// <summary>
        /// Becomes true once the pointer has passed CAN_MOVE_QUALITY and stays true until MouseUp,
        /// which uses it to decide whether to raise the changed event.
        /// </summary>
        protected bool isMoveModeStart = false;

        public AcDrawToolSplineSelect()
        {
            SelectMode = SplineSelectModeKind.Simple;
        }

        /// <summary>
        /// Picks or toggles the point under the pointer, then chooses the drag mode for this press.
        /// Operators are visited in order. The first one left with selected points records them for
        /// PointMove and stops the loop. A hit on a tangent handle, or a click on a selected
        /// segment of a non-current operator, returns at once. Otherwise Rect mode is left for the
        /// rubber band.
        /// </summary>
        public override void MouseDown(object sender, MouseEventArgs e)
        {
            AcSplineCanvas canvas = sender as AcSplineCanvas;
            if (canvas == null) return;

            // The middle button hands this event to the pan tool and returns without calling the
            // base MouseDown.
            if (e.Button == MouseButtons.Middle)
            {
                canvas.SetSplinePointPanTool(e);
                return;
            }

            base.MouseDown(sender, e);
            this.savedDragPoint = new Ac2DVector(e.Location);
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right) return;

            this.savedDragPoint = new Ac2DVector(e.Location);
            foreach (AcSplineOperator splineOperator in canvas.SplineOperators)
            {

                List<AcSplinePoint> splinePoints = splineOperator.GetSplinePoints();

                // FindLast takes the last matching point in the list, so where hit regions overlap
                // the later point wins. Each region is moved into screen space by the world matrix
                // before it is tested against the pointer.
                AcSplinePoint pickedSplinePoint =
                    splinePoints.FindLast(sp =>
                    {
                        Region sppicked = sp.DrawElement.GetRegion();
                        sppicked.Transform(canvas.GetWorldMatrix());
                        return sp.DrawElement.IsSelectable && sppicked.IsVisible(e.Location);
                    });


                // Without Ctrl, a press on empty space or on an unselected point first clears this
                // operator's selection. A press on an already selected point keeps the group, so
                // several points can be dragged together.
                if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
                {
                    if (pickedSplinePoint == null || !pickedSplinePoint.DrawElement.IsSelected)
                    {
                        foreach (AcSplinePoint drawelement in splinePoints)
                        {
                            drawelement.DrawElement.Select(false);
                            updateControllerRect(canvas, drawelement);
                            canvas.UpdateRect(drawelement.DrawElement);
                        }
                    }
                    if (pickedSplinePoint != null)
                    {
                        pickedSplinePoint.DrawElement.Select(true);
                        updateControllerRect(canvas, pickedSplinePoint);

                        canvas.UpdateRect(pickedSplinePoint.DrawElement);
                    }
                }
                else
                {
                    // With Ctrl, only the picked point toggles and the rest of the selection stays
                    // as it is.
                    if (pickedSplinePoint != null)
                    {
                        pickedSplinePoint.DrawElement.Select(!pickedSplinePoint.DrawElement.IsSelected);
                        updateControllerRect(canvas, pickedSplinePoint);
                        canvas.UpdateRect(pickedSplinePoint.DrawElement);
                    }
                }



                List<AcSplinePoint> selected = splineOperator.GetSelectedSplinePoints();
                // Tangent handles are hit-tested only when this operator has no selected point
                // after the steps above.
                if (selected.Count <= 0)
                {
                    foreach (AcSplineSegment segment in splineOperator.Segments)
                    {
                        // Handles exist only on Bezier segments, only when the canvas has a
                        // transform controller, and only on operators whose handles ToolDraw also
                        // draws.
                        if (canvas.HasTransformController && segment.Kind == AcSplineSegment.CurveKind.Bezier)
                        {
                            if (canvas.AllControllerDisplay || canvas.CurrentSplineOperator == splineOperator)
                            {
                                bool controllerPickUp = false;
                                AcSplinePoint sp1 = segment.InSplinePoint;
                                AcSplinePoint sp2 = segment.OutSplinePoint;
                                Ac2DVector inPoint;
                                Ac2DVector inTangentSecond;
                                RectangleF inTangentSecondRect;
                                getSecondControllerPointAndRect(canvas, sp1, out inPoint, out inTangentSecond, out inTangentSecondRect);
                                Ac2DVector outPoint;
                                Ac2DVector outTangentFirst;
                                RectangleF outTangentFirstRect;
                                // A segment's handles are the second tangent of its in-point and
                                // the first tangent of its out-point. The out-point's first
                                // tangent is tested first, so when both squares contain the
                                // pointer that handle is taken.
                                getFirstControllerPointAndRect(canvas, sp2, out outPoint, out outTangentFirst, out outTangentFirstRect);
                                AcSplinePoint selectControllerPoint = null;
                                if (!outTangentFirstRect.Size.IsEmpty && outTangentFirstRect.Contains(e.Location))
                                {
                                    SelectMode = SplineSelectModeKind.TangentFirstControllerMove;
                                    controllerPickUp = true;
                                    savedDragControllerPoint = sp2.TangentFirst;
                                    selectControllerPoint = sp2;
                                }
                                else if (!inTangentSecondRect.Size.IsEmpty && inTangentSecondRect.Contains(e.Location))
                                {
                                    SelectMode = SplineSelectModeKind.TangentSecondControllerMove;
                                    controllerPickUp = true;
                                    savedDragControllerPoint = sp1.TangentSecond;
                                    selectControllerPoint = sp1;
                                }
                                if (selectControllerPoint != null)
                                {
                                    // MouseMove reads the first key of the map as the point whose
                                    // handle it moves.
                                    this.savedSplinePointAndMatrix[selectControllerPoint] = selectControllerPoint.DrawElement.Matrix.Clone();
                                }


                                // A handle hit selects the owning point and raises a
                                // selection-changed event for it alone. It then returns, skipping
                                // the remaining operators and the final repaint.
                                if (controllerPickUp)
                                {
                                    selectControllerPoint.DrawElement.Select(true);
                                    canvas.UpdateRect(selectControllerPoint.DrawElement);
                                    canvas.UpdateRect();
                                    canvas.ThrowSelchangedSplinePointEvent(canvas, new AcSplinePointEventArgs(splineOperator, new List<AcSplinePoint>(new AcSplinePoint[] { selectControllerPoint }), true));
                                    return;
                                }
                            }
                        }

                        // Clicking a selected segment of a non-current operator makes that
                        // operator current, redraws, and ends the press.
                        if (segment.DrawElement.IsSelected)
                        {
                            if (canvas.CurrentSplineOperator != splineOperator)
                            {
                                canvas.SetCurrentSplineOperator(splineOperator);
                                canvas.UpdateDrawElements();
                                return;
                            }
                        }

                    }
                }
                // Raised for each operator the loop reaches, including one whose selection is
                // empty.
                AcSplinePointEventArgs args = new AcSplinePointEventArgs(splineOperator, selected, false);
                canvas.ThrowSelchangedSplinePointEvent(canvas, args);

                // ドラッグ用データを作成
                if (selected.Count > 0) //複数選択をOKにする
                {
                    // Every selected point of this operator gets a fresh baseline matrix.
                    // savedDragPoint is reset to the press so the move threshold is measured from
                    // here.
                    foreach (AcSplinePoint sel in selected)
                    {
                        this.savedSplinePointAndMatrix[sel] = sel.DrawElement.Matrix.Clone();
                        this.SelectMode = SplineSelectModeKind.PointMove;
                        this.savedDragPoint = new Ac2DVector(e.Location);
                    }
                    // Only the first operator with a selection is prepared for dragging; later
                    // operators are not visited.
                    break;
                }
                else
                {

                    // Without Ctrl the rubber band starts from an empty map; with Ctrl, earlier
                    // entries are kept.
                    if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
                    {
                        savedSplinePointAndMatrix.Clear();
                    }
                    // Rect mode is set for each operator without a selection; a later operator
                    // with a selection overrides it with PointMove.
                    this.SelectMode = SplineSelectModeKind.Rect;

                }
            }

            // Reached only when no early return happened; it repaints the invalidated areas.
            canvas.UpdateRect();
        }



        /// <summary>
        /// Acts only while the press recorded by the base class was a left press. It first
        /// auto-scrolls if the pointer is outside the client area. It then updates the rubber band,
        /// the selected points or the single tangent handle, depending on SelectMode. Simple mode
        /// does nothing beyond the scrolling.
        /// </summary>
        public override void MouseMove(object sender, MouseEventArgs e)
        {
            AcSplineCanvas canvas = sender as AcSplineCanvas;
            if (canvas == null) return;
            if (this.savedMouseDownEventArgs != null && this.savedMouseDownEventArgs.Button == MouseButtons.Left)
            {

                // The shift of 3 divides the overshoot by 8 for each scroll step. When scrolling
                // happens, the whole control is invalidated, so the per-segment invalidation below
                // is skipped.
                bool isOutsideDrag = this.processMouseDragScreenOutside(canvas, e.Location, 3);
                if (isOutsideDrag)
                {
                    canvas.Invalidate();
                }

                Ac2DVector pt = new Ac2DVector(e.Location);

                if (this.SelectMode == SplineSelectModeKind.Rect)
                {
                    this.mouseMoveModeRect(canvas, pt);
                    return;
                }


                if (this.SelectMode == SplineSelectModeKind.PointMove)
                {
                    // Distance from the pointer position at the press, because savedDragPoint is
                    // not advanced until the move starts.
                    Ac2DVector p = savedDragPoint - pt;
                    if (!isMoveModeStart && (Math.Abs(p.X) >= CAN_MOVE_QUALITY || Math.Abs(p.Y) >= CAN_MOVE_QUALITY))
                    {
                        this.isMoveModeStart = true;
                    }

                    if (isMoveModeStart)
                    {
                        if (!this.savedDragPoint.Equals(pt))
                        {

                            AcSplineOperator splineOperator = canvas.CurrentSplineOperator;
                            if (splineOperator != null)
                            {
                                // savedDragPoint is set to pt first, so the offset reaches the
                                // current pointer position.
                                this.savedDragPoint = pt;
                                // The offset is measured from logicalDownPoint, which never
                                // changes during the drag. It is therefore a total rather than a
                                // per-event step, which is why it is combined with the matrix
                                // saved at mouse-down.
                                Ac2DVector mouseMoveLocation = this.getModeMoveMouseVolume(canvas);

                                List<AcSplinePoint> splinePoints = new List<AcSplinePoint>();

                                // Invalidating before the transform covers the old positions; the
                                // same call after the loop covers the new ones.
                                if (!isOutsideDrag)
                                {
                                    updateSegmentDrawElements(canvas);
                                }




                                // Every recorded point is reported in the changing event, but only
                                // the selected ones are moved.
                                foreach (KeyValuePair<AcSplinePoint, Matrix> item in this.savedSplinePointAndMatrix)
                                {
                                    AcSplinePoint sp = item.Key;
                                    Matrix savedMatrix = item.Value;
                                    splinePoints.Add(sp);

                                    if (sp.DrawElement.IsSelected)
                                    {


                                        #region オフセットを考慮したマトリクス作成とスネープ(2010/03/29）
                                        // The saved matrix is applied first and the translation
                                        // after it, so the new transform is the mouse-down
                                        // transform shifted by the total offset.
                                        Matrix m = new Matrix();
                                        m.Translate((float)mouseMoveLocation.X, (float)mouseMoveLocation.Y);
                                        if (savedMatrix != null)
                                        {
                                            m.Multiply(savedMatrix);
                                        }
                                        if (canvas.GridSnap)
                                        {
                                            // Snapping replaces the matrix with a pure translation
                                            // whose offset is rounded to the grid, so only the
                                            // offset part of m survives.
                                            m = this.getSnappedDrawItemMatrix(canvas, m);
                                        }
                                        canvas.Transform(sp.DrawElement, m,false);
                                        
                                        #endregion オフセットを考慮したマトリクス作成とスネープ(2010/03/29）


                                        // With IsSplinePointXActive, a point dragged to negative X
                                        // is pushed back to X 0, the same limit the point-create
                                        // tool keeps when adding points.
                                        Ac2DVector bz = sp.BezierPoint;
                                        if (canvas.IsSplinePointXActive && bz.X < 0)
                                        {
                                            sp.BezierPoint = new Ac2DVector(0, bz.Y);
                                            bz = sp.BezierPoint;
                                        }

                                        // Sorting and the linear adjustment run after each moved
                                        // point, keeping the operator's order and tangents
                                        // consistent while the drag is still in progress.
                                        if (canvas.IsSortedSplinePoint)
                                        {
                                            splineOperator.SortBySplinePointX();
                                        }

                                        if (splineOperator.IsLinearConstrained)
                                        {
                                            splineOperator.AdjustTangentPointToLinear();
                                        }

                                    }

                                }


                                if (!isOutsideDrag)
                                {
                                    updateSegmentDrawElements(canvas);
                                }

                                // The final flag is false for point moves and true for handle
                                // moves, matching the flags MouseUp passes in its changed event.
                                AcSplinePointEventArgs args = new AcSplinePointEventArgs(splineOperator, splinePoints, false);
                                canvas.ThrowChangingSplinePointEvent(canvas, args);
                                canvas.UpdateRect();
                            }
                        }

                    }
                    return;
                }

                // Moves the single handle recorded at mouse-down, using the same threshold rule as
                // point moves.
                if (this.SelectMode == SplineSelectModeKind.TangentFirstControllerMove || this.SelectMode == SplineSelectModeKind.TangentSecondControllerMove)
                {
                    Ac2DVector p = savedDragPoint - pt;
                    if (!isMoveModeStart && (Math.Abs(p.X) >= CAN_MOVE_QUALITY || Math.Abs(p.Y) >= CAN_MOVE_QUALITY))
                    {
                        this.isMoveModeStart = true;
                    }


                    if (isMoveModeStart)
                    {


                        if (!this.savedDragPoint.Equals(pt))
                        {

                            this.savedDragPoint = pt;
                            Ac2DVector mouseMoveLocation = this.getModeMoveMouseVolume(canvas);

                            if (this.savedSplinePointAndMatrix.Count > 0)
                            {
                                // The point whose handle moves is the first key of the map, stored
                                // by MouseDown when the handle was hit.
                                AcSplinePoint sp = this.savedSplinePointAndMatrix.First().Key;

                                if (!isOutsideDrag)
                                {
                                    updateSegmentDrawElements(canvas);
                                }

                                AcSplineOperator splineOperator = canvas.CurrentSplineOperator;
                                if (this.SelectMode == SplineSelectModeKind.TangentFirstControllerMove)
                                {
                                    // The new handle is the mouse-down handle plus the total
                                    // logical offset. With ControllerInOutConstraint the first
                                    // tangent may not pass to the right of its point: with the
                                    // point at X 50, a computed X of 62 becomes 50. The linear
                                    // constraint then pins X to its mouse-down value, and grid
                                    // snap rounds only Y.
                                    Ac2DVector final = savedDragControllerPoint + mouseMoveLocation;
                                    if (canvas.ControllerInOutConstraint && final.X > sp.Point.X)
                                    {
                                        final.X = sp.Point.X;
                                    }
                                    if (splineOperator != null && splineOperator.IsLinearConstrained)
                                    {
                                        final.X = this.savedDragControllerPoint.X;
                                    }
                                    if (canvas.GridSnap)
                                    {
                                        final.Y = this.convertSnappedPointY(canvas, final.Y);
                                    }
                                    sp.TangentFirst = final;
                                    if (sp.IsAdjustableDiagonally)
                                    {
                                        sp.AdjustDiagonally(true);
                                    }
                                }
                                else if (this.SelectMode == SplineSelectModeKind.TangentSecondControllerMove)
                                {
                                    // Mirror of the first-tangent case: the second tangent may not
                                    // move left of its point, so a computed X of 40 against a
                                    // point at 50 becomes 50.
                                    Ac2DVector final = savedDragControllerPoint + mouseMoveLocation;
                                    if (canvas.ControllerInOutConstraint && final.X < sp.Point.X)
                                    {
                                        final.X = sp.Point.X;
                                    }
                                    if (splineOperator != null && splineOperator.IsLinearConstrained)
                                    {
                                        final.X = this.savedDragControllerPoint.X;
                                    }
                                    if (canvas.GridSnap)
                                    {
                                        final.Y = this.convertSnappedPointY(canvas, final.Y);
                                    }
                                    sp.TangentSecond = final;
                                    if (sp.IsAdjustableDiagonally)
                                    {
                                        sp.AdjustDiagonally(false);
                                    }
                                }
                                // The flag is written after this event's adjustment, so holding
                                // Alt turns off diagonal adjustment from the next move event on.
                                sp.IsAdjustableDiagonally = ((Control.ModifierKeys & Keys.Alt) != Keys.Alt);


                                if (!isOutsideDrag)
                                {
                                    updateSegmentDrawElements(canvas);
                                }

                                AcSplinePointEventArgs args = new AcSplinePointEventArgs(splineOperator, new List<AcSplinePoint>(new AcSplinePoint[] { sp }), true);
                                canvas.ThrowChangingSplinePointEvent(canvas, args);
                                // After scrolling the whole control is already invalidated, so no
                                // partial repaint is requested.
                                if (!isOutsideDrag)
                                {
                                    canvas.UpdateRect();
                                }

                            }

                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Scrolls the canvas when the pointer is outside the client rectangle and returns whether
        /// it did. The overshoot past an edge is shifted right by sft bits, an arithmetic shift
        /// that rounds toward negative infinity. With sft 3, 40 px past the right edge scrolls 5
        /// px, and 20 px past the left edge scrolls -3 px.
        /// </summary>
        protected virtual bool processMouseDragScreenOutside(AcSplineCanvas canvas, Point mousePosition, int sft)
        {
            Rectangle cr = canvas.ClientRectangle;

            if (!cr.Contains(mousePosition))
            {

                Point pt = mousePosition;
                Point shift = Point.Empty;
                if (pt.X < canvas.ClientRectangle.Left)
                {
                    shift.X = (pt.X - canvas.ClientRectangle.Left) >> sft;
                }
                else if (pt.X > canvas.ClientRectangle.Right)
                {
                    shift.X = (pt.X - canvas.ClientRectangle.Right) >> sft;
                }

                if (pt.Y < canvas.ClientRectangle.Top)
                {
                    shift.Y = (pt.Y - canvas.ClientRectangle.Top) >> sft;
                }
                else if (pt.Y > canvas.ClientRectangle.Bottom)
                {
                    shift.Y = (pt.Y - canvas.ClientRectangle.Bottom) >> sft;
                }

                // AutoScrollPosition reads back as negative offsets but is set with positive ones,
                // hence the negation before adding the shift.
                canvas.AutoScrollPosition = new Point(-canvas.AutoScrollPosition.X + shift.X, -canvas.AutoScrollPosition.Y + shift.Y);
                canvas.AdjustAutoScrollMinSize();
                return true;
            }
            else
            {
                return false;
            };
        }

        /// <summary>
        /// Invalidates every point, handle line and segment of the current operator. The loop
        /// covers only in-points, so the out-point of the last segment is added separately. Nothing
        /// happens without a current operator.
        /// </summary>
        protected virtual void updateSegmentDrawElements(AcSplineCanvas canvas)
        {

            if (canvas.CurrentSplineOperator != null)
            {
                canvas.CurrentSplineOperator.Segments.ForEach(ss =>
                {
                    canvas.UpdateRect(ss.InSplinePoint.DrawElement);
                    updateControllerRect(canvas, ss.InSplinePoint);
                    canvas.UpdateRect(ss.DrawElement);
                }
                );
                if (canvas.CurrentSplineOperator.Segments.Count > 0)
                {

                    AcSplineSegment ss = canvas.CurrentSplineOperator.Segments[canvas.CurrentSplineOperator.Segments.Count - 1];
                    canvas.UpdateRect(ss.OutSplinePoint.DrawElement);
                    updateControllerRect(canvas, ss.OutSplinePoint);


                }
            }
        }

        /// <summary>
        /// Resizes the rubber band to the new pointer position and makes the selection match it
        /// exactly, across all operators. Every selectable point whose screen region meets the band
        /// is selected and recorded. Every other selected point is deselected and dropped from the
        /// map.
        /// </summary>
        protected virtual void mouseMoveModeRect(AcSplineCanvas canvas, Ac2DVector mouseLocation)
        {
            Rectangle old = this.dragRect;
            this.dragRect = getDraggingRectangle(canvas, mouseLocation);
            // Invalidating the union of the old and new bands repaints the area a shrinking band
            // leaves. On the first move the old band is empty, so only the new one is used.
            Rectangle targetRect = old.Size.IsEmpty ? this.dragRect : Rectangle.Union(old, this.dragRect);
            canvas.UpdateRect(targetRect);

            Matrix matrix = canvas.GetWorldMatrix();
            foreach (AcSplineOperator splineOperator in canvas.SplineOperators)
            {

                List<AcSplinePoint> splinePoints = splineOperator.GetSplinePoints();


                foreach (AcSplinePoint splinePoint in splinePoints)
                {

                    Region region = splinePoint.DrawElement.GetRegion();
                    region.Transform(matrix);


                    if (splinePoint.DrawElement.IsSelectable && region.IsVisible(dragRect))
                    {
                        if (!splinePoint.DrawElement.IsSelected)
                        {
                            splinePoint.DrawElement.Select(true);
                            // Only points newly entering the band get a baseline matrix; an entry
                            // already in the map keeps its earlier one.
                            savedSplinePointAndMatrix[splinePoint] = splinePoint.DrawElement.Matrix.Clone();
                        }
                    }
                    else
                    {
                        if (splinePoint.DrawElement.IsSelected)
                        {
                            splinePoint.DrawElement.Select(false);
                            savedSplinePointAndMatrix.Remove(splinePoint);
                        }
                    }
                    canvas.UpdateRect(splinePoint.DrawElement);
                    updateControllerRect(canvas, splinePoint);
                }
            }
            canvas.UpdateRect();
        }

        /// <summary>
        /// Paints the tool overlay: the rubber band in Rect mode and, when the canvas shows
        /// handles, the tangent handles of each Bezier segment of the displayed operators. Both are
        /// drawn with an identity transform because the band and the handle positions are already
        /// in device pixels.
        /// </summary>
        public override void ToolDraw(object sender, PaintEventArgs e)
        {
            AcSplineCanvas canvas = sender as AcSplineCanvas;
            if (canvas == null) return;

            Graphics grfx = e.Graphics;
            if (this.SelectMode == SplineSelectModeKind.Rect)
            {

                Pen pen = new Pen(canvas.SelectFrameColor);
                Brush brush = new SolidBrush(canvas.SelectFrameFillColor);
                Rectangle rect = this.dragRect;
                // DrawRectangle outlines a box one pixel wider and taller than the given size, so
                // shrinking by one keeps the outline inside dragRect.
                rect.Width -= 1;
                rect.Height -= 1;
                Matrix save = grfx.Transform;
                grfx.Transform = new Matrix();

                grfx.DrawRectangle(pen, rect);
                grfx.FillRectangle(brush, rect);
                grfx.Transform = save;
                pen.Dispose();
                brush.Dispose();
            }


            if (canvas.HasTransformController)
            {
                Matrix save = grfx.Transform;
                grfx.Transform = new Matrix();

                foreach (AcSplineOperator splineOperator in canvas.SplineOperators)
                {
                    if (canvas.AllControllerDisplay || canvas.CurrentSplineOperator == splineOperator)
                    {
                        foreach (AcSplineSegment segment in splineOperator.Segments)
                        {
                            if (segment.Kind == AcSplineSegment.CurveKind.Bezier)
                            {
                                // The in-point shows its second tangent and the out-point its
                                // first: the two handles that shape this segment.
                                drawController(grfx, canvas, segment.InSplinePoint, false);
                                drawController(grfx, canvas, segment.OutSplinePoint, true);
                            }
                        }
                    }
                }
                grfx.Transform = save;

            }
        }
        /// <summary>
        /// Returns the logical offset between the last processed pointer position and
        /// logicalDownPoint from the base class, using the inverse world matrix. MouseMove sets
        /// savedDragPoint just before calling it.
        /// </summary>
        protected virtual Ac2DVector getModeMoveMouseVolume(AcSplineCanvas canvas)
        {

            Ac2DVector logicalDragPoint = canvas.GetInversedWorldMatrix() * savedDragPoint;
            return logicalDragPoint - logicalDownPoint;
        }
        /// <summary>
        /// Snaps both coordinates to the logical grid independently.
        /// </summary>
        protected virtual Ac2DVector convertSnappedPoint(AcSplineCanvas canvas, Ac2DVector pt)
        {
            return new Ac2DVector(this.convertSnappedPointX(canvas, pt.X), this.convertSnappedPointY(canvas, pt.Y));
        }
        /// <summary>
        /// Rounds to the nearest multiple of the grid span, with halves going to the even multiple:
        /// with span 10, 26 gives 30, 25 gives 20 and 35 gives 40.
        /// </summary>
        protected virtual double convertSnappedPointX(AcSplineCanvas canvas, double x)
        {
            return Math.Round(x / canvas.GridLogicalSpan.X, MidpointRounding.ToEven) * canvas.GridLogicalSpan.X;
        }
        /// <summary>
        /// Same rounding for Y; this is the only snapping applied to dragged tangent handles.
        /// </summary>
        protected virtual double convertSnappedPointY(AcSplineCanvas canvas, double y)
        {
            return Math.Round(y / canvas.GridLogicalSpan.Y, MidpointRounding.ToEven) * canvas.GridLogicalSpan.Y;
        }

        /// <summary>
        /// Keeps only the matrix's translation, snapped to the grid; any scale, rotation or shear
        /// in the input is not carried into the result.
        /// </summary>
        protected virtual Matrix getSnappedDrawItemMatrix(AcSplineCanvas canvas, Matrix matrix)
        {


            Ac2DVector snappedOffset = convertSnappedPoint(canvas, new Ac2DVector(matrix.OffsetX, matrix.OffsetY));
            Matrix transMatrix = new Matrix();
            transMatrix.Translate((float)snappedOffset.X, (float)snappedOffset.Y);
            return transMatrix;
        }


        /// <summary>
        /// Draws one handle of a point as a 2 px line between the point and its handle plus a
        /// filled circle in the handle square. The colour is full strength when the point is
        /// selected and half alpha otherwise. The point element is painted last so it lies over the
        /// line. An invisible point draws nothing.
        /// </summary>
        protected virtual void drawController(Graphics grfx, AcSplineCanvas canvas, AcSplinePoint sp, bool isFirst)
        {
            if (!sp.DrawElement.Visible)
            {
                return;
            }
            Color color = sp.DrawElement.IsSelected ? canvas.ControllerColor : Color.FromArgb(128, canvas.ControllerColor);
            Pen pen = new Pen(color);
            pen.Width = 2;
            Brush brush = new SolidBrush(color);

            if (isFirst)
            {




                Ac2DVector p0;
                Ac2DVector p1;
                RectangleF rect;
                getFirstControllerPointAndRect(canvas, sp, out p0, out p1, out rect);
                if (!rect.Size.IsEmpty)
                {


                    grfx.DrawLine(pen, (PointF)p1, (PointF)p0);

                    grfx.FillEllipse(brush, rect);
                }



            }
            else
            {
                Ac2DVector p0;
                Ac2DVector p1;
                RectangleF rect;
                getSecondControllerPointAndRect(canvas, sp, out p0, out p1, out rect);
                if (!rect.Size.IsEmpty)
                {
                    grfx.DrawLine(pen, (PointF)p0, (PointF)p1);

                    grfx.FillEllipse(brush, rect);
                }


            }
            pen.Dispose();
            brush.Dispose();
            sp.DrawElement.Paint(grfx);
        }

        /// <summary>
        /// Maps the tangent points and the point through the world matrix combined with the
        /// element's own matrix, and builds squares of CONTROL_EDGE_SIZE (7) centred on each
        /// handle, for example 3.5 px on each side of the handle.
        /// </summary>
        protected virtual void getControllerPointAndRect(AcSplineCanvas canvas, AcSplinePoint sp, out Ac2DVector splinePoint, out Ac2DVector tangentFirstPoint, out Ac2DVector tangentSecondPoint, out RectangleF rectTangentFirst, out RectangleF rectTangentSecond)
        {

            // The three points are transformed in one call, so they share the same combined
            // matrix.
            Ac2DVector[] trgpts = new Ac2DVector[] { sp.TangentFirst, sp.Point, sp.TangentSecond };
            Matrix mtx = canvas.GetWorldMatrix();
            mtx.Multiply(sp.GetAcDrawElementMatrix());
            Ac2DVector.TransformVectors(mtx, trgpts);

            splinePoint = trgpts[1];
            tangentFirstPoint = trgpts[0];
            tangentSecondPoint = trgpts[2];
            rectTangentFirst = new RectangleF(((float)tangentFirstPoint.X - CONTROL_EDGE_SIZE / 2), ((float)tangentFirstPoint.Y - CONTROL_EDGE_SIZE / 2), CONTROL_EDGE_SIZE, CONTROL_EDGE_SIZE);
            rectTangentSecond = new RectangleF(((float)tangentSecondPoint.X - CONTROL_EDGE_SIZE / 2), ((float)tangentSecondPoint.Y - CONTROL_EDGE_SIZE / 2), CONTROL_EDGE_SIZE, CONTROL_EDGE_SIZE);

        }
        /// <summary>
        /// Same mapping as getControllerPointAndRect, but for the first tangent only; MouseDown's
        /// hit test and drawController use it.
        /// </summary>
        protected virtual void getFirstControllerPointAndRect(AcSplineCanvas canvas, AcSplinePoint sp, out Ac2DVector splinePoint, out Ac2DVector tangentFirstPoint, out RectangleF rectTangentFirst)
        {
            Ac2DVector[] trgpts = new Ac2DVector[] { sp.TangentFirst, sp.Point };
            Matrix mtx = canvas.GetWorldMatrix();
            mtx.Multiply(sp.GetAcDrawElementMatrix());
            Ac2DVector.TransformVectors(mtx, trgpts);
            splinePoint = trgpts[1];
            tangentFirstPoint = trgpts[0];
            rectTangentFirst = new RectangleF(((float)tangentFirstPoint.X - CONTROL_EDGE_SIZE / 2), ((float)tangentFirstPoint.Y - CONTROL_EDGE_SIZE / 2), CONTROL_EDGE_SIZE, CONTROL_EDGE_SIZE);


        }
        /// <summary>
        /// Second-tangent counterpart of getFirstControllerPointAndRect. Here the point is the
        /// first array entry, the reverse of the first-tangent method.
        /// </summary>
        protected virtual void getSecondControllerPointAndRect(AcSplineCanvas canvas, AcSplinePoint sp, out Ac2DVector splinePoint, out Ac2DVector tangentSecondPoint, out RectangleF rectTangentSecond)
        {

            Ac2DVector[] trgpts = new Ac2DVector[] { sp.Point, sp.TangentSecond };
            Matrix mtx = canvas.GetWorldMatrix();
            mtx.Multiply(sp.GetAcDrawElementMatrix());
            Ac2DVector.TransformVectors(mtx, trgpts);

            splinePoint = trgpts[0];
            tangentSecondPoint = trgpts[1];
            rectTangentSecond = new RectangleF(((float)tangentSecondPoint.X - CONTROL_EDGE_SIZE / 2), ((float)tangentSecondPoint.Y - CONTROL_EDGE_SIZE / 2), CONTROL_EDGE_SIZE, CONTROL_EDGE_SIZE);
        }

        /// <summary>
        /// Invalidates the line and square of both handles of a point. The line box spans from the
        /// smaller coordinate of the point and the square's corner, padded by 2 px on every side.
        /// For example, a point at (100,50) with a square cornered at (80.5,40.5) gives a box at
        /// (78.5,38.5) sized 23.5 by 13.5.
        /// </summary>
        protected virtual void updateControllerRect(AcSplineCanvas canvas, AcSplinePoint sp)
        {
            Ac2DVector splinePoint;
            Ac2DVector tangentFirstPoint;
            Ac2DVector tangentSecondPoint;
            RectangleF rect1;
            RectangleF rect2;
            getControllerPointAndRect(canvas, sp, out splinePoint, out tangentFirstPoint, out tangentSecondPoint, out rect1, out rect2);
            if (!rect1.Size.IsEmpty)
            {
                canvas.UpdateRect(new RectangleF(((float)Math.Min(splinePoint.X, rect1.X) - 2), ((float)Math.Min(splinePoint.Y, rect1.Y) - 2),
                    ((float)Math.Abs(splinePoint.X - rect1.X) + 4), ((float)Math.Abs(splinePoint.Y - rect1.Y) + 4)));
                // The square is invalidated on its own because the line box stops near its corner
                // and may not cover the whole circle.
                canvas.UpdateRect(rect1);
            }
            if (!rect2.Size.IsEmpty)
            {
                canvas.UpdateRect(new RectangleF(((float)Math.Min(splinePoint.X, rect2.X) - 2), ((float)Math.Min(splinePoint.Y, rect2.Y) - 2),
                    ((float)Math.Abs(splinePoint.X - rect2.X) + 4), ((float)Math.Abs(splinePoint.Y - rect2.Y) + 4)));
                canvas.UpdateRect(rect2);
            }
        }


        /// <summary>
        /// Ends the gesture. In Rect mode it clears the band, repaints the recorded points and
        /// reports them in a selection-changed event. After a real move it reports the recorded
        /// points in a changed event. A click that never passed the move threshold raises nothing
        /// here. All drag state is then reset before the base class handles the release.
        /// </summary>
        public override void MouseUp(object sender, MouseEventArgs e)
        {
            AcSplineCanvas canvas = sender as AcSplineCanvas;
            if (canvas == null) return;


            // The keys are copied first because the map is cleared below while the event arguments
            // still need the list.
            List<AcSplinePoint> savedSplinePoints = new List<AcSplinePoint>();

            foreach (KeyValuePair<AcSplinePoint, Matrix> item in savedSplinePointAndMatrix)
            {
                savedSplinePoints.Add(item.Key);
            }
            if (this.SelectMode == SplineSelectModeKind.Rect)
            {
                // The band area is invalidated before the rectangle is reset; otherwise the last
                // band would stay on screen.
                if (!this.dragRect.Size.IsEmpty)
                {
                    canvas.UpdateRect(dragRect);


                    canvas.UpdateRect();
                    this.dragRect = new Rectangle();
                }
                foreach (AcSplinePoint sp in savedSplinePoints)
                {
                    canvas.UpdateRect(sp.DrawElement);

                    this.updateControllerRect(canvas, sp);

                }
                canvas.UpdateRect();
                // The list holds the points the band left recorded in the map.
                AcSplinePointEventArgs args = new AcSplinePointEventArgs(canvas.CurrentSplineOperator, savedSplinePoints, false);
                canvas.ThrowSelchangedSplinePointEvent(canvas, args);
            }
            else if (this.isMoveModeStart)
            {
                // The flag is false for a point move and true for a handle move.
                canvas.ThrowChangedSplinePointEvent(canvas, new AcSplinePointEventArgs(canvas.CurrentSplineOperator, savedSplinePoints, !(this.SelectMode == SplineSelectModeKind.PointMove)));
            }
            this.savedDragControllerPoint = new Ac2DVector();
            this.savedSplinePointAndMatrix.Clear();
            this.savedDragPoint = new Ac2DVector();
            this.SelectMode = SplineSelectModeKind.Simple;
            this.isMoveModeStart = false;
            // The base MouseUp runs last, after this tool's state is reset.
            base.MouseUp(sender, e);
        }

        /// <summary>
        /// Alt with the wheel zooms by about 1 % per wheel event: a positive delta passes 1/1.01
        /// (about 0.990) and any other delta passes 1.01. Without Alt the wheel does nothing in
        /// this tool.
        /// </summary>
        public override void MouseWheel(object sender, MouseEventArgs e)
        {
            AcSplineCanvas canvas = sender as AcSplineCanvas;
            if (canvas == null) return;


            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                if (e.Delta > 0)
                {
                    canvas.Zoom(1.0d / 1.01d, true);
                }
                else
                {
                    canvas.Zoom(1.01, true);
                }
            }
        }

        public override void KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Space switches to the pan tool, whose KeyUp returns to the select tool when
            // Space is released.
            if (e.KeyCode == Keys.Space)
            {
                AcSplineCanvas canvas = sender as AcSplineCanvas;
                if (canvas == null) return;
                canvas.SetSplinePointPanTool();
                return;
            }

            // Ctrl+A selects every point of the current operator, invalidates each one and reports
            // them all in one selection-changed event. Without a current operator it does nothing.
            if (e.KeyCode == Keys.A && (e.Modifiers & Keys.Control) == Keys.Control)
            {
                AcSplineCanvas canvas = sender as AcSplineCanvas;
                if (canvas == null) return;
                AcSplineOperator splineOperator = canvas.CurrentSplineOperator;
                if (splineOperator == null) return;
                List<AcSplinePoint> splinePoints = new List<AcSplinePoint>();

                splineOperator.GetSplinePoints().ForEach(sp =>
                    {
                        sp.DrawElement.Select(true);
                        splinePoints.Add(sp);
                        canvas.UpdateRect(sp.DrawElement);
                    });
                canvas.UpdateRect();
                AcSplinePointEventArgs args = new AcSplinePointEventArgs(splineOperator, splinePoints, false);
                canvas.ThrowSelchangedSplinePointEvent(canvas, args);

            }
        }






    }

    /// <summary>
    /// Adds a spline point to the current operator at the pressed position; it has no drag
    /// behaviour of its own.
    /// </summary>
    public class AcDrawToolSplinePointCreate : AcDrawTool
    {





        public AcDrawToolSplinePointCreate()
        {
        }



        /// <summary>
        /// On a left or right press, maps the pointer to logical coordinates and picks the segment
        /// kind for the new point, then adds it. It keeps the operator sorted and linear when the
        /// canvas or operator asks for that, raises the add event and repaints the whole control.
        /// </summary>
        public override void MouseDown(object sender, MouseEventArgs e)
        {
            base.MouseDown(sender, e);

            AcSplineCanvas canvas = sender as AcSplineCanvas;
            if (canvas == null) return;

            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right) return;


            {
                AcSplineOperator splineOperator = canvas.CurrentSplineOperator;
                if (splineOperator != null)
                {
                    Ac2DVector location = canvas.GetInversedWorldMatrix() * new Ac2DVector(e.Location);
                    // With IsSplinePointXActive, a press left of logical X 0 adds nothing, the
                    // same limit the select tool keeps while dragging.
                    if (canvas.IsSplinePointXActive && location.X < 0)
                    {
                        return;
                    }

                    // Bezier is the default when the operator has no segments or no segment
                    // matches.
                    AcSplineSegment.CurveKind newKind = AcSplineSegment.CurveKind.Bezier;


                    // The new point takes the kind of the segment it falls into, of the first
                    // segment when it lies before the start, or of the last segment when it lies
                    // after the end. Later matches overwrite earlier ones. With points at X 0, 10
                    // and 20, a press at X 10 matches both segments and takes the second one's
                    // kind, and a press at X 25 takes the last segment's kind.
                    for (int i = 0; i < splineOperator.Segments.Count; ++i)
                    {

                        AcSplineSegment ss = splineOperator.Segments[i];
                        if ((i == 0 && ss.InSplinePoint.BezierPoint.X > location.X) ||
                            (ss.InSplinePoint.BezierPoint.X <= location.X && ss.OutSplinePoint.BezierPoint.X >= location.X) ||
                            (i == (splineOperator.Segments.Count - 1) && ss.OutSplinePoint.BezierPoint.X < location.X))
                        {
                            newKind = ss.Kind;
                        }
                    }
                    AcSplinePoint newSP = canvas.AddSplinePoint(location, newKind, splineOperator, true);



                    if (canvas.IsSortedSplinePoint)
                    {
                        splineOperator.SortBySplinePointX();
                    }
                    if (splineOperator.IsLinearConstrained)
                    {
                        splineOperator.AdjustTangentPointToLinear();
                    }
                    AcSplinePointEventArgs args = new AcSplinePointEventArgs(splineOperator,
                        new List<AcSplinePoint> { newSP }, false);

                    canvas.ThrowAddSplinePointEvent(canvas, args);
                    canvas.Invalidate();
                }
            }
        }
    }
    /// <summary>
    /// Scrolls the canvas while a button is held and returns control to the select tool when the
    /// button or Space is released.
    /// </summary>
    public class AcDrawToolSplinePan : AcDrawTool
    {


        public AcDrawToolSplinePan()
        {
        }


        /// <summary>
        /// Stores the event used as the reference position for the next MouseMove step.
        /// </summary>
        public void SetMouseDownEventArgs(MouseEventArgs arg)
        {
            this.savedMouseDownEventArgs = arg;
        }



        /// <summary>
        /// With the left or middle button held, scrolls by the pointer's step since the last event,
        /// so the content follows the pointer. For example, a 10 px move to the right lowers a
        /// horizontal scroll offset of 200 to 190. The stored event is replaced each time, so each
        /// step is applied once.
        /// </summary>
        public override void MouseMove(object sender, MouseEventArgs e)
        {
            AcSplineCanvas canvas = sender as AcSplineCanvas;
            if (canvas == null) return;


            if (savedMouseDownEventArgs != null)
            {
                if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
                {


                    Point p = new Point(e.X - savedMouseDownEventArgs.X, e.Y - savedMouseDownEventArgs.Y);

                    canvas.AutoScrollPosition = new Point(-canvas.AutoScrollPosition.X - p.X, -canvas.AutoScrollPosition.Y - p.Y);
                    canvas.AdjustAutoScrollMinSize();
                    savedMouseDownEventArgs = e;
                }

            }
            // The base MouseMove runs on every move, after any scrolling, whether or not a press
            // is stored.
            base.MouseMove(sender, e);

        }

        /// <summary>
        /// Releasing any button returns to the select tool.
        /// </summary>
        public override void MouseUp(object sender, MouseEventArgs e)
        {
            AcSplineCanvas canvas = sender as AcSplineCanvas;
            if (canvas == null) return;

            canvas.SetSplineSelectTool();

        }

        /// <summary>
        /// Releasing Space returns to the select tool, the counterpart of the select tool's
        /// KeyDown.
        /// </summary>
        public override void KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                AcSplineCanvas canvas = sender as AcSplineCanvas;
                if (canvas == null) return;

                canvas.SetSplineSelectTool();

                return;
            }
        }

    }

}
