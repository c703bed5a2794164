/*
 * A Windows Forms user control for picking a color, with a 16×6 palette, a hex ARGB box, an
 * opacity slider and spinner, and RGB and HLS spinners. It holds two colors: Color, the value the
 * owner reads, and currentColor, the working color shown in the right half of the preview.
 * Hovering the palette changes only currentColor, while editing any field writes both. Each edit
 * path sets currentColor and then calls updateControls to push it into the other fields; two lock
 * flags and equality checks stop the resulting ValueChanged and TextChanged events from looping. A
 * palette click, a change of mouse capture on the opacity slider, or the system color dialog
 * disposes the control and then runs the closeProcess callback given to the constructor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
    /// <summary>
    /// 色選択コントローラ
    /// </summary>
    public class AcColorPicker : UserControl
    {
        #region Public Properties
        /// <summary>
        /// 色
        /// </summary>
        public Color Color { get; set; }
        #endregion // #region Public Properties

        #region Protected Properties
        /// <summary>
        /// カラーテーブルのX方向の数です。
        /// </summary>
        protected const int COLOR_TABLE_XNUM = 16;
        /// <summary>
        /// カラーテーブルのY方向の数です。
        /// </summary>
        protected const int COLOR_TABLE_YNUM = 6;
        /// <summary>
        /// カラーテーブルです。
        /// </summary>
        protected Color[] COLOR_TABLE = new Color[] {
            Color.FromArgb(  0,  0,  0), Color.FromArgb( 64, 64, 64), Color.FromArgb(255,  0,  0), Color.FromArgb(255,106,  0), Color.FromArgb(255,216,  0), Color.FromArgb(182,255,  0), Color.FromArgb( 76,255,  0), Color.FromArgb(  0,255,  3), 
            Color.FromArgb(  0,255,144), Color.FromArgb(  0,255,255), Color.FromArgb(  0,148,255), Color.FromArgb(  0, 38,255), Color.FromArgb( 72,  0,255), Color.FromArgb(178,  0,255), Color.FromArgb(255,  0,220), Color.FromArgb(255,  0,110), 
            Color.FromArgb(255,255,255), Color.FromArgb(128,128,128), Color.FromArgb(127,  0,  0), Color.FromArgb(127, 51,  0), Color.FromArgb(127,106,  0), Color.FromArgb( 91,127,  0), Color.FromArgb( 38,127,  0), Color.FromArgb(  0,127, 14), 
            Color.FromArgb(  0,127, 70), Color.FromArgb(  0,127,127), Color.FromArgb(  0, 74,127), Color.FromArgb(  0, 19,127), Color.FromArgb( 33,  0,127), Color.FromArgb( 87,  0,127), Color.FromArgb(127,  0,110), Color.FromArgb(127,  0, 55), 
            Color.FromArgb(160,160,160), Color.FromArgb( 48, 48, 48), Color.FromArgb(255,127,127), Color.FromArgb(255,178,127), Color.FromArgb(255,233,127), Color.FromArgb(218,255,127), Color.FromArgb(165,255,127), Color.FromArgb(127,255,142), 
            Color.FromArgb(127,255,197), Color.FromArgb(127,255,255), Color.FromArgb(127,201,255), Color.FromArgb(127,146,255), Color.FromArgb(161,127,255), Color.FromArgb(214,127,255), Color.FromArgb(255,127,237), Color.FromArgb(255,127,182), 
            Color.FromArgb(192,192,192), Color.FromArgb( 96, 96, 96), Color.FromArgb(127, 63, 63), Color.FromArgb(127, 89, 63), Color.FromArgb(127,116, 63), Color.FromArgb(109,127, 63), Color.FromArgb( 82,127, 63), Color.FromArgb( 63,127, 71), 
            Color.FromArgb( 63,127, 98), Color.FromArgb( 63,127,127), Color.FromArgb( 63,100,127), Color.FromArgb( 63, 73,127), Color.FromArgb( 80, 63,127), Color.FromArgb(107, 63,127), Color.FromArgb(127, 63,118), Color.FromArgb(127, 63, 91), 
            Color.FromArgb(128,  0,  0,  0), Color.FromArgb(128, 64, 64, 64), Color.FromArgb(128,255,  0,  0), Color.FromArgb(128,255,106,  0), Color.FromArgb(128,255,216,  0), Color.FromArgb(128,182,255,  0), Color.FromArgb(128, 76,255,  0), Color.FromArgb(128,  0,255,  3), 
            Color.FromArgb(128,  0,255,144), Color.FromArgb(128,  0,255,255), Color.FromArgb(128,  0,148,255), Color.FromArgb(128,  0, 38,255), Color.FromArgb(128, 72,  0,255), Color.FromArgb(128,178,  0,255), Color.FromArgb(128,255,  0,220), Color.FromArgb(128,255,  0,110), 
            Color.FromArgb(128,255,255,255), Color.FromArgb(128,128,128,128), Color.FromArgb(128,127,  0,  0), Color.FromArgb(128,127, 51,  0), Color.FromArgb(128,127,106,  0), Color.FromArgb(128, 91,127,  0), Color.FromArgb(128, 38,127,  0), Color.FromArgb(128,  0,127, 14), 
            Color.FromArgb(128,  0,127, 70), Color.FromArgb(128,  0,127,127), Color.FromArgb(128,  0, 74,127), Color.FromArgb(128,  0, 19,127), Color.FromArgb(128, 33,  0,127), Color.FromArgb(128, 87,  0,127), Color.FromArgb(128,127,  0,110), Color.FromArgb(128,127,  0, 55), 
        };
        /// <summary>
        /// クローズ時の処理です。
        /// </summary>
        protected Action closeProcess;
        #endregion // #region Protected Properties

        #region Constructor

        /// <summary>
        /// 構築子
        /// </summary>
        public AcColorPicker(Color color, Action closeProcess)
        {
            // Creates and wires the child controls; they get their values only later, in the Load
            // handler.
            InitializeComponent();

            Color = color;
            this.closeProcess = closeProcess;

            // Starting the working color equal to Color makes both halves of the preview match
            // until the user hovers or edits.
            currentColor = color;
        }

        #endregion // コンストラクタ

        #region Designer
        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose releases it only when
        /// something else has set it.
        /// </summary>
        private IContainer components;
        private Label hexLabel;
        private TextBox hexTextBox;
        private PictureBox previewPictureBox;
        private Label opacityLabel;
        private TrackBar opacityTrackBar;
        private NumericUpDown opacityNumericUpDown;
        private PictureBox colorSelectPictureBox;
        private Button otherColorButton;
        private Label redLabel;
        private Label greenLabel;
        private Label blueLabel;
        private Label hueLabel;
        private Label saturationLabel;
        private Label lightnessLabel;
        private NumericUpDown redNumericUpDown;
        private NumericUpDown greenNumericUpDown;
        private NumericUpDown blueNumericUpDown;
        private NumericUpDown lightnessNumericUpDown;
        private NumericUpDown saturationNumericUpDown;
        private NumericUpDown hueNumericUpDown;
        private Label hueUnitlabel;
        private Label saturationUnitLabel;
        private Label lightnessUnitLabel;

        /// <summary>
        /// 使用中のリソースを解放します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the resource file through ApplyResources. Here the RGB and
        /// opacity spinners and the slider are capped at 255 and hue at 360, while saturation and
        /// lightness get no maximum in this method; updateControls writes them as whole
        /// percentages.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AcColorPicker));
            this.hexLabel = new Label();
            this.hexTextBox = new TextBox();
            this.previewPictureBox = new PictureBox();
            this.opacityLabel = new Label();
            this.opacityTrackBar = new TrackBar();
            this.opacityNumericUpDown = new NumericUpDown();
            this.colorSelectPictureBox = new PictureBox();
            this.otherColorButton = new Button();
            this.redLabel = new Label();
            this.greenLabel = new Label();
            this.blueLabel = new Label();
            this.hueLabel = new Label();
            this.saturationLabel = new Label();
            this.lightnessLabel = new Label();
            this.redNumericUpDown = new NumericUpDown();
            this.greenNumericUpDown = new NumericUpDown();
            this.blueNumericUpDown = new NumericUpDown();
            this.lightnessNumericUpDown = new NumericUpDown();
            this.saturationNumericUpDown = new NumericUpDown();
            this.hueNumericUpDown = new NumericUpDown();
            this.hueUnitlabel = new Label();
            this.saturationUnitLabel = new Label();
            this.lightnessUnitLabel = new Label();
            ((ISupportInitialize)(this.previewPictureBox)).BeginInit();
            ((ISupportInitialize)(this.opacityTrackBar)).BeginInit();
            ((ISupportInitialize)(this.opacityNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.colorSelectPictureBox)).BeginInit();
            ((ISupportInitialize)(this.redNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.greenNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.blueNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.lightnessNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.saturationNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.hueNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // hexLabel
            // 
            this.hexLabel.AccessibleDescription = null;
            this.hexLabel.AccessibleName = null;
            resources.ApplyResources(this.hexLabel, "hexLabel");
            this.hexLabel.Font = null;
            this.hexLabel.Name = "hexLabel";
            // 
            // hexTextBox
            // 
            this.hexTextBox.AccessibleDescription = null;
            this.hexTextBox.AccessibleName = null;
            resources.ApplyResources(this.hexTextBox, "hexTextBox");
            this.hexTextBox.BackgroundImage = null;
            this.hexTextBox.Font = null;
            this.hexTextBox.Name = "hexTextBox";
            this.hexTextBox.TextChanged += new EventHandler(this.hexTextBox_TextChanged);
            // 
            // previewPictureBox
            // 
            this.previewPictureBox.AccessibleDescription = null;
            this.previewPictureBox.AccessibleName = null;
            resources.ApplyResources(this.previewPictureBox, "previewPictureBox");
            this.previewPictureBox.BackgroundImage = null;
            this.previewPictureBox.BorderStyle = BorderStyle.FixedSingle;
            this.previewPictureBox.Font = null;
            this.previewPictureBox.ImageLocation = null;
            this.previewPictureBox.Name = "previewPictureBox";
            this.previewPictureBox.TabStop = false;
            this.previewPictureBox.Paint += new PaintEventHandler(this.previewPictureBox_Paint);
            // 
            // opacityLabel
            // 
            this.opacityLabel.AccessibleDescription = null;
            this.opacityLabel.AccessibleName = null;
            resources.ApplyResources(this.opacityLabel, "opacityLabel");
            this.opacityLabel.Font = null;
            this.opacityLabel.Name = "opacityLabel";
            // 
            // opacityTrackBar
            // 
            this.opacityTrackBar.AccessibleDescription = null;
            this.opacityTrackBar.AccessibleName = null;
            resources.ApplyResources(this.opacityTrackBar, "opacityTrackBar");
            this.opacityTrackBar.BackgroundImage = null;
            this.opacityTrackBar.Font = null;
            this.opacityTrackBar.LargeChange = 16;
            this.opacityTrackBar.Maximum = 255;
            this.opacityTrackBar.Name = "opacityTrackBar";
            this.opacityTrackBar.TickStyle = TickStyle.None;
            this.opacityTrackBar.MouseCaptureChanged += new EventHandler(this.opacityTrackBar_MouseCaptureChanged);
            this.opacityTrackBar.ValueChanged += new EventHandler(this.opacityTrackBar_ValueChanged);
            // 
            // opacityNumericUpDown
            // 
            this.opacityNumericUpDown.AccessibleDescription = null;
            this.opacityNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.opacityNumericUpDown, "opacityNumericUpDown");
            this.opacityNumericUpDown.Font = null;
            this.opacityNumericUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.opacityNumericUpDown.Name = "opacityNumericUpDown";
            this.opacityNumericUpDown.ValueChanged += new EventHandler(this.opacityNumericUpDown_ValueChanged);
            // 
            // colorSelectPictureBox
            // 
            this.colorSelectPictureBox.AccessibleDescription = null;
            this.colorSelectPictureBox.AccessibleName = null;
            resources.ApplyResources(this.colorSelectPictureBox, "colorSelectPictureBox");
            this.colorSelectPictureBox.BackgroundImage = null;
            this.colorSelectPictureBox.BorderStyle = BorderStyle.FixedSingle;
            this.colorSelectPictureBox.Font = null;
            this.colorSelectPictureBox.ImageLocation = null;
            this.colorSelectPictureBox.Name = "colorSelectPictureBox";
            this.colorSelectPictureBox.TabStop = false;
            this.colorSelectPictureBox.MouseLeave += new EventHandler(this.colorSelectPictureBox_MouseLeave);
            this.colorSelectPictureBox.MouseMove += new MouseEventHandler(this.colorSelectPictureBox_MouseMove);
            this.colorSelectPictureBox.MouseDown += new MouseEventHandler(this.colorSelectPictureBox_MouseDown);
            this.colorSelectPictureBox.Paint += new PaintEventHandler(this.colorSelectPictureBox_Paint);
            // 
            // otherColorButton
            // 
            this.otherColorButton.AccessibleDescription = null;
            this.otherColorButton.AccessibleName = null;
            resources.ApplyResources(this.otherColorButton, "otherColorButton");
            this.otherColorButton.BackgroundImage = null;
            this.otherColorButton.Font = null;
            this.otherColorButton.Name = "otherColorButton";
            this.otherColorButton.UseVisualStyleBackColor = true;
            this.otherColorButton.Click += new EventHandler(this.otherColorButton_Click);
            // 
            // redLabel
            // 
            this.redLabel.AccessibleDescription = null;
            this.redLabel.AccessibleName = null;
            resources.ApplyResources(this.redLabel, "redLabel");
            this.redLabel.Font = null;
            this.redLabel.Name = "redLabel";
            // 
            // greenLabel
            // 
            this.greenLabel.AccessibleDescription = null;
            this.greenLabel.AccessibleName = null;
            resources.ApplyResources(this.greenLabel, "greenLabel");
            this.greenLabel.Font = null;
            this.greenLabel.Name = "greenLabel";
            // 
            // blueLabel
            // 
            this.blueLabel.AccessibleDescription = null;
            this.blueLabel.AccessibleName = null;
            resources.ApplyResources(this.blueLabel, "blueLabel");
            this.blueLabel.Font = null;
            this.blueLabel.Name = "blueLabel";
            // 
            // hueLabel
            // 
            this.hueLabel.AccessibleDescription = null;
            this.hueLabel.AccessibleName = null;
            resources.ApplyResources(this.hueLabel, "hueLabel");
            this.hueLabel.Font = null;
            this.hueLabel.Name = "hueLabel";
            // 
            // saturationLabel
            // 
            this.saturationLabel.AccessibleDescription = null;
            this.saturationLabel.AccessibleName = null;
            resources.ApplyResources(this.saturationLabel, "saturationLabel");
            this.saturationLabel.Font = null;
            this.saturationLabel.Name = "saturationLabel";
            // 
            // lightnessLabel
            // 
            this.lightnessLabel.AccessibleDescription = null;
            this.lightnessLabel.AccessibleName = null;
            resources.ApplyResources(this.lightnessLabel, "lightnessLabel");
            this.lightnessLabel.Font = null;
            this.lightnessLabel.Name = "lightnessLabel";
            // 
            // redNumericUpDown
            // 
            this.redNumericUpDown.AccessibleDescription = null;
            this.redNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.redNumericUpDown, "redNumericUpDown");
            this.redNumericUpDown.Font = null;
            this.redNumericUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.redNumericUpDown.Name = "redNumericUpDown";
            this.redNumericUpDown.ValueChanged += new EventHandler(this.redNumericUpDown_ValueChanged);
            // 
            // greenNumericUpDown
            // 
            this.greenNumericUpDown.AccessibleDescription = null;
            this.greenNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.greenNumericUpDown, "greenNumericUpDown");
            this.greenNumericUpDown.Font = null;
            this.greenNumericUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.greenNumericUpDown.Name = "greenNumericUpDown";
            this.greenNumericUpDown.ValueChanged += new EventHandler(this.greenNumericUpDown_ValueChanged);
            // 
            // blueNumericUpDown
            // 
            this.blueNumericUpDown.AccessibleDescription = null;
            this.blueNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.blueNumericUpDown, "blueNumericUpDown");
            this.blueNumericUpDown.Font = null;
            this.blueNumericUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.blueNumericUpDown.Name = "blueNumericUpDown";
            this.blueNumericUpDown.ValueChanged += new EventHandler(this.blueNumericUpDown_ValueChanged);
            // 
            // lightnessNumericUpDown
            // 
            this.lightnessNumericUpDown.AccessibleDescription = null;
            this.lightnessNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.lightnessNumericUpDown, "lightnessNumericUpDown");
            this.lightnessNumericUpDown.Font = null;
            this.lightnessNumericUpDown.Name = "lightnessNumericUpDown";
            this.lightnessNumericUpDown.ValueChanged += new EventHandler(this.lightnessNumericUpDown_ValueChanged);
            // 
            // saturationNumericUpDown
            // 
            this.saturationNumericUpDown.AccessibleDescription = null;
            this.saturationNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.saturationNumericUpDown, "saturationNumericUpDown");
            this.saturationNumericUpDown.Font = null;
            this.saturationNumericUpDown.Name = "saturationNumericUpDown";
            this.saturationNumericUpDown.ValueChanged += new EventHandler(this.saturationNumericUpDown_ValueChanged);
            // 
            // hueNumericUpDown
            // 
            this.hueNumericUpDown.AccessibleDescription = null;
            this.hueNumericUpDown.AccessibleName = null;
            resources.ApplyResources(this.hueNumericUpDown, "hueNumericUpDown");
            this.hueNumericUpDown.Font = null;
            this.hueNumericUpDown.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.hueNumericUpDown.Name = "hueNumericUpDown";
            this.hueNumericUpDown.ValueChanged += new EventHandler(this.hueNumericUpDown_ValueChanged);
            // 
            // hueUnitlabel
            // 
            this.hueUnitlabel.AccessibleDescription = null;
            this.hueUnitlabel.AccessibleName = null;
            resources.ApplyResources(this.hueUnitlabel, "hueUnitlabel");
            this.hueUnitlabel.Font = null;
            this.hueUnitlabel.Name = "hueUnitlabel";
            // 
            // saturationUnitLabel
            // 
            this.saturationUnitLabel.AccessibleDescription = null;
            this.saturationUnitLabel.AccessibleName = null;
            resources.ApplyResources(this.saturationUnitLabel, "saturationUnitLabel");
            this.saturationUnitLabel.Font = null;
            this.saturationUnitLabel.Name = "saturationUnitLabel";
            // 
            // lightnessUnitLabel
            // 
            this.lightnessUnitLabel.AccessibleDescription = null;
            this.lightnessUnitLabel.AccessibleName = null;
            resources.ApplyResources(this.lightnessUnitLabel, "lightnessUnitLabel");
            this.lightnessUnitLabel.Font = null;
            this.lightnessUnitLabel.Name = "lightnessUnitLabel";
            // 
            // AcColorPicker
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Control;
            this.BackgroundImage = null;
            this.Controls.Add(this.lightnessUnitLabel);
            this.Controls.Add(this.saturationUnitLabel);
            this.Controls.Add(this.hueUnitlabel);
            this.Controls.Add(this.lightnessNumericUpDown);
            this.Controls.Add(this.saturationNumericUpDown);
            this.Controls.Add(this.hueNumericUpDown);
            this.Controls.Add(this.blueNumericUpDown);
            this.Controls.Add(this.greenNumericUpDown);
            this.Controls.Add(this.redNumericUpDown);
            this.Controls.Add(this.lightnessLabel);
            this.Controls.Add(this.saturationLabel);
            this.Controls.Add(this.hueLabel);
            this.Controls.Add(this.blueLabel);
            this.Controls.Add(this.greenLabel);
            this.Controls.Add(this.redLabel);
            this.Controls.Add(this.otherColorButton);
            this.Controls.Add(this.colorSelectPictureBox);
            this.Controls.Add(this.opacityNumericUpDown);
            this.Controls.Add(this.opacityTrackBar);
            this.Controls.Add(this.opacityLabel);
            this.Controls.Add(this.previewPictureBox);
            this.Controls.Add(this.hexTextBox);
            this.Controls.Add(this.hexLabel);
            this.Name = "AcColorPicker";
            this.Load += new EventHandler(this.AcColorPicker_Load);
            ((ISupportInitialize)(this.previewPictureBox)).EndInit();
            ((ISupportInitialize)(this.opacityTrackBar)).EndInit();
            ((ISupportInitialize)(this.opacityNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.colorSelectPictureBox)).EndInit();
            ((ISupportInitialize)(this.redNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.greenNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.blueNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.lightnessNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.saturationNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.hueNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion // #region Designer

        #region Event Callbacks
        /// <summary>
        /// 色選択コントロールを描画します。
        /// </summary>
        private void colorSelectPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Size size = colorSelectPictureBox.Size;

            // The checkerboard is drawn first so that it shows through the half-transparent colors
            // in the last two palette rows.
            drawCheckPattern(g, Color.FromArgb(186,186,186), Color.White, new Rectangle(new Point(0, 0), size), 4);

            // Cell sizes use integer division; Load trims the box so these divisions leave no
            // remainder, e.g. a 200-pixel wide box gives 12-pixel cells.
            int sx = size.Width / COLOR_TABLE_XNUM;
            int sy = size.Height / COLOR_TABLE_YNUM;
            for(int y = 0; y < COLOR_TABLE_YNUM; ++y) {
                for(int x = 0; x < COLOR_TABLE_XNUM; ++x) {
                    Rectangle rect = new Rectangle(x * sx, y * sy, sx, sy);
                    // COLOR_TABLE is row-major with 16 entries per row, so cell x=3, y=2 reads
                    // entry 35, and the table must hold 16×6 = 96 entries. Rows 4 and 5 repeat
                    // rows 0 and 1 at alpha 128.
                    using(SolidBrush cellBrush = new SolidBrush(COLOR_TABLE[x + y * COLOR_TABLE_XNUM])) {
                        g.FillRectangle(cellBrush, rect);
                    }

                    // The hover highlight uses the live cursor position rather than stored state,
                    // so it follows the pointer on each repaint that MouseMove requests.
                    Point pos = colorSelectPictureBox.PointToClient(System.Windows.Forms.Control.MousePosition);
                    if(rect.Contains(pos) == true) {
                        // A black outer and white inner border keep the highlight visible on both
                        // dark and light cells; widths shrink by 1 and 3 because DrawRectangle
                        // draws one pixel past the given width.
                        g.DrawRectangle(Pens.Black, new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));
                        g.DrawRectangle(Pens.White, new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3));
                    }
                }
            }
        }

        /// <summary>
        /// 色選択コントロール上でマウスの座標が移動された時に呼び出されます。
        /// </summary>
        private void colorSelectPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Repaints the palette so the hover highlight moves with the pointer.
            colorSelectPictureBox.Invalidate();

            Point pos = colorSelectPictureBox.PointToClient(System.Windows.Forms.Control.MousePosition);
            int width, height;

            width = colorSelectPictureBox.Size.Width / COLOR_TABLE_XNUM;
            height = colorSelectPictureBox.Size.Height / COLOR_TABLE_YNUM;

            // Uses the same row-major lookup as the painting: with 12×20 pixel cells, a pointer at
            // (40,45) gives column 3, row 2, entry 35. Only currentColor changes, so Color still
            // holds the value that MouseLeave restores.
            currentColor = COLOR_TABLE[pos.X / width + pos.Y / height * COLOR_TABLE_XNUM];
            previewPictureBox.Invalidate();

            // Both the hex box and the HLS spinners refresh, so every field previews the hovered
            // color.
            updateControls(true, true);
        }

        /// <summary>
        /// 色選択コントロールから離れた時に呼び出されます。
        /// </summary>
        private void colorSelectPictureBox_MouseLeave(object sender, EventArgs e)
        {
            // Discards the hover preview by returning to the color held in Color.
            currentColor = Color;
            updateControls(true, true);
            previewPictureBox.Invalidate();
            colorSelectPictureBox.Invalidate();
        }
        /// <summary>
        /// 色選択コントロールがクリックされた時に呼び出されます。
        /// </summary>
        private void colorSelectPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Commits the hovered color, which MouseMove already placed in currentColor.
            Color = currentColor;
            // The control disposes itself before the callback, so closeProcess runs on an already
            // disposed picker.
            this.Dispose();
            
            if(closeProcess != null) {
                closeProcess();
            }
        }

        /// <summary>
        /// コントロール表示を行います。
        /// </summary>
        private void AcColorPicker_Load(object sender, EventArgs e)
        {
            int width, height;
            width = colorSelectPictureBox.Size.Width / COLOR_TABLE_XNUM;
            height = colorSelectPictureBox.Size.Height / COLOR_TABLE_YNUM;
            // Shrinks the box to a whole number of cells plus one pixel so the grid fills it
            // exactly, e.g. 200×100 becomes 193×97 with 12×16 cells.
            colorSelectPictureBox.Size = new Size(width * COLOR_TABLE_XNUM + 1, height * COLOR_TABLE_YNUM + 1);

            // First fill of all fields from currentColor; the constructor does not do this.
            updateControls(true, true);
        }

        /// <summary>
        /// コントロールを描画します。
        /// </summary>
        private void previewPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The checkerboard is drawn only when either color is translucent, so alpha stays
            // visible behind the fill.
            if(Color.A != 255 || currentColor.A != 255) {
                drawCheckPattern(g, Color.FromArgb(186, 186, 186), Color.White, new Rectangle(0, 0, previewPictureBox.Size.Width, previewPictureBox.Size.Height), 4);
            }

            int halfWidth;
            
            // For an odd width the extra pixel goes to the right half, e.g. 41 splits into 20 and
            // 21.
            halfWidth = previewPictureBox.Size.Width >> 1;

            // Left half shows Color, right half shows currentColor.
            g.FillRectangle(new SolidBrush(Color), new Rectangle(0, 0, halfWidth, previewPictureBox.Size.Height));
            g.FillRectangle(new SolidBrush(currentColor), new Rectangle(halfWidth, 0, previewPictureBox.Size.Width - halfWidth, previewPictureBox.Size.Height));
        }

        /// <summary>
        /// 透明度TrackBarを変更された時に呼び出されます。
        /// </summary>
        private void opacityTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // The equality check ends the loop that starts when updateControls writes
            // opacityTrackBar.Value and raises this event again.
            if(currentColor.A != opacityTrackBar.Value) {
                currentColor = Color.FromArgb(opacityTrackBar.Value, currentColor.R, currentColor.G, currentColor.B);
                // The HLS spinners are skipped because alpha does not change hue, lightness or
                // saturation.
                updateControls(true, false);
                previewPictureBox.Invalidate();
                Color = currentColor;
            }
        }
        /// <summary>
        /// 透明度TrackBarのマウスキャプチャが変化した時に呼び出されます。
        /// </summary>
        private void opacityTrackBar_MouseCaptureChanged(object sender, EventArgs e)
        {
            // Any change of mouse capture on the slider, such as releasing it after a drag, closes
            // the picker as a palette click does; the chosen opacity is already in Color from
            // ValueChanged.
            Dispose();

            if(closeProcess != null) {
                closeProcess();
            }
        }

        /// <summary>
        /// 透明度NumericのValueを変更された時に呼び出されます。
        /// </summary>
        private void opacityNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the slider handler; updateControls sets both the slider and this spinner,
            // and each guard stops its handler from re-entering.
            if(currentColor.A != (int)opacityNumericUpDown.Value) {
                currentColor = Color.FromArgb((int)opacityNumericUpDown.Value, currentColor.R, currentColor.G, currentColor.B);
                updateControls(true, false);
                previewPictureBox.Invalidate();
                Color = currentColor;
            }
        }

        /// <summary>
        /// Windowsの色の選択コントロールを表示
        /// </summary>
        private void otherColorButton_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = currentColor;
            cd.FullOpen = true;
            cd.ShowDialog();

            // The dialog's color replaces both colors before the picker closes.
            currentColor = cd.Color;
            Color = currentColor;
            Dispose();

            if(closeProcess != null) {
                closeProcess();
            }
        }

        /// <summary>
        /// 赤値が変更された時に呼び出されます。
        /// </summary>
        private void redNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Comparing with the current channel makes the event raised when updateControls writes
            // this spinner back do nothing.
            if(currentColor.R != (int)redNumericUpDown.Value) {
                currentColor = Color.FromArgb(currentColor.A, (int)redNumericUpDown.Value, currentColor.G, currentColor.B);
                // HLS is recomputed because any RGB channel can change hue, lightness and
                // saturation.
                updateControls(true, true);
                previewPictureBox.Invalidate();
                Color = currentColor;
            }
        }
        /// <summary>
        /// 緑値が変更された時に呼び出されます。
        /// </summary>
        private void greenNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Same guard as red, for the green channel.
            if(currentColor.G != (int)greenNumericUpDown.Value) {
                currentColor = Color.FromArgb(currentColor.A, currentColor.R, (int)greenNumericUpDown.Value, currentColor.B);
                updateControls(true, true);
                previewPictureBox.Invalidate();
                Color = currentColor;
            }
        }
        /// <summary>
        /// 青値が変更された時に呼び出されます。
        /// </summary>
        private void blueNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Same guard as red, for the blue channel.
            if(currentColor.B != (int)blueNumericUpDown.Value) {
                currentColor = Color.FromArgb(currentColor.A, currentColor.R, currentColor.G, (int)blueNumericUpDown.Value);
                updateControls(true, true);
                previewPictureBox.Invalidate();
                Color = currentColor;
            }
        }

        /// <summary>
        /// 色相値が変更された時に呼び出されます。
        /// </summary>
        private void hueNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // All three HLS spinners share toHLSControls, which rebuilds the color from all three
            // values together.
            toHLSControls();
        }
        /// <summary>
        /// 彩度値が変更された時に呼び出されます。
        /// </summary>
        private void saturationNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            toHLSControls();
        }
        /// <summary>
        /// 輝度値が変更された時に呼び出されます。
        /// </summary>
        private void lightnessNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            toHLSControls();
        }

        /// <summary>
        /// 16進数値が変更された時に呼び出されます。
        /// </summary>
        private void hexTextBox_TextChanged(object sender, EventArgs e)
        {
            // The flag is set while updateControls writes the text, so the program's own
            // formatting is not parsed back.
            if(isHexTextBoxLock == false) {
                try {
                    // Parsed as a 32-bit AARRGGBB value: "80FF0000" gives alpha 128 and pure red,
                    // and values above 7FFFFFFF become negative ints that FromArgb still splits
                    // into bytes. Shorter text leaves the high bytes zero, so "FF" gives fully
                    // transparent blue.
                    currentColor = Color.FromArgb(Convert.ToInt32(hexTextBox.Text, 16));
                }
                catch {
                    // Empty or unparsable text, as often happens mid-typing, leaves every color
                    // unchanged.
                    return;
                }

                // The textbox itself is not rewritten, so the user's text and caret are not
                // disturbed.
                updateControls(false, true);
                previewPictureBox.Invalidate();
                Color = currentColor;
            }
        }
        #endregion //#region Event Callbacks

        #region Methods
        /// <summary>
        /// 現在の色を各コントロールに反映します。
        /// </summary>
        protected void updateControls(bool isTextBox, bool isHLS)
        {
            if(isTextBox == true) {
                isHexTextBoxLock = true;
                // X8 gives eight upper-case hex digits of ToArgb, e.g. opaque red as FFFF0000, the
                // same form the TextChanged handler parses.
                hexTextBox.Text = String.Format("{0,0:X8}", currentColor.ToArgb());
                isHexTextBoxLock = false;
            }

            // These writes raise the ValueChanged events of these controls; each handler finds its
            // channel already equal to currentColor and returns.
            opacityTrackBar.Value = currentColor.A;
            opacityNumericUpDown.Value = (decimal)currentColor.A;
            redNumericUpDown.Value = (decimal)(double)currentColor.R;
            greenNumericUpDown.Value = (decimal)(double)currentColor.G;
            blueNumericUpDown.Value = (decimal)(double)currentColor.B;

            if(isHLS == true) {
                // The flag makes toHLSControls ignore the three ValueChanged events raised here;
                // without it the rounded HLS values would be converted back and overwrite
                // currentColor.
                isHLSLock = true;
                Double h, l, s;
                RGBtoHLS(currentColor, out h, out l, out s);
                hueNumericUpDown.Value = (decimal)Math.Round(h, MidpointRounding.ToEven);
                // Saturation and lightness are fractions shown as whole percentages, while hue
                // stays in degrees.
                saturationNumericUpDown.Value = (decimal)Math.Round(s * 100, MidpointRounding.ToEven);
                lightnessNumericUpDown.Value = (decimal)Math.Round(l * 100, MidpointRounding.ToEven);
                isHLSLock = false;
            }
        }

        /// <summary>
        /// チェックパターンを描画します。
        /// </summary>
        /// <param name="grfx">Graphicsオブジェクトです。</param>
        /// <param name="col0">色１です。</param>
        /// <param name="col1">色２です。</param>
        /// <param name="rect">範囲を示すRectangleです。</param>
        /// <param name="checkSpan">チェックパターンの間隔です。</param>
        protected void drawCheckPattern(Graphics grfx, Color col0, Color col1, Rectangle rect, int checkSpan)
        {
            SolidBrush brush0 = new SolidBrush(col0);
            SolidBrush brush1 = new SolidBrush(col1);
            // Colors alternate along each row, and each row starts with the opposite of the
            // previous row's first color, giving a checkerboard for any column count.
            bool useColor0 = true;
            bool rowStartsWithColor0;
            for(int y = rect.Top; y < rect.Bottom; y += checkSpan) {
                rowStartsWithColor0 = useColor0;
                for(int x = rect.Left; x < rect.Right; x += checkSpan) {
                    // The last cell in a row or column can extend past rect when its size is not a
                    // multiple of checkSpan.
                    grfx.FillRectangle(useColor0 ? brush0 : brush1, new Rectangle(x, y, checkSpan, checkSpan));
                    useColor0 = !useColor0;
                }
                useColor0 = !rowStartsWithColor0;
            }
        }
        #endregion // #region Methods

        #region HLS色計算

        /// <summary>
        /// 色HLSに変換ます。
        /// </summary>
        /// <param name="color">RGBのColor</param>
        /// <param name="h">色相 0～360</param>
        /// <param name="l">明度 0.0～1.0</param>
        /// <param name="s">彩度 0.0～1.0</param>
        protected void RGBtoHLS(Color color, out double h, out double l, out double s)
        {
            // Channels are scaled to the range 0 to 1.
            double r = (double)(color.R / 255.0);
            double g = (double)(color.G / 255.0);
            double b = (double)(color.B / 255.0);

            double max = AcMathUtils.Max(r, g, b);
            double min = AcMathUtils.Min(r, g, b);

            // Lightness is the midpoint of the largest and smallest channel, e.g. red (255,0,0)
            // gives 0.5.
            l = (max + min) / 2;
            // Grays have no hue or saturation, and hue is reported as 0.
            if(max == min) {
                s = 0;
                h = 0;
                return;
            }

            // The saturation denominator depends on which half of the lightness range the color
            // falls in; for red it is (1-0)/(1+0) = 1.
            if(l <= 0.5) {
                s = (max - min) / (max + min);
            }
            else {
                s = (max - min) / (2 - max - min);
            }

            // Each channel's distance from the maximum, scaled by the range; the dominant channel
            // selects the sector. Blue (0,0,255) has Cg = Cr = 1, so h = 4+1-1 = 4, which is 240
            // degrees.
            double Cr = (max - r) / (max - min);
            double Cg = (max - g) / (max - min);
            double Cb = (max - b) / (max - min);

            if(r.Equals(max)) {
                h = (Cb - Cg);
            }
            else if(g.Equals(max)) {
                h = (2.0 + Cr - Cb);
            }
            else {
                h = (4.0 + Cg - Cr);
            }
            h = h * 60.0;
            // Hues just below red wrap around: (255,0,128) gives about -30, shifted to about 330.
            if(h < 0.0) {
                h = h + 360.0;
            }
        }

        /// <summary>
        /// HLS色をRGBColorに変換します。
        /// </summary>
        /// <param name="h">色相</param>
        /// <param name="l">明度</param>
        /// <param name="s">彩度</param>
        /// <param name="color">RGB色</param>
        protected void HLStoRGB(double h, double l, double s, out Color color)
        {
            double hlsMax;
            double hlsMin;
            // hlsMax and hlsMin are the largest and smallest channel values; for h=240, l=0.5, s=1
            // they are 1 and 0.
            if(l <= 0.5) {
                hlsMax = l * (1 + s);
            }
            else {
                hlsMax = l * (1 - s) + s;
            }

            hlsMin = (l * 2.0) - hlsMax;

            double r;
            double g;
            double b;
            // Zero saturation gives a gray with each channel equal to l.
            if(s.Equals(0)) {
                b = r = g = l;
            }
            else {
                double hDelta;
                // Red, green and blue are sampled at hue+120, hue and hue-120, wrapped into 0 to
                // 360. For h=240 these are 0, 240 and 120, giving channels 0, 0 and 1, which is
                // blue (0,0,255).
                hDelta = h + 120.0;
                if(hDelta >= 360.0) {
                    hDelta = hDelta - 360.0;
                }

                HLStoRGBInternal(out r, hlsMax, hlsMin, hDelta);

                hDelta = h;
                HLStoRGBInternal(out g, hlsMax, hlsMin, hDelta);

                hDelta = h - 120.0;
                if(hDelta < 0.0) {
                    hDelta = hDelta + 360.0;
                }
                HLStoRGBInternal(out b, hlsMax, hlsMin, hDelta);
            }

            // Each channel is rounded to a byte with banker's rounding; the result is opaque and
            // the caller supplies alpha.
            color = Color.FromArgb((int)Math.Round(r * 255.0, MidpointRounding.ToEven), (int)Math.Round(g * 255.0, MidpointRounding.ToEven), (int)Math.Round(b * 255.0, MidpointRounding.ToEven));
        }
        /// <summary>
        /// The channel ramps up over 0 to 60, holds hlsMax from 60 to 180, ramps down from 180 to
        /// 240 and holds hlsMin from 240 to 360; any other hDelta yields 0.
        /// </summary>
        private void HLStoRGBInternal(out double col, double hlsMax, double hlsMin, double hDelta)
        {
            if((hDelta >= 0.0) && (hDelta < 60.0)) {
                col = hlsMin + (((hlsMax - hlsMin) * hDelta) / 60.0);
            }
            else if((hDelta >= 60.0) && (hDelta < 180.0)) {
                col = hlsMax;
            }
            else if((hDelta >= 180.0) && (hDelta < 240.0)) {
                col = hlsMin + (((hlsMax - hlsMin) * (240.0 - hDelta)) / 60.0);
            }
            else if((hDelta >= 240.0) && (hDelta < 360.0)) {
                col = hlsMin;
            }
            else {
                col = 0.0;
            }
        }

        /// <summary>
        /// HLSコントロールの値から現在の色を更新します。
        /// </summary>
        protected void toHLSControls()
        {
            // Skipped while updateControls is writing the HLS spinners.
            if(isHLSLock == false) {
                Color color;
                // Spinner percentages are divided by 100 to get back the fractions HLStoRGB
                // expects.
                HLStoRGB((double)hueNumericUpDown.Value, (double)lightnessNumericUpDown.Value / 100.0, (double)saturationNumericUpDown.Value / 100.0, out color);
                // Keeps the current alpha, since HLStoRGB returns an opaque color.
                currentColor = Color.FromArgb(currentColor.A, color);
                // The HLS spinners are not rewritten, so the values the user is editing are not
                // rounded or moved.
                updateControls(true, false);
                
                previewPictureBox.Invalidate();
                Color = currentColor;
            }
        }
        #endregion // #region HLS色計算

        #region Fildes
        /// <summary>
        /// 一時的な色です。
        /// </summary>
        protected Color currentColor;
        /// <summary>
        /// HLSロックです。
        /// </summary>
        protected bool isHLSLock;
        /// <summary>
        /// 16進数テキストボックスのロックです。
        /// </summary>
        protected bool isHexTextBoxLock;
        #endregion // #region Fildes
    }
}
