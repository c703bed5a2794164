using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.Drawing.Design;

using Microsoft.Win32;

using Calrato.Japan.Windows.AcControls;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;


namespace Calrato.Japan.Windows.AcControls
{
	/// <summary>
	/// AcControlsで使うユーティリティクラス
	/// </summary>
	public static class AcUtils
	{
		/// <summary>
		/// 指定した文字列のサフィックス部分を１つインクリメント方式で更新して結果を返します。
		/// サフィックス部分がない場合には _0 をサフィックスに付けて結果を返します。 
		/// </summary>
		/// <param name="baseName">更新前の文字列</param>
		/// <returns>１つインクリメントした結果生成された文字列</returns>
		public static string GenerateUniqueString(string baseName)
		{
			// Example: "img_9" gives "img_10", "img_a" gives "img_a_0", and "img_" or "img" gives
			// "img_0".
			int nameHeadIndex = baseName.LastIndexOf("_");
			if (nameHeadIndex >= 0 && nameHeadIndex < baseName.Length - 1)
			// ↑アンダースコアが最後の文字でない場合
			{
				// サフィックスの中に数値以外が含まれているかどうかチェックする
				for (int i = nameHeadIndex + 1; i < baseName.Length; i++)
				{
					if (baseName[i] < '0' || '9' < baseName[i])
					{
						// サフィックスの中に数値以外が含まれていたら
						// 問答無用でサフィックスを付ける。
						return baseName + "_0";
					}
				}

				string parameter = baseName.Substring(nameHeadIndex + 1);
				int inc;
				// The digits-only check still lets through numbers too large for int, and this
				// catches them by appending a new suffix.
				if (!int.TryParse(parameter, out inc))
				{
					return baseName + "_0";
				}
				inc++;
				return baseName.Substring(0, nameHeadIndex + 1) +
					inc.ToString();
			}
			else
			{
				return baseName + "_0";
			}

		}

		/// <summary>
		/// 比較処理がtrueを返す間、文字列のサフィックスを更新し続け、比較処理がfalseを返した文字列を返します。
		/// </summary>
		/// <param name="baseName">元になる文字列</param>
		/// <param name="compProc">文字列が既に使われていればtrueを返す比較処理</param>
		/// <returns>比較処理がfalseを返した文字列</returns>
		public static string GenerateUniqueString(string baseName, Func<string, bool>compProc)
		{
			string resultName = baseName;

			// This loops until compProc returns false, so a predicate that is always true never
			// ends.
			while (compProc(resultName))
			{
				resultName = GenerateUniqueString(resultName);
			}

			return resultName;
		}

		/// <summary>
		/// 始点と終点を結ぶ、線の幅を持ったベジエ曲線の描画パスを算出します。
		/// </summary>
		/// <param name="point0">始点の座標</param>
		/// <param name="point1">終点の座標</param>
		/// <param name="lineWidth">線の幅（mスケール）</param>
		/// <returns>作成した描画パス</returns>
		public static GraphicsPath CreateBezierGraphicsPathFrom(Ac2DVector point0, Ac2DVector point1, double lineWidth)
		{
			GraphicsPath path = new GraphicsPath();

			// Y軸に平行な線はX軸方向に、X軸に平行な線はY軸方向に線の幅だけずらす。
			// それ以外の場合は傾きに合わせて法線方向にずらす。
			// 始点と終点が同じ場合はずらさない。
			Ac2DVector w = new Ac2DVector();
			if (!(point0.X.Equals(point1.X) && point0.Y.Equals(point1.Y)))
			{
				if (point0.X.Equals(point1.X))
				{
					w = new Ac2DVector(lineWidth, 0.0);
				}
				else if (point0.Y.Equals(point1.Y))
				{
					w = new Ac2DVector(0.0, lineWidth);
				}
				else
				{
					Ac2DVector gradient;
					// The vector (1/dx, -1/dy) has the direction (dy, -dx), which is perpendicular
					// to the line; its normal is then scaled to lineWidth.
					gradient = new Ac2DVector(1 / (point1.X - point0.X), -1 / (point1.Y - point0.Y));
					w = gradient.GetNormal() * lineWidth;
				}
			}

			// 制御点を始点と終点の間の1/3、2/3の位置に置く
			Ac2DVector g2 = new Ac2DVector(point0.X + (point1.X - point0.X) / 3.0, point0.Y);
			Ac2DVector g3 = new Ac2DVector(point0.X + (point1.X - point0.X) * 2.0 / 3.0, point1.Y);

			// 行き（始点から終点へ）
			path.AddBezier((PointF)(point0 - w), (PointF)(g2 - w), (PointF)(g3 - w), (PointF)(point1 - w));
			// The path goes out along one edge and back along the other, joined at both ends, so
			// it encloses a band of width 2*lineWidth.
			path.AddLine((PointF)(point1 - w), (PointF)(point1 + w));
			// 戻り（終点から始点へ）
			path.AddBezier((PointF)(point1 + w), (PointF)(g3 + w), (PointF)(g2 + w), (PointF)(point0 + w));
			path.AddLine((PointF)(point0 + w), (PointF)(point0 - w));
			
			return path;			
		}

		/// <summary>
		/// 画像ファイルとしてデコード（解凍）できるかチェックする
		/// </summary>
		/// <param name="filePath">画像ファイルのパス</param>
		/// <remarks>
		/// 拡張子をチェックしている
		/// </remarks>
		/// <returns>画像ファイルならtrue</returns>
		public static bool IsImageFile(string filePath)
		{
			string fileExtension = Path.GetExtension(filePath);

			// 拡張子がなかったらfalseを返す
			if (fileExtension.Equals(string.Empty))
			{
				return false;
			}

			ImageCodecInfo[] info = ImageCodecInfo.GetImageDecoders();

			return Array.Exists(
				info, 
				delegate(ImageCodecInfo ci)
				{
					// Each "*.ext" entry of the codec's extension list is compared whole, so an
					// extension such as ".jp" does not match "*.JPG".
					return Array.IndexOf(ci.FilenameExtension.ToLower().Split(';'), "*" + fileExtension.ToLower()) >= 0;
				}
			);

		}

		/// <summary>
		/// 指定したコントロールから実際にフォーカスを受け取っているコントロールを取得します。
		/// </summary>
		/// <param name="control">取得したいActiveControlの親になっているコントロール</param>
		/// <returns>指定したコントロールから実際にフォーカスを受け取っているコントロール</returns>
		public static Control GetEndActiveControl(Control control)
		{
			foreach (Control childcontrol in control.Controls)
			{
				IContainerControl ccontrol = childcontrol.GetContainerControl();
				if (ccontrol != null)
				{
					Control ac = ccontrol.ActiveControl;
					// ActiveControlが指定したコントロール自身だったら飛ばす
					if (ac == control)
					{
						continue;
					}
					if (ac != null)
					{
						Control childAc = GetEndActiveControl(ac);

						if (childAc == null)
						{
							return ac;
						}
						else
						{
							return childAc;
						}
					}
				}
			}

			// 指定したコントロール内の子コントロール内にフォーカスを受け取っているコントロールがなかったら
			// ここまで実行されて、nullを返す
			return null;
		}

		/// <summary>
		/// 画像の拡大縮小を行います。
		/// </summary>
		/// <remarks>
		/// 画像の大きさや拡大率によって補間方式は
		/// InterpolationMode.NearestNeighborや
		/// InterpolationMode.HighQualityBicubic辺りの値を指定してください。
		/// </remarks>
		/// <param name="originalImage">元画像</param>
		/// <param name="scaleWidth">拡大縮小幅</param>
		/// <param name="scaleHeight">拡大幅縮小幅</param>
		/// <param name="interpolatingMode">補間方法</param>
		/// <returns>拡縮後の画像</returns>
		public static Image ScaleImage(
			Image originalImage,
			int scaleWidth,
			int scaleHeight,
			InterpolationMode interpolatingMode)
		{
			// The caller owns the returned Bitmap and must dispose it; the original image is not
			// changed.
			Bitmap bmp = new Bitmap(scaleWidth, scaleHeight);
			Image scaleImage = bmp;

			Graphics g = Graphics.FromImage(scaleImage);
			g.InterpolationMode = interpolatingMode;
			g.DrawImage(originalImage, 0, 0, scaleWidth, scaleHeight);
			g.Dispose();

			return scaleImage;
		}

		/// <summary>
		/// 指定したグラフィックでの指定した文字列の長さが指定した長さに近づくように、文字列後部を『…』で置き換えします。
		/// </summary>
		/// <param name="grfx">描画先のグラフィック環境</param>
		/// <param name="str">文字列</param>
		/// <param name="font">フォント</param>
		/// <param name="length">グラフィック環境での長さ</param>
		/// <returns>指定した長さに近づいた文字列</returns>
		public static string AdjustStringForLength(
			Graphics grfx, string str, Font font, int length)
		{
			// Strings of length 2 or less are returned as they are, which also ends the recursion.
			if (str.Length <= 2)
			{
				return str;
			}

			if (grfx.MeasureString(str, font).Width < length)
			{
				return str;
			}
			else
			{
				// Each step drops two characters and adds one ellipsis, so the string gets one
				// character shorter per call; example: "abcdef" becomes "abcd…" and then "abc…".
				string shortStr = str.Remove(str.Length - 2, 2);
				shortStr += "…";

				return AdjustStringForLength(grfx, shortStr, font, length);
			}

		}	// public static string AdjustStringForLength(Graphics grfx, string str, Font font, int length)

		/// <summary>
		/// ２つのファイルを比較して、同じ内容ならtrueを、違ってればfalseを返します。
		/// </summary>
		/// <param name="filePath0">比較したいファイルの片方</param>
		/// <param name="filePath1">比較したいファイルのもう片方</param>
		/// <returns>２つのファイルを比較して、同じ内容ならtrueを、違ってればfalse</returns>
		public static bool CompareFile(string filePath0, string filePath1)
		{
			// The constructors throw if a file is missing; the first stream is closed if only the
			// second fails to open.
			FileStream file0 = new FileStream(filePath0, FileMode.Open, FileAccess.Read);
			FileStream file1;
			try
			{
				file1 = new FileStream(filePath1, FileMode.Open, FileAccess.Read);
			}
			catch
			{
				file0.Close();
				throw;
			}

			if (file0.Length != file1.Length)
			{
				file0.Close();
				file1.Close();
				return false;
			}

			int byte0 = 0,
				byte1 = 0;
			// The lengths are equal, so both streams reach -1 together and the loop ends there.
			while (byte0 != -1 && byte1 != -1)
			{
				byte0 = file0.ReadByte();
				byte1 = file1.ReadByte();

				if (byte0 != byte1)
				{
					file0.Close();
					file1.Close();
					return false;
				}
			}

			file0.Close();
			file1.Close();

			return true;
		}	// public static bool CompareFile(string filePath0, string filePath1)

        /// <summary>
        /// イメージファイルのフィルターを取得します。
        /// </summary>
        /// <returns>イメージファイルのフィルター</returns>
        public static string GetImageFileFilter()
        {
            tempImageEditor imageEditor = new tempImageEditor();
            return imageEditor.GetFilterEntry();
        }

        /// <summary>
        /// 指定した拡張子に関連付けられている実行ファイルのパスを取得する
        /// レジストリの HKEY_CLASSES_ROOT から調べる
        /// </summary>
        /// <param name="extension">調べる拡張子（ドット付き)</param>
        /// <returns>指定した拡張子で開く実行ファイルのパスを取得する</returns>
        public static string GetAssociatedExecutablePath(string extension)
        {
            // 拡張子のキーの既定値にプログラムIDが登録されている
            RegistryKey extKey = Registry.ClassesRoot.OpenSubKey(extension);
            if (extKey == null)
            {
                return string.Empty;
            }

            // The default value holds the ProgID; if it is missing, progId is null and the command
            // key is looked up under "\shell\open\command".
            string progId = (string)extKey.GetValue("");
            extKey.Close();


            // 拡張子を開くプログラムへのパスは   HKEY_CLASSES_ROOT\{プログラムID}\shell\{アクション}\command にある
            RegistryKey commandKey = Registry.ClassesRoot.OpenSubKey(
                string.Format(@"{0}\shell\{1}\command", progId, "open"));
            if (commandKey == null)
            {
                return string.Empty;
            }

            // A command key with no default value gives an empty string, which matches nothing.
            string valueText = (string)commandKey.GetValue("", string.Empty);
            commandKey.Close();


            // 見つかったキーは文字列形式なので
            // 余分なクォートとパラメータを切り取って、パスだけ返すようにする
            Regex r = new Regex("\"([^\"]*)\"");

            // 文字列中にあるパターンにマッチするものを検索します。
            Match match = r.Match(valueText);

            if (match != null && match.Success)
            {
                // This returns the first quoted part without its quotes; an unquoted command such
                // as "notepad.exe %1" returns an empty string.
                return valueText.Substring(match.Index + 1, match.Length - 2);
            }
            else
            {
                return string.Empty;
            }
        }

        #region タプル

        public class AcTuple<V1, V2>
        {
            public V1 Value0 { get; set; }
            public V2 Value1 { get; set; }

            public AcTuple(V1 val0, V2 val1)
            {
                Value0 = val0;
                Value1 = val1;
            }
        }	// 	public class AcTuple<V1, V2>

        public class AcTuple<V1, V2, V3>
        {
            public V1 Value0 { get; set; }
            public V2 Value1 { get; set; }
            public V3 Value2 { get; set; }

            public AcTuple(V1 val0, V2 val1, V3 val2)
            {
                Value0 = val0;
                Value1 = val1;
                Value2 = val2;
            }
        }	// public class AcTuple<V1, V2, V3>

        public class AcTuple<V1, V2, V3, V4>
        {
            public V1 Value0 { get; set; }
            public V2 Value1 { get; set; }
            public V3 Value2 { get; set; }
            public V4 Value3 { get; set; }

            public AcTuple(V1 val0, V2 val1, V3 val2, V4 val3)
            {
                Value0 = val0;
                Value1 = val1;
                Value2 = val2;
                Value3 = val3;
            }
        }	// public class AcTuple<V1, V2, V3, V4>
        #endregion

        /// <summary>
        /// ImageEditorのフィルター文字列を取得するための補助クラス
        /// </summary>
        private class tempImageEditor : ImageEditor
        {
            public string GetFilterEntry()
            {
                return CreateFilterEntry(this);
            }
        }

	}	// public static class AcUtils
}	// namespace Calrato.Japan.Windows.AcControls
