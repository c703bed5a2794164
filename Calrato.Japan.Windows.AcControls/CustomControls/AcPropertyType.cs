/*
 * Provides two property-grid value types, each with its own converter and modal editor: a spline
 * made of Hermite key points, and a file path tied to one extension with a thumbnail image. The
 * spline editor turns each key into an AcSplinePoint on the canvas of an AcSplineEditorForm and
 * shows it modally. On OK it rebuilds the key list from the canvas points and returns a clone. The
 * file-path converter accepts a typed string only when the file exists and has the expected
 * extension. Its editor picks a file through an OpenFileDialog, and its painter draws the image,
 * or a red cross, plus an optional translucent mark.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using System.Linq;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;
using Calrato.Japan.Windows.AcControls.Properties;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
    /// <summary>
    /// スプラインのPropertyGridのカスタムプロパティ。
    /// </summary>
    [TypeConverter(typeof(AcSplineConverter))]
    [Editor(typeof(AcSplineTypeEditor), typeof(UITypeEditor))]
    public class AcSplineProperty : ICloneable
    {
        /// <summary>
        /// 2019/04/10 現在のスプラインが折れ線かどうかの取得/設定プロパティ。
        /// </summary>
        public bool IsPolyline { get; set; }

        /// <summary>
        /// 2018/12/08 スプラインのキーデータ。
        /// 低レベルなので参照されたくない場合はCloneを取るようにすると良い。
        /// </summary>
        /// <value>The key data.</value>
        public List<AcSplineKeyData> KeyData { get { return keyData; } }

        /// <summary>
        /// 折れ線設定とキーデータをコピーしたものを返す。
        /// </summary>
        public object Clone()
        {
            // Each key is copied through its own Clone, so the copy gets a new list of new key
            // objects, and changing it leaves this instance's keys untouched.
            var copy = new AcSplineProperty(this.IsPolyline);
            foreach (var kd in this.keyData)
            {
                copy.keyData.Add((AcSplineKeyData)kd.Clone());
            }
            return copy;
        }

        /// <summary>
        /// This backing list is exposed by reference through KeyData, so callers that add to or
        /// clear KeyData change this instance directly. Being protected, it is also reachable from
        /// the nested editor class.
        /// </summary>
        protected List<AcSplineKeyData> keyData = new List<AcSplineKeyData>();

        /// <summary>
        /// 2019/04/22 コンストラクタ。
        /// </summary>
        /// <param name="isPolyline"></param>
        public AcSplineProperty(bool isPolyline)
        {
            // The key list starts empty, so callers must add keys after construction.
            this.IsPolyline = isPolyline;
        }

        /// <summary>
        /// キーデータのリストと折れ線設定を比較する。
        /// </summary>
        public override bool Equals(object obj)
        {
            // Any object that is not an AcSplineProperty, null included, falls back to object's
            // reference comparison.
            var other = obj as AcSplineProperty;
            if (other == null)
            {
                return base.Equals(obj);
            }
            // SequenceEqual compares keys pairwise in order using AcSplineKeyData.Equals. The same
            // points in a different order, or lists of different length, are therefore unequal.
            return this.keyData.SequenceEqual(other.keyData) && this.IsPolyline == other.IsPolyline;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// 2018/12/08 AcSplineKeyDataをまとめてスプラインのキーデータ。
        /// </summary>
        public class AcSplineKeyData : ICloneable
        {
            /// <summary>
            /// 2018/12/08 この点の時間座標。
            /// </summary>
            /// <value>The time.</value>
            public double Time { get; set; }

            /// <summary>
            /// 2018/12/08 この点の値。
            /// </summary>
            /// <value>The p0.</value>
            public double P0 { get; set; }

            /// <summary>
            /// 2018/12/08 この点の左側の傾き。
            /// </summary>
            /// <value>The t0.</value>
            public double T0 { get; set; }

            /// <summary>
            /// 2018/12/08 この点の右側の傾き。
            /// </summary>
            /// <value>The t1.</value>
            public double T1 { get; set; }

            /// <summary>
            /// 2019/02/06 この曲線の点が斜め方向に操作可能かどうか。
            /// </summary>
            public bool IsAdjustableDiagonally { get; set; }

            /// <summary>
            /// 2018/12/08
            /// </summary>
            public AcSplineKeyData()
            {
                // The default key sits at time 0 with value 0 and flat tangents on both sides, and
                // it can be dragged diagonally.
                this.Time = 0.0;
                this.P0 = 0.0;
                this.T0 = 0.0;
                this.T1 = 0.0;
                this.IsAdjustableDiagonally = true;
            }

            /// <summary>
            /// 2018/12/08
            /// </summary>
            /// <param name="time">Time.</param>
            /// <param name="p0">P0.</param>
            /// <param name="t0">T0.</param>
            /// <param name="t1">T1.</param>
            /// <param name="isAdjustableDiagonally">If set to <c>true</c> is adjustable diagonally.</param>
            public AcSplineKeyData(double time, double p0, double t0, double t1, bool isAdjustableDiagonally)
            {
                this.Time = time;
                this.P0 = p0;
                this.T0 = t0;
                this.T1 = t1;
                this.IsAdjustableDiagonally = isAdjustableDiagonally;
            }

            /// <summary>
            /// 2018/12/08 とりあえすプロパティをコピーしたものを返す。
            /// </summary>
            public object Clone()
            {
                // The copy takes all five fields, so it compares equal to the source under Equals.
                return new AcSplineProperty.AcSplineKeyData(this.Time, this.P0, this.T0, this.T1, this.IsAdjustableDiagonally);
            }

            /// <summary>
            /// 2018/12/08
            /// </summary>
            /// <returns>The equals.</returns>
            /// <param name="obj">Object.</param>
            public override bool Equals(object obj)
            {
                // Non-key objects, null included, fall back to reference comparison.
                var spData = obj as AcSplineProperty.AcSplineKeyData;
                if (spData == null)
                {
                    return base.Equals(obj);
                }
                // double.Equals is exact and, unlike ==, treats NaN as equal to NaN. A key whose
                // time is NaN therefore still equals its clone.
                if (this.Time.Equals(spData.Time))
                {
                    if (this.P0.Equals(spData.P0))
                    {
                        if (this.T0.Equals(spData.T0))
                        {
                            if (this.T1.Equals(spData.T1))
                            {
                                // This is reached only when all four doubles match; the diagonal
                                // flag then decides.
                                return this.IsAdjustableDiagonally == spData.IsAdjustableDiagonally;
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// 2018/12/08
            /// </summary>
            /// <returns>The hash code.</returns>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// 2018/12/04 カスタムプロパティを使ってスプライン曲線に値を渡すクラス。
        /// </summary>
        public class AcSplineTypeEditor : UITypeEditor
        {
            /// <summary>
            /// 2018/12/04 モーダルダイアログで編集する形式。
            /// </summary>
            public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Modal makes the grid show an ellipsis button that calls EditValue.
                return UITypeEditorEditStyle.Modal;
            }

            /// <summary>
            /// 2018/12/04 ダイアログを出した時の処理。
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // With no existing value, a default spline runs from key (time 0, value 0) to key
                // (time 1000, value 1), both with flat tangents. KeyData and keyData are the same
                // list.
                var w = value as AcSplineProperty;
                if (w == null)
                {
                    w = new AcSplineProperty(false);
                    w.KeyData.Add(new AcSplineKeyData(0, 0, 0, 0, true));
                    w.keyData.Add(new AcSplineKeyData(1000, 1, 0, 0, true));
                }

                // The editor service is used below to show the form as a dialog owned by the grid.
                IWindowsFormsEditorService srv = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // Disposal happens only after the key list has been read back from the form.
                using (var ssef = new AcSplineEditorForm())
                {
                    List<AcSplinePoint> listSp = new List<AcSplinePoint>();
                    // Each key is turned into a canvas point that also knows the times of its
                    // neighbours.
                    for (int i = 0; i < w.keyData.Count; i++)
                    {
                        AcSplineKeyData current = w.keyData[i];
                        AcSplineKeyData prev = (0 < i) ? w.keyData[i - 1] : null;
                        AcSplineKeyData next = (i < w.keyData.Count - 1) ? w.keyData[i + 1] : null;

                        // An end key with no neighbour gets a time 10 units away instead. For keys
                        // at 0 and 1000, the first key gets neighbour times -10 and 1000, and the
                        // last gets 0 and 1010.
                        var sp = AcSplinePoint.CreateLinearHermiteFrom(ssef.splineEditor.splineCanvas, (prev == null) ? current.Time - 10 : prev.Time, (next == null) ? current.Time + 10 : next.Time, current.Time, current.P0, current.T0, current.T1);
                        // The stored flag can only turn diagonal adjustment off. A point created
                        // as not diagonally adjustable stays that way whatever the key says.
                        if (sp.IsAdjustableDiagonally)
                        {
                            sp.IsAdjustableDiagonally = current.IsAdjustableDiagonally;
                        }
                        listSp.Add(sp);
                    }
                    // The spline is drawn with a red pen 2 pixels wide.
                    var brushRed = new Pen(Color.Red);
                    brushRed.Width = 2.0f;
                    // A polyline setting gives straight segments, otherwise Bezier segments. The
                    // points keep the order of the key list.
                    ssef.splineEditor.splineCanvas.CreateSpline("TransitionSpline", brushRed, w.IsPolyline ? AcSplineSegment.CurveKind.Straight : AcSplineSegment.CurveKind.Bezier, listSp, true, true);

                    // 折れ線設定だった場合、ハンドルは見せない
                    ssef.splineEditor.IsTangentVisible = !w.IsPolyline;
                    // Without a context, the form keeps its default title.
                    if (context != null)
                    {
                        ssef.Text = context.PropertyDescriptor.DisplayName;
                    }

                    // フォーム
                    ssef.StartPosition = FormStartPosition.CenterParent;
                    // Showing the form through the editor service parents the dialog to the grid.
                    if (srv.ShowDialog(ssef) == DialogResult.OK)
                    {
                        // スプラインを取り出す
                        w.KeyData.Clear();
                        // The keys are replaced by the canvas points in the order GetSplinePoints
                        // returns them. When a value was passed in, that same object has already
                        // been cleared and is refilled here, so it is changed in place.
                        listSp = ssef.splineEditor.splineCanvas.CurrentSplineOperator.GetSplinePoints();
                        foreach (var sp in listSp)
                        {
                            double time;
                            double p0;
                            double t0;
                            double t1;
                            // Each canvas point is converted back into time, value and left and
                            // right tangents for a new key.
                            sp.GetLinearHermiteParameter(out time, out p0, out t0, out t1);
                            var kd = new AcSplineKeyData(time, p0, t0, t1, sp.IsAdjustableDiagonally);
                            w.KeyData.Add(kd);
                        }
                        // Returning a clone hands the grid a different instance from the one it
                        // passed in.
                        return w.Clone();
                    }
                    else
                    {
                        // On cancel the base editor returns the value unchanged, so the default
                        // spline built for a null value is discarded.
                        return base.EditValue(context, provider, value);
                    }
                }
            }

            /// <summary>
            /// 2018/12/04 ビットマップ部分に自分がレンダリングするかの設定。
            /// </summary>
            public override bool GetPaintValueSupported(ITypeDescriptorContext context)
            {
                // Returning false keeps the grid from reserving a thumbnail box, so PaintValue is
                // not called.
                return false;
            }

            /// <summary>
            /// 2018/12/04 ビットマップ部分には何も描画しない。
            /// </summary>
            public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
            {
            }
        }

        /// <summary>
        /// 2018/12/04 AcSplinePropertyをTypeConverterっぽくするためのクラス。
        /// </summary>
        public class AcSplineConverter : TypeConverter
        {
            /// <summary>
            /// 2018/12/04
            /// </summary>
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {
                // This reports conversion to AcSplineProperty as possible, while ConvertTo itself
                // only produces strings.
                if (destinationType == typeof(AcSplineProperty))
                {
                    return true;
                }
                else
                {
                    return base.CanConvertTo(context, destinationType);
                }
            }

            /// <summary>
            /// 2018/12/04
            /// </summary>
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string) && value is AcSplineProperty)
                {
                    var sp = (AcSplineProperty)value;
                    // The display text is the key count followed by a resource string; two keys
                    // give "2" followed by that text.
                    return (sp.KeyData.Count + Calrato.Japan.Windows.AcControls.Properties.Resources.PropertySplineCurve);
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
        }
    }

    /// <summary>
    /// 2019/03/12 カスタムプロパティを使ってファイルパスを渡すクラス。
    /// </summary>
    [TypeConverter(typeof(AcFilePathPropertyConverter))]
    [Editor(typeof(AcFilePathTypeEditor), typeof(UITypeEditor))]
    public class AcFilePathProperty : ICloneable
    {
        /// <summary>
        /// 2019/03/12 ファイルの種類を表す拡張子。
        /// </summary>
        /// <value>The file extension.</value>
        public string FileExtension { get; set; }

        /// <summary>
        /// 2019/03/12 ファイルパス。
        /// </summary>
        /// <value>The file path.</value>
        public string FilePath { get; set; }

        /// <summary>
        /// 2019/03/14 アイテムを描画する時に使用するビットマップ。
        /// </summary>
        /// <value>The paint value bitmap.</value>
        public Image PaintValueImage { get; set; }

        /// <summary>
        /// 2019/09/07 マーキングしているかどうか。
        /// </summary>
        /// <value><c>true</c> if this instance is marked; otherwise, <c>false</c>.</value>
        public bool IsMarked { get; set; }

        /// <summary>
        /// 2019/09/07 マーキング色
        /// </summary>
        /// <value>The color of the mark.</value>
        public Color MarkColor { get; set; }

        /// <summary>
        /// 2019/03/14 コンストラクタ。
        /// </summary>
        public AcFilePathProperty(string fileExtension, string filePath, Image paintValueImage)
        {
            // The path is stored as given, without any check that the file exists. The mark is off
            // by default, and its colour is red at alpha 128, which is half transparent.
            this.FileExtension = fileExtension;
            this.FilePath = filePath;
            this.PaintValueImage = paintValueImage;
            this.IsMarked = false;
            this.MarkColor = Color.FromArgb(128, Color.Red);
        }

        /// <summary>
        /// 2019/03/14 OpenFileDialog.Filter用のフィルタ文字列を取得する。
        /// </summary>
        /// <returns>The file filter.</returns>
        public string GetFileFilter()
        {
            string ext;
            // One leading dot is removed only when more characters follow. ".png" becomes "png",
            // "png" stays "png" and "." stays ".". For "png" the filter is "pngファイル(*.png)|*.png".
            if (1 < this.FileExtension.Length && this.FileExtension[0].Equals('.'))
            {
                ext = this.FileExtension.Remove(0, 1);
            }
            else
            {
                ext = this.FileExtension;
            }
            return string.Format("{0}ファイル(*.{0})|*.{0}", ext);
        }

        /// <summary>
        /// 2019/04/09 とりあえず現在設定されている値のコピーを作って返す。
        /// </summary>
        public object Clone()
        {
            // The same Image reference is shared with the copy, and the mark settings are set
            // after construction because the constructor resets them.
            return new AcFilePathProperty(this.FileExtension, this.FilePath, this.PaintValueImage)
            {
                IsMarked = this.IsMarked,
                MarkColor = this.MarkColor,
            };
        }

        /// <summary>
        /// 2019/03/13 AcFilePathPropertyをTypeConverterっぽくするためのクラス。
        /// </summary>
        public class AcFilePathPropertyConverter : TypeConverter
        {
            /// <summary>
            /// 2019/03/13
            /// </summary>
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(AcFilePathProperty))
                {
                    return true;
                }
                else
                {
                    return base.CanConvertTo(context, destinationType);
                }
            }

            /// <summary>
            /// 2019/03/13
            /// </summary>
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // Any AcFilePathProperty converts to its path, whatever the destination type. A
                // path whose file no longer exists shows as an empty string.
                if (value is AcFilePathProperty)
                {
                    var fsp = (AcFilePathProperty)value;
                    if (File.Exists(fsp.FilePath))
                    {
                        return fsp.FilePath;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }

            /// <summary>
            /// 2019/03/13
            /// </summary>
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {
                // Strings are accepted so that the user can type a path straight into the grid.
                if (sourceType == typeof(string))
                {
                    return true;
                }
                else
                {
                    return base.CanConvertFrom(context, sourceType);
                }
            }

            /// <summary>
            /// 2019/03/13
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // The current value is read from the grid's instance.
                var fsp = context.PropertyDescriptor.GetValue(context.Instance) as AcFilePathProperty;
                // The grid's current value supplies the extension and the image. If there is none,
                // base conversion takes over.
                if (value is string && fsp != null)
                {
                    var path = value as string;
                    // The same path, ignoring case, returns the existing instance, so its mark
                    // settings survive.
                    if (fsp.FilePath.Equals(path, StringComparison.OrdinalIgnoreCase))
                    {
                        return fsp;
                    }
                    else
                    {
                        // Path.GetExtension keeps the dot, so this matches only a FileExtension
                        // stored with a leading dot. For example, ".png" matches "b.PNG" but "png"
                        // does not.
                        if (File.Exists(path) && Path.GetExtension(path).Equals(fsp.FileExtension, StringComparison.OrdinalIgnoreCase))
                        {
                            // A new instance comes from the constructor, so IsMarked and MarkColor
                            // return to their defaults.
                            return new AcFilePathProperty(fsp.FileExtension, path, fsp.PaintValueImage);
                        }
                        else
                        {
                            // An invalid or missing file gives an empty path, not an error, while
                            // the extension and image are kept.
                            return new AcFilePathProperty(fsp.FileExtension, string.Empty, fsp.PaintValueImage);
                        }
                    }
                }
                else
                {
                    return base.ConvertFrom(context, culture, value);
                }
            }
        }

        /// <summary>
        /// 2019/03/13 カスタムプロパティを使ってファイルパスを渡すクラス。
        /// </summary>
        public class AcFilePathTypeEditor : UITypeEditor
        {
            /// <summary>
            /// 2019/03/14 プロパティにプロパティの内容を表示するような要素が必要かどうか。
            /// </summary>
            public override bool GetPaintValueSupported(ITypeDescriptorContext context)
            {
                // True makes the grid reserve a thumbnail box and call PaintValue for it.
                return true;
            }

            /// <summary>
            /// 2019/03/14 プロパティにプロパティの内容を表示するような要素の描画処理。
            /// </summary>
            public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
            {
                var fsp = e.Value as AcFilePathProperty;
                if (fsp != null)
                {
                    var g = e.Graphics;
                    var left = e.Bounds.Left;
                    var top = e.Bounds.Top;
                    var right = e.Bounds.Right;
                    var bottom = e.Bounds.Bottom;

                    // The smoothing mode is saved and restored below so the grid's Graphics is
                    // left as it was found.
                    var sm = g.SmoothingMode;
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    // The image is drawn only when the file exists and an image is set. Otherwise
                    // a red cross is drawn.
                    if (File.Exists(fsp.FilePath) && fsp.PaintValueImage != null)
                    {
                        g.DrawImage(fsp.PaintValueImage, e.Bounds);
                    }
                    else
                    {
                        var redPen = new Pen(Color.Red);
                        // Bounds.Right and Bottom lie just outside the box, so 1 is subtracted to
                        // keep the cross inside it.
                        g.DrawLine(redPen, left, top, right - 1, bottom - 1);
                        g.DrawLine(redPen, left, bottom - 1, right - 1, top);
                    }

                    g.SmoothingMode = sm;

                    // マーキング
                    if (fsp.IsMarked)
                    {
                        // The mark is filled from the Graphics origin across the whole clip width
                        // and 2 pixels taller than the box. It is drawn after the image or cross,
                        // so it tints them.
                        g.FillRectangle(new SolidBrush(fsp.MarkColor), 0.0f, 0.0f, g.ClipBounds.Width, e.Bounds.Height + 2.0f);
                    }
                }
                else
                {
                    base.PaintValue(e);
                }
            }

            /// <summary>
            /// 2018/12/04 ダイアログを使用して編集する形式。
            /// </summary>
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // A read-only property gets no edit button at all.
                var pd = context.PropertyDescriptor;
                if (pd != null && pd.IsReadOnly)
                {
                    return UITypeEditorEditStyle.None;
                }
                else
                {
                    return UITypeEditorEditStyle.Modal;
                }
            }

            /// <summary>
            /// 2019/03/13 ダイアログを出した時の処理。
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                var fsp = value as AcFilePathProperty;
                if (fsp != null)
                {
                    // ファイルを開く
                    var dlg = new System.Windows.Forms.OpenFileDialog();
                    // The filter comes from GetFileFilter, so only files of this property's
                    // extension are offered by default.
                    dlg.Filter = fsp.GetFileFilter();
                    // The dialog's starting folder is the folder of the current file path.
                    dlg.InitialDirectory = string.IsNullOrEmpty(fsp.FilePath) ? string.Empty : Path.GetDirectoryName(fsp.FilePath);
                    // Because of these settings, the dialog can return only one file that exists.
                    dlg.CheckFileExists = true;
                    dlg.CheckPathExists = true;
                    dlg.Multiselect = false;
                    // The dialog is shown directly, not through the editor service.
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Picking the current file again, ignoring case, returns the existing
                        // instance. Cancel does the same below.
                        if (dlg.FileName.Equals(fsp.FilePath, StringComparison.OrdinalIgnoreCase))
                        {
                            return fsp;
                        }
                        else
                        {
                            // The chosen file gets a new instance with the same extension and
                            // image, and with its mark reset to the defaults.
                            return new AcFilePathProperty(fsp.FileExtension, dlg.FileName, fsp.PaintValueImage);
                        }
                    }
                    else
                    {
                        return fsp;
                    }
                }
                else
                {
                    // Values of any other type go to the base editor, which returns them
                    // unchanged.
                    return base.EditValue(context, provider, value);
                }
            }
        }
    }
}
