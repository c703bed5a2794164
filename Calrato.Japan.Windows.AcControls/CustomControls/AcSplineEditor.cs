/*
 * A Windows Forms user control that pairs an AcSplineCanvas with numeric boxes, check boxes and
 * buttons for editing the points of a spline. Canvas events (selection changed, changed, changing,
 * point added) copy the selected points into the numeric boxes through splinePointToControls, and
 * UpdateControls enables or disables the inputs from the selection count. Edits flow back the
 * other way: each ValueChanged handler writes the box value into every selected point, refreshes
 * the boxes, calls the operator's SortBySplinePointX and AdjustTangentPointToLinear, then
 * repaints. The shared flag isLockedValueEvent is raised while boxes are filled from points, so
 * those writes do not loop back into the points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
    /// <summary>
    /// スプラインを編集するためのコントロールクラス
    /// </summary>
    public class AcSplineEditor : UserControl
    {
        private IContainer components;
        private CheckBox addPointCheckBox;
        private NumericUpDown outTanHeightNumericUpDown;
        private NumericUpDown inTanHeightNumericUpDown;
        private NumericUpDown valueNumericUpDown;
        private NumericUpDown timeNumericUpDown;
        private Button removePointButton;
        private CheckBox snapCheckBox;
        private Label outTanHeightLabel;
        private Label inTanHeightLabel;
        private Label pointLabel;
        private Label timeLabel;
        private Button zoomDownButton;
        private Button zoomUpButton;
        private Button adjustButton;
        /// <summary>
        /// The canvas that owns the spline; every handler reads its selection and its
        /// CurrentSplineOperator.
        /// </summary>
        public AcSplineCanvas splineCanvas;

        /// <summary>数値コントロールの値変更イベントの処理を抑止するかどうかを示します。</summary>
        protected bool isLockedValueEvent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls, applies the localized layout from resources, sets canvas
        /// drawing options and wires every handler. The four numeric boxes get two decimal places,
        /// an increment of 0.1 (decimal bits 1 with scale 1) and a range of -2147483648 to
        /// 2147483647. Grid snap starts false here and is turned on by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AcSplineEditor));
            Ac2DVector ac2DVector1 = new Ac2DVector();
            this.addPointCheckBox = new CheckBox();
            this.outTanHeightNumericUpDown = new NumericUpDown();
            this.inTanHeightNumericUpDown = new NumericUpDown();
            this.valueNumericUpDown = new NumericUpDown();
            this.timeNumericUpDown = new NumericUpDown();
            this.removePointButton = new Button();
            this.snapCheckBox = new CheckBox();
            this.outTanHeightLabel = new Label();
            this.inTanHeightLabel = new Label();
            this.pointLabel = new Label();
            this.timeLabel = new Label();
            this.zoomDownButton = new Button();
            this.zoomUpButton = new Button();
            this.adjustButton = new Button();
            this.splineCanvas = new AcSplineCanvas();
            ((ISupportInitialize)(this.outTanHeightNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.inTanHeightNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.valueNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.timeNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // addPointCheckBox
            // 
            this.addPointCheckBox.AccessibleDescription = null;
            this.addPointCheckBox.AccessibleName = null;
            resources.ApplyResources(this.addPointCheckBox, "addPointCheckBox");
            this.addPointCheckBox.BackgroundImage = null;
            this.addPointCheckBox.Font = null;
            this.addPointCheckBox.Name = "addPointCheckBox";
            this.addPointCheckBox.UseVisualStyleBackColor = true;
            this.addPointCheckBox.CheckedChanged += new EventHandler(this.addPointCheckBox_CheckedChanged);
            // 
            // outTanHeightNumericUpDown
            // 
            this.outTanHeightNumericUpDown.AccessibleDescription = null;
            this.outTanHeightNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.outTanHeightNumericUpDown, "outTanHeightNumericUpDown");
            this.outTanHeightNumericUpDown.DecimalPlaces = 2;
            this.outTanHeightNumericUpDown.Font = null;
            this.outTanHeightNumericUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.outTanHeightNumericUpDown.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.outTanHeightNumericUpDown.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.outTanHeightNumericUpDown.Name = "outTanHeightNumericUpDown";
            this.outTanHeightNumericUpDown.ValueChanged += new EventHandler(this.outTanHeightNumericUpDown_ValueChanged);
            // 
            // inTanHeightNumericUpDown
            // 
            this.inTanHeightNumericUpDown.AccessibleDescription = null;
            this.inTanHeightNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.inTanHeightNumericUpDown, "inTanHeightNumericUpDown");
            this.inTanHeightNumericUpDown.DecimalPlaces = 2;
            this.inTanHeightNumericUpDown.Font = null;
            this.inTanHeightNumericUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.inTanHeightNumericUpDown.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.inTanHeightNumericUpDown.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.inTanHeightNumericUpDown.Name = "inTanHeightNumericUpDown";
            this.inTanHeightNumericUpDown.ValueChanged += new EventHandler(this.inTanHeightNumericUpDown_ValueChanged);
            // 
            // valueNumericUpDown
            // 
            this.valueNumericUpDown.AccessibleDescription = null;
            this.valueNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.valueNumericUpDown, "valueNumericUpDown");
            this.valueNumericUpDown.DecimalPlaces = 2;
            this.valueNumericUpDown.Font = null;
            this.valueNumericUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.valueNumericUpDown.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.valueNumericUpDown.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.valueNumericUpDown.Name = "valueNumericUpDown";
            this.valueNumericUpDown.ValueChanged += new EventHandler(this.valueNumericUpDown_ValueChanged);
            // 
            // timeNumericUpDown
            // 
            this.timeNumericUpDown.AccessibleDescription = null;
            this.timeNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.timeNumericUpDown, "timeNumericUpDown");
            this.timeNumericUpDown.DecimalPlaces = 2;
            this.timeNumericUpDown.Font = null;
            this.timeNumericUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.timeNumericUpDown.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.timeNumericUpDown.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.timeNumericUpDown.Name = "timeNumericUpDown";
            this.timeNumericUpDown.ValueChanged += new EventHandler(this.timeNumericUpDown_ValueChanged);
            // 
            // removePointButton
            // 
            this.removePointButton.AccessibleDescription = null;
            this.removePointButton.AccessibleName = null;
            resources.ApplyResources(this.removePointButton, "removePointButton");
            this.removePointButton.BackgroundImage = null;
            this.removePointButton.Font = null;
            this.removePointButton.Name = "removePointButton";
            this.removePointButton.UseVisualStyleBackColor = true;
            this.removePointButton.Click += new EventHandler(this.removePointButton_Click);
            // 
            // snapCheckBox
            // 
            this.snapCheckBox.AccessibleDescription = null;
            this.snapCheckBox.AccessibleName = null;
            resources.ApplyResources(this.snapCheckBox, "snapCheckBox");
            this.snapCheckBox.BackgroundImage = null;
            this.snapCheckBox.Font = null;
            this.snapCheckBox.Name = "snapCheckBox";
            this.snapCheckBox.UseVisualStyleBackColor = true;
            this.snapCheckBox.CheckedChanged += new EventHandler(this.snapCheckBox_CheckedChanged);
            // 
            // outTanHeightLabel
            // 
            this.outTanHeightLabel.AccessibleDescription = null;
            this.outTanHeightLabel.AccessibleName = null;
            resources.ApplyResources(this.outTanHeightLabel, "outTanHeightLabel");
            this.outTanHeightLabel.Font = null;
            this.outTanHeightLabel.Name = "outTanHeightLabel";
            // 
            // inTanHeightLabel
            // 
            this.inTanHeightLabel.AccessibleDescription = null;
            this.inTanHeightLabel.AccessibleName = null;
            resources.ApplyResources(this.inTanHeightLabel, "inTanHeightLabel");
            this.inTanHeightLabel.Font = null;
            this.inTanHeightLabel.Name = "inTanHeightLabel";
            // 
            // pointLabel
            // 
            this.pointLabel.AccessibleDescription = null;
            this.pointLabel.AccessibleName = null;
            resources.ApplyResources(this.pointLabel, "pointLabel");
            this.pointLabel.Font = null;
            this.pointLabel.Name = "pointLabel";
            // 
            // timeLabel
            // 
            this.timeLabel.AccessibleDescription = null;
            this.timeLabel.AccessibleName = null;
            resources.ApplyResources(this.timeLabel, "timeLabel");
            this.timeLabel.Font = null;
            this.timeLabel.Name = "timeLabel";
            // 
            // zoomDownButton
            // 
            this.zoomDownButton.AccessibleDescription = null;
            this.zoomDownButton.AccessibleName = null;
            resources.ApplyResources(this.zoomDownButton, "zoomDownButton");
            this.zoomDownButton.BackgroundImage = null;
            this.zoomDownButton.Font = null;
            this.zoomDownButton.Name = "zoomDownButton";
            this.zoomDownButton.UseVisualStyleBackColor = true;
            this.zoomDownButton.Click += new EventHandler(this.zoomDownButton_Click);
            // 
            // zoomUpButton
            // 
            this.zoomUpButton.AccessibleDescription = null;
            this.zoomUpButton.AccessibleName = null;
            resources.ApplyResources(this.zoomUpButton, "zoomUpButton");
            this.zoomUpButton.BackgroundImage = null;
            this.zoomUpButton.Font = null;
            this.zoomUpButton.Name = "zoomUpButton";
            this.zoomUpButton.UseVisualStyleBackColor = true;
            this.zoomUpButton.Click += new EventHandler(this.zoomUpButton_Click);
            // 
            // adjustButton
            // 
            this.adjustButton.AccessibleDescription = null;
            this.adjustButton.AccessibleName = null;
            resources.ApplyResources(this.adjustButton, "adjustButton");
            this.adjustButton.BackgroundImage = null;
            this.adjustButton.Font = null;
            this.adjustButton.Name = "adjustButton";
            this.adjustButton.UseVisualStyleBackColor = true;
            this.adjustButton.Click += new EventHandler(this.adjustButton_Click);
            // 
            // splineCanvas
            // 
            this.splineCanvas.AccessibleDescription = null;
            this.splineCanvas.AccessibleName = null;
            this.splineCanvas.AllControllerDisplay = true;
            resources.ApplyResources(this.splineCanvas, "splineCanvas");
            this.splineCanvas.BackColor = Color.DarkGray;
            this.splineCanvas.BackgroundImage = null;
            this.splineCanvas.BorderStyle = BorderStyle.FixedSingle;
            this.splineCanvas.ControllerColor = Color.Black;
            this.splineCanvas.ControllerInOutConstraint = true;
            this.splineCanvas.CreateToolBackgroundColor = Color.FromArgb(128, 255, 255, 255);
            this.splineCanvas.CreateToolColor = Color.Black;
            this.splineCanvas.DisplayDirtyRectCheck = false;
            this.splineCanvas.Font = null;
            this.splineCanvas.ForeColor = Color.White;
            this.splineCanvas.GridColor = Color.Black;
            this.splineCanvas.GridSnap = false;
            this.splineCanvas.HasTransformController = true;
            this.splineCanvas.IsCtrlAndShiftKeySelectElement = true;
            this.splineCanvas.IsShiftKeyToCtrlKey = false;
            this.splineCanvas.IsSortedSplinePoint = true;
            this.splineCanvas.IsSplinePointXActive = false;
            this.splineCanvas.MaxGridSpan = 12D;
            this.splineCanvas.MinGridSpan = 8D;
            this.splineCanvas.Name = "splineCanvas";
            this.splineCanvas.SelectedItemFrameColor = Color.Black;
            this.splineCanvas.SelectFrameColor = Color.Black;
            this.splineCanvas.SelectFrameFillColor = Color.FromArgb(128, 0, 0, 0);
            this.splineCanvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.splineCanvas.SplinePointColor = Color.White;
            this.splineCanvas.SplinePointFrameColor = Color.Navy;
            this.splineCanvas.SplinePointSelectedColor = Color.DodgerBlue;
            this.splineCanvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.splineCanvas.TransformControllerBackgroundColorBottomCenter = Color.White;
            this.splineCanvas.TransformControllerBackgroundColorBottomLeft = Color.White;
            this.splineCanvas.TransformControllerBackgroundColorBottomRight = Color.White;
            this.splineCanvas.TransformControllerBackgroundColorCenterLeft = Color.White;
            this.splineCanvas.TransformControllerBackgroundColorCenterRight = Color.White;
            this.splineCanvas.TransformControllerBackgroundColorTopCenter = Color.White;
            this.splineCanvas.TransformControllerBackgroundColorTopLeft = Color.White;
            this.splineCanvas.TransformControllerBackgroundColorTopRight = Color.White;
            this.splineCanvas.TransformControllerColorBottomCenter = Color.Black;
            this.splineCanvas.TransformControllerColorBottomLeft = Color.Black;
            this.splineCanvas.TransformControllerColorBottomRight = Color.Black;
            this.splineCanvas.TransformControllerColorCenterLeft = Color.Black;
            this.splineCanvas.TransformControllerColorCenterRight = Color.Black;
            this.splineCanvas.TransformControllerColorTopCenter = Color.Black;
            this.splineCanvas.TransformControllerColorTopLeft = Color.Black;
            this.splineCanvas.TransformControllerColorTopRight = Color.Black;
            ac2DVector1.X = 1D;
            ac2DVector1.Y = 1D;
            this.splineCanvas.ZoomFactor = ac2DVector1;
            this.splineCanvas.Load += new EventHandler(this.splineCanvas_Load);
            this.splineCanvas.AddSplinePointEvent += new Action<object, AcSplinePointEventArgs>(this.splineCanvas_AddSplinePointEvent);
            this.splineCanvas.Resize += new EventHandler(this.splineCanvas_Resize);
            this.splineCanvas.SelchangedSplinePointEvent += new Action<object, AcSplinePointEventArgs>(this.splineCanvas_SelchangedSplinePointEvent);
            this.splineCanvas.ChangedSplinePointEvent += new Action<object, AcSplinePointEventArgs>(this.splineCanvas_ChangedSplinePointEvent);
            this.splineCanvas.MouseEnter += new EventHandler(this.splineCanvas_MouseEnter);
            this.splineCanvas.ChangingSplinePointEvent += new Action<object, AcSplinePointEventArgs>(this.splineCanvas_ChangingSplinePointEvent);
            // 
            // AcSplineEditor
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Controls.Add(this.addPointCheckBox);
            this.Controls.Add(this.snapCheckBox);
            this.Controls.Add(this.adjustButton);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.zoomUpButton);
            this.Controls.Add(this.zoomDownButton);
            this.Controls.Add(this.outTanHeightNumericUpDown);
            this.Controls.Add(this.pointLabel);
            this.Controls.Add(this.splineCanvas);
            this.Controls.Add(this.inTanHeightNumericUpDown);
            this.Controls.Add(this.removePointButton);
            this.Controls.Add(this.inTanHeightLabel);
            this.Controls.Add(this.timeNumericUpDown);
            this.Controls.Add(this.valueNumericUpDown);
            this.Controls.Add(this.outTanHeightLabel);
            this.Name = "AcSplineEditor";
            ((ISupportInitialize)(this.outTanHeightNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.inTanHeightNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.valueNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.timeNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Read only by UpdateControls to show or hide the two tangent boxes and their labels;
        /// setting it has no effect until UpdateControls runs.
        /// </summary>
        public bool IsTangentVisible { get; set; }

        public AcSplineEditor()
        {
            InitializeComponent();

            // Raises snapCheckBox_CheckedChanged if the value changes, which sets GridSnap on the
            // canvas to true.
            snapCheckBox.Checked = true;
            IsTangentVisible = true;
        }

        /// <summary>
        /// すべてのコンポーネントを表示する状態に更新します。
        /// </summary>
        public void UpdateControls()
        {
            // Rebuilds the enabled state from scratch on each call, so it can be called after any
            // change to the selection or points.
            splineCanvas.Enabled = true;
            snapCheckBox.Enabled = true;
            adjustButton.Enabled = true;
            addPointCheckBox.Enabled = true;

            // 接線のコントロールは非表示にできる
            inTanHeightNumericUpDown.Visible
                = outTanHeightNumericUpDown.Visible
                = inTanHeightLabel.Visible
                = outTanHeightLabel.Visible
                = IsTangentVisible;

            List<AcSplinePoint> currentPoints = splineCanvas.GetSelectedSplinePoint();

            int count = currentPoints.Count;
            // The operator may be null before a spline is loaded; the single-selection branch
            // below dereferences it without this check.
            if (splineCanvas.CurrentSplineOperator != null)
                splineCanvas.CurrentSplineOperator.ShowSpline(true); // 制御点が新規作成され場合は、表示しておく
            if (count > 0)
            {
                // Removal is allowed only if at least two points would remain. Example: 5 points
                // with 3 selected leaves 2, enabled; with 4 selected it leaves 1, disabled.
                if (splineCanvas.GetCurrentSplinePoints().Count - count >= 2)
                    removePointButton.Enabled = true;
                else
                    removePointButton.Enabled = false;

                // Time and tangents stay disabled for a multi-selection, while the value box
                // remains usable because one Y can be written to all selected points.
                if (count > 1)
                {
                    // 複数選択
                    inTanHeightNumericUpDown.Enabled = false;
                    outTanHeightNumericUpDown.Enabled = false;
                    timeNumericUpDown.Enabled = false;
                }
                else
                {
                    // The first point has no in-tangent and the last no out-tangent.
                    inTanHeightNumericUpDown.Enabled = !splineCanvas.CurrentSplineOperator.IsFirstSplinePoint(currentPoints[0]);
                    outTanHeightNumericUpDown.Enabled = !splineCanvas.CurrentSplineOperator.IsLastSplinePoint(currentPoints[0]);
                    timeNumericUpDown.Enabled = true;
                }
                valueNumericUpDown.Enabled = true;
            }
            else
            {
                // With nothing selected every numeric box and the remove button are disabled.
                removePointButton.Enabled = false;

                timeNumericUpDown.Enabled = false;
                valueNumericUpDown.Enabled = false;
                inTanHeightNumericUpDown.Enabled = false;
                outTanHeightNumericUpDown.Enabled = false;
            }

        }

        private void splineCanvas_Load(object sender, EventArgs e)
        {
            // Fits the view with a margin factor of 1.2, the same factor the adjust button uses.
            if (splineCanvas.CurrentSplineOperator != null)
            {
                // 表示域を調整
                splineCanvas.AdjustDisplayPosition(1.2);
            }
            UpdateControls();
        }

        private void snapCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            splineCanvas.GridSnap = snapCheckBox.Checked;
        }

        private void splineCanvas_SelchangedSplinePointEvent(object sender, AcSplinePointEventArgs e)
        {
            // 現在選択されている制御点を、数値コントロールに設定
            splinePointToControls(e.SplinePoints);
            // Unlike the changed event, a selection change can alter the count, so enablement is
            // refreshed too.
            UpdateControls();
        }

        private void splineCanvas_ChangedSplinePointEvent(object sender, AcSplinePointEventArgs e)
        {
            // Only values are refreshed here; the selection, and so the enabled state, is
            // unchanged.
            splinePointToControls(e.SplinePoints);
        }

        /// <summary>
        /// 指定された制御点が数値として各コントロールへ設定
        /// </summary>
        private void splinePointToControls(List<AcSplinePoint> splinePoints)
        {
            // While set, the four ValueChanged handlers return at once, so filling the boxes does
            // not write back into the points.
            isLockedValueEvent = true;

            // 選択された制御点が1つの時のみ表示、複数選択された時は非表示
            if (splinePoints.Count == 1)
            {
                AcSplinePoint firstSplinePoint = splinePoints[0];
                Ac2DVector p = firstSplinePoint.BezierPoint;
                // 制御点を数値として設定
                timeNumericUpDown.UpButton();
                timeNumericUpDown.Value = (decimal)p.X;
                valueNumericUpDown.UpButton();
                valueNumericUpDown.Value = (decimal)p.Y;

                // For the first point the in-tangent box is only disabled, and UpdateControls keeps
                // it so. Its old value is left in place.
                if (splineCanvas.CurrentSplineOperator.IsFirstSplinePoint(firstSplinePoint))
                    inTanHeightNumericUpDown.Enabled = false; // 始点であれば、接線はあり得ない
                else
                    inTanHeightNumericUpDown.Value = (decimal)firstSplinePoint.BezierTangentFirstHeight;

                // As with the first point, the last point's out-tangent box is disabled and keeps
                // its previous value.
                if (splineCanvas.CurrentSplineOperator.IsLastSplinePoint(firstSplinePoint))
                    outTanHeightNumericUpDown.Enabled = false; // 終点であれば、接線はあり得ない
                else
                    outTanHeightNumericUpDown.Value = (decimal)firstSplinePoint.BezierTangentSecondHeight;

            }
            else if (splinePoints.Count >= 2)
            {
                // Time is always blank for several points, since they cannot share one X after
                // sorting.
                timeNumericUpDown.Text = string.Empty;

                double yvalue = splinePoints[0].BezierPoint.Y;
                // The value box shows Y only when all selected points share it. Example: Y of 0.5
                // and 0.5 shows 0.50; 0.5 and 0.7 leaves it blank.
                if (splinePoints.Exists(sp => sp.BezierPoint.Y != yvalue))
                {
                    // 1つでも異なるy座標があれば非表示
                    valueNumericUpDown.Text = string.Empty;
                }
                else
                {
                    valueNumericUpDown.Value = (decimal)yvalue;
                }
            }

            isLockedValueEvent = false;
        }

        private void adjustButton_Click(object sender, EventArgs e)
        {
            // 可能ならば表示域を調整
            splineCanvas.AdjustDisplayPosition(1.2);

            UpdateControls();
        }

        private void zoomUpButton_Click(object sender, EventArgs e)
        {
            // The two zoom factors are reciprocals (10/11 × 1.1 = 1), so one click on each button
            // cancels out.
            splineCanvas.Zoom(10.0 / 11.0, false);
            UpdateControls();
        }

        private void zoomDownButton_Click(object sender, EventArgs e)
        {
            splineCanvas.Zoom(1.1, false);
            UpdateControls();
        }

        private void addPointCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Checking switches the canvas to the point-creation tool with a cross cursor;
            // unchecking restores the select tool.
            if (addPointCheckBox.Checked)
            {
                // 制御点の作成ツールに切り替える
                splineCanvas.SetSplinePointCreateTool();
                splineCanvas.Cursor = Cursors.Cross;
            }
            else
            {
                splineCanvas.SetSplineSelectTool();
                splineCanvas.Cursor = Cursors.Default;
            }
        }

        private void removePointButton_Click(object sender, EventArgs e)
        {
            // Focus goes back to the canvas afterwards so keyboard and wheel input keep reaching
            // it.
            splineCanvas.RemoveSelectedSplinePoint(true);
            UpdateControls();
            splineCanvas.Focus();
        }

        private void splineCanvas_AddSplinePointEvent(object sender, AcSplinePointEventArgs e)
        {
            splineCanvas.SetSplineSelectTool();
            // Unchecking raises addPointCheckBox_CheckedChanged, which sets the select tool again
            // and resets the cursor, so each check adds one point.
            addPointCheckBox.Checked = false;
            UpdateControls();
        }

        private void timeNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (isLockedValueEvent)
                return;

            List<AcSplinePoint> splinePoints = splineCanvas.GetSelectedSplinePoint();
            foreach (AcSplinePoint sp in splinePoints)
            {
                // A new vector replaces the point, changing X and keeping Y; the box is disabled
                // for multi-selections, so normally one point is moved.
                sp.BezierPoint = new Ac2DVector((double)timeNumericUpDown.Value, sp.BezierPoint.Y);
            }
            splinePointToControls(splinePoints);
            splineCanvas.CurrentSplineOperator.SortBySplinePointX();
            splineCanvas.CurrentSplineOperator.AdjustTangentPointToLinear();
            splineCanvas.Invalidate();
        }

        private void valueNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (isLockedValueEvent)
                return;

            List<AcSplinePoint> splinePoints = splineCanvas.GetSelectedSplinePoint();
            foreach (AcSplinePoint sp in splinePoints)
            {
                sp.BezierPoint = new Ac2DVector(sp.BezierPoint.X, (double)valueNumericUpDown.Value);
            }
            // Here tangents are adjusted before the boxes are refreshed, while the time handler
            // refreshes first.
            splineCanvas.CurrentSplineOperator.AdjustTangentPointToLinear();
            splinePointToControls(splinePoints);
            splineCanvas.CurrentSplineOperator.SortBySplinePointX();
            splineCanvas.Invalidate();
        }

        private void inTanHeightNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (isLockedValueEvent)
                return;

            List<AcSplinePoint> splinePoints = splineCanvas.GetSelectedSplinePoint();
            foreach (AcSplinePoint sp in splinePoints)
            {
                // Sets the in-tangent height on every selected point; the box is enabled only for
                // a single point that is not the first.
                sp.BezierTangentFirstHeight = (double)inTanHeightNumericUpDown.Value;
            }
            splinePointToControls(splinePoints);
            splineCanvas.CurrentSplineOperator.AdjustTangentPointToLinear();
            splineCanvas.CurrentSplineOperator.SortBySplinePointX();
            splineCanvas.Invalidate();
        }

        private void outTanHeightNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (isLockedValueEvent)
                return;

            List<AcSplinePoint> splinePoints = splineCanvas.GetSelectedSplinePoint();
            foreach (AcSplinePoint sp in splinePoints)
            {
                // Sets the out-tangent height; the box is enabled only for a single point that is
                // not the last.
                sp.BezierTangentSecondHeight = (double)outTanHeightNumericUpDown.Value;
            }
            splinePointToControls(splinePoints);
            splineCanvas.CurrentSplineOperator.AdjustTangentPointToLinear();
            splineCanvas.CurrentSplineOperator.SortBySplinePointX();
            splineCanvas.Invalidate();
        }

        private void splineCanvas_Resize(object sender, EventArgs e)
        {
            // サイズが変更されたときに平内コントロールのスクロールバーを再計算
            if (!DesignMode)
                splineCanvas.AdjustAutoScrollMinSize();
            splineCanvas.Invalidate();
        }

        private void splineCanvas_ChangingSplinePointEvent(object sender, AcSplinePointEventArgs e)
        {
            // For controller drags, holding Alt turns off diagonal adjustment on each dragged
            // point; the boxes track the values live during the drag.
            if (e.IsController)
            {
                // Altキーが押されていなければ、斜め方向の調整を許可する
                e.SplinePoints.ForEach(sp => sp.IsAdjustableDiagonally = (ModifierKeys & Keys.Alt) != Keys.Alt);
            }
            splinePointToControls(e.SplinePoints);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Delete is routed to the remove button, and returning true consumes the key even
            // while a numeric box has focus.
            if (keyData == Keys.Delete)
            {
                // Deleteキーが入力された場合は、選択制御点を削除する。
                removePointButton.PerformClick();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void splineCanvas_MouseEnter(object sender, EventArgs e)
        {
            // ロールオーバー時にフォーカスを移し、マウスホイールでのスクロールを可能にする。
            ActiveControl = splineCanvas;
        }
    }
}
