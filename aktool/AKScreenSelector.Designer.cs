using System;
using System.Windows.Forms;
using aktool;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;

namespace aktool
{
    partial class AKScreenSelector
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AKScreenSelector));
            Calrato.Japan.Windows.AcControls.StructuredGraphics.Ac2DVector ac2DVector1 = new Calrato.Japan.Windows.AcControls.StructuredGraphics.Ac2DVector();
            this.screenNumComboBox = new System.Windows.Forms.ComboBox();
            this.screenLabel = new System.Windows.Forms.Label();
            this.screenNumFixCheckBox = new System.Windows.Forms.CheckBox();
            this.screenCanvas = new aktool.AKScreenCanvas();
            this.SuspendLayout();
            // 
            // screenNumComboBox
            // 
            this.screenNumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.screenNumComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.screenNumComboBox, "screenNumComboBox");
            this.screenNumComboBox.Name = "screenNumComboBox";
            this.screenNumComboBox.SelectedIndexChanged += new System.EventHandler(this.screenNumComboBox_SelectedIndexChanged);
            // 
            // screenLabel
            // 
            resources.ApplyResources(this.screenLabel, "screenLabel");
            this.screenLabel.Name = "screenLabel";
            // 
            // screenNumFixCheckBox
            // 
            resources.ApplyResources(this.screenNumFixCheckBox, "screenNumFixCheckBox");
            this.screenNumFixCheckBox.Name = "screenNumFixCheckBox";
            this.screenNumFixCheckBox.UseVisualStyleBackColor = true;
            this.screenNumFixCheckBox.CheckedChanged += new System.EventHandler(this.screenNumFixCheckBox_CheckedChanged);
            // 
            // screenCanvas
            // 
            resources.ApplyResources(this.screenCanvas, "screenCanvas");
            this.screenCanvas.BackColor = System.Drawing.Color.White;
            this.screenCanvas.BottomMargin = 6;
            this.screenCanvas.CenterScreenColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(253)))), ((int)(((byte)(207)))));
            this.screenCanvas.CreateToolBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.screenCanvas.CreateToolColor = System.Drawing.Color.Black;
            this.screenCanvas.DefaultScreenRadioButtonColor = System.Drawing.Color.CornflowerBlue;
            this.screenCanvas.DefaultScreenRadioButtonFrameColor = System.Drawing.Color.Black;
            this.screenCanvas.DefaultScreenRadioButtonFrameHoverColor = System.Drawing.Color.Gray;
            this.screenCanvas.DefaultScreenRadioButtonWidth = 8;
            this.screenCanvas.DisplayDirtyRectCheck = false;
            this.screenCanvas.ElementInterval = 6;
            this.screenCanvas.ElementWidth = 40;
            this.screenCanvas.HasTransformController = false;
            this.screenCanvas.IsCtrlAndShiftKeySelectElement = false;
            this.screenCanvas.IsShiftKeyToCtrlKey = false;
            this.screenCanvas.LeftMargin = 46;
            this.screenCanvas.Name = "screenCanvas";
            this.screenCanvas.RightMargin = 20;
            this.screenCanvas.SelectedItemFrameColor = System.Drawing.Color.Black;
            this.screenCanvas.SelectedThumbnailFrameColor = System.Drawing.Color.Red;
            this.screenCanvas.SelectFrameColor = System.Drawing.Color.Black;
            this.screenCanvas.SelectFrameFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.screenCanvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            this.screenCanvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.screenCanvas.ThumbnailCurrentScreenNameBackColor = System.Drawing.Color.Gold;
            this.screenCanvas.ThumbnailFrameColor = System.Drawing.Color.Black;
            this.screenCanvas.TopMargin = 6;
            this.screenCanvas.TransformControllerBackgroundColorBottomCenter = System.Drawing.Color.White;
            this.screenCanvas.TransformControllerBackgroundColorBottomLeft = System.Drawing.Color.White;
            this.screenCanvas.TransformControllerBackgroundColorBottomRight = System.Drawing.Color.White;
            this.screenCanvas.TransformControllerBackgroundColorCenterLeft = System.Drawing.Color.White;
            this.screenCanvas.TransformControllerBackgroundColorCenterRight = System.Drawing.Color.White;
            this.screenCanvas.TransformControllerBackgroundColorTopCenter = System.Drawing.Color.White;
            this.screenCanvas.TransformControllerBackgroundColorTopLeft = System.Drawing.Color.White;
            this.screenCanvas.TransformControllerBackgroundColorTopRight = System.Drawing.Color.White;
            this.screenCanvas.TransformControllerColorBottomCenter = System.Drawing.Color.Black;
            this.screenCanvas.TransformControllerColorBottomLeft = System.Drawing.Color.Black;
            this.screenCanvas.TransformControllerColorBottomRight = System.Drawing.Color.Black;
            this.screenCanvas.TransformControllerColorCenterLeft = System.Drawing.Color.Black;
            this.screenCanvas.TransformControllerColorCenterRight = System.Drawing.Color.Black;
            this.screenCanvas.TransformControllerColorTopCenter = System.Drawing.Color.Black;
            this.screenCanvas.TransformControllerColorTopLeft = System.Drawing.Color.Black;
            this.screenCanvas.TransformControllerColorTopRight = System.Drawing.Color.Black;
            ac2DVector1.X = 1;
            ac2DVector1.Y = 1;
            this.screenCanvas.ZoomFactor = ac2DVector1;
            // 
            // AKScreenSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.screenNumFixCheckBox);
            this.Controls.Add(this.screenLabel);
            this.Controls.Add(this.screenCanvas);
            this.Controls.Add(this.screenNumComboBox);
            this.Name = "AKScreenSelector";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ComboBox screenNumComboBox;
        private AKScreenCanvas screenCanvas;
        private Label screenLabel;
        private CheckBox screenNumFixCheckBox;
    }
}
