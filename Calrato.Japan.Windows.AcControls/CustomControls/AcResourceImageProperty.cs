/*
 * Holds an image reference as a folder path and a file name, and serves as a designer property
 * value through the converter and editor nested in it. The converter shows an instance as its full
 * path, or as an empty string when the file is missing, and turns a typed path back into an
 * instance. The editor paints the image, or a red cross when it cannot be loaded, and swaps the
 * instance after a file is picked in an open dialog. Every image-derived property loads the file
 * again through GetImage, which yields null on any failure. CreateFrom copies a file into a
 * resource folder under a name not yet used there, built by AcUtils.GenerateUniqueString.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Drawing.Design;
using System.IO;
using System.ComponentModel;

namespace Calrato.Japan.Windows.AcControls.CustomControls
{
	/// <summary>
	/// リソースフォルダのパスとファイル名を保持するImageプロパティの型を定義しています。
	/// </summary>
	[TypeConverterAttribute(typeof(AcResourceImageProperty.AcResourceImagePropertyConverter))]
	[EditorAttribute(typeof(AcResourceImageProperty.AcResourceImageTypeEditor), typeof(UITypeEditor))]
	public class AcResourceImageProperty : ICloneable
	{
		/// <summary>
		/// 画像リソースフォルダパス
		/// </summary>
		public string ResourceFolderPath
		{
			get
			{
				return resourceFolderPath;
			}
		}
		/// <summary>
		/// Written by FilePath, both constructors and ChangeResourceFolderPathAndName; the nested
		/// editor also reads it directly for the dialog's start folder.
		/// </summary>
		protected string resourceFolderPath = string.Empty;

		/// <summary>
		/// 画像のファイル名。
		/// </summary>
		public string FileName
		{
			get
			{
				return fileName;
			}
		}
		protected string fileName = string.Empty;

		/// <summary>
		/// ファイルパスを取得／設定します。
		/// 空文字列を設定すると、ディレクトリ名とファイル名が空になります。
		/// ファイルパスのディレクトリ名とファイル名をフィールドに設定しています。
		/// </summary>
		public string FilePath
		{
			get
			{
				return GetFullPath();
			}
			set
			{
				// An empty value is handled apart so both parts become empty strings instead of
				// going through the Path methods.
				if (value.Equals(string.Empty))
				{
					resourceFolderPath = string.Empty;
					fileName = string.Empty;
				}
				else
				{
					// For example "C:\res\a.png" splits into "C:\res" and "a.png"; a bare "a.png"
					// leaves the folder empty, and GetFullPath then gives just "a.png".
					resourceFolderPath = Path.GetDirectoryName(value);
					fileName = Path.GetFileName(value);
				}
			}

		}	// public string FilePath

		/// <summary>
		/// 画像マーカーの「マーク状態」を取得／設定します。
		/// マーク状態がtrueならMarkColorプロパティで指定した色で塗りつぶす状態になります。
		/// </summary>
		public bool IsMarked
		{
			get;
			set;
		}

		/// <summary>
		/// 画像マーカーの色を取得／設定します。
		/// IsMarkedプロパティがtrueのときに設定値を利用します。
		/// </summary>
		public Color MarkColor
		{
			get;
			set;
		}

		/// <summary>
		/// ピクセル形式を取得します。
		/// </summary>
		public System.Drawing.Imaging.PixelFormat PixelFormat
		{
			get
			{
				// Every read of this and the following image properties loads the file again and
				// disposes the Image that was read.
				using (Image targetImage = GetImage())
				if (targetImage != null)
					return targetImage.PixelFormat;
				else
					return System.Drawing.Imaging.PixelFormat.Undefined;
			}

		}

		/// <summary>
		/// ファイルの種類を取得します。
		/// </summary>
		public System.Drawing.Imaging.ImageFormat RawFormat
		{
			get
			{
				using (Image targetImage = GetImage())
				if (targetImage != null)
					return targetImage.RawFormat;
				else
					return null;
			}

		}

		/// <summary>
		/// ファイルの画像の大きさをピクセル値で取得します。
		/// </summary>
		public Size Size
		{
			get
			{
				using (Image targetImage = GetImage())
				if (targetImage != null)
					return targetImage.Size;
				else
					return Size.Empty;
			}

		}

		/// <summary>
		/// 水平解像度の値を「インチ当たりのドット数」で取得します。
		/// </summary>
		public float HorizontalResolution
		{
			get
			{
				using (Image targetImage = GetImage())
				if (targetImage != null)
					return targetImage.HorizontalResolution;
				else
					return 0.0f;
			}

		}

		/// <summary>
		/// 垂直解像度の値を「インチ当たりのドット数」で取得します。
		/// </summary>
		public float VerticalResolution
		{
			get
			{
				using (Image targetImage = GetImage())
				if (targetImage != null)
					return targetImage.VerticalResolution;
				else
					return 0.0f;
			}

		}


		/// <summary>
		/// 画像の幅および高さを取得します。
		/// </summary>
		public SizeF PhysicalDimension
		{
			get
			{
				// Size.Empty converts implicitly to a zero SizeF.
				using (Image targetImage = GetImage())
				if (targetImage != null)
					return targetImage.PhysicalDimension;
				else
					return Size.Empty;
			}

		}

		/// <summary>
		/// 新しいインスタンスを生成します。
		/// このコンストラクタではIsMarkedにfalse、MarkColorには半透明の赤を指定します。
		/// </summary>
		public AcResourceImageProperty()
		{
			IsMarked = false;
			MarkColor = Color.FromArgb(128, Color.Red);
		}

		/// <summary>
		/// 指定したファイル名をファイル名フィールドに、ディレクトリ名をディレクトリフィールドに設定して、新しいインスタンスを生成します。
		/// </summary>
		/// <param name="resourceFolderPath">ディレクトリ名</param>
		/// <param name="fileName">ファイル名</param>
		public AcResourceImageProperty(string resourceFolderPath, string fileName)
		{
			// IsMarked stays false and MarkColor keeps the default Color value here, unlike the
			// parameterless constructor; Clone copies both afterwards.
			this.resourceFolderPath = resourceFolderPath;
			this.fileName = fileName;
		}

		/// <summary>
		/// 指定したリソースフォルダにファイルをコピーして生成したインスタンスを返します。
		/// </summary>
		/// <param name="copiedResourceImageFilePath">コピー元となるファイルパス</param>
		/// <param name="resourceFolderPath">作成先となるリソースフォルダパス</param>
		/// <returns>リソースフォルダにコピーして生成したインスタンス</returns>
		public static AcResourceImageProperty CreateFrom(string copiedResourceImageFilePath, string resourceFolderPath)
		{
			// Directory.CreateDirectory also creates any missing parent folders.
			if (!Directory.Exists(resourceFolderPath))
			{
				Directory.CreateDirectory(resourceFolderPath);
			}

			string ext = Path.GetExtension(copiedResourceImageFilePath);

			//
			// リソースフォルダ内に同名ファイルがあった場合はコピー先ファイル名にサフィックスを付けておく
			//
			string[] files = Directory.GetFiles(resourceFolderPath);
			// The folder listing is taken once before the search and names are compared ignoring
			// case. With "logo.png" and "logo_0.png" already present, copying "logo.png" tries
			// "logo", then "logo_0", then "logo_1", which is free, so the copy is named
			// "logo_1.png".
			string destFileName = AcUtils.GenerateUniqueString(
				Path.GetFileNameWithoutExtension(copiedResourceImageFilePath),
				delegate(string cmpStr)
				{
					return Array.Exists(files, delegate(string s)
					{
						return Path.GetFileName(s).Equals(cmpStr + ext, StringComparison.OrdinalIgnoreCase);
					}
					);
				}
			);
			destFileName += ext;

			// Overwrite is allowed, and any copy error is caught and ignored, so the instance is
			// returned either way; if no file ends up there, GetImage later yields null.
			try
			{
				File.Copy(copiedResourceImageFilePath, Path.Combine(resourceFolderPath, destFileName), true);
			}
			catch
			{

			}

			return new AcResourceImageProperty(resourceFolderPath, destFileName);
		}

		/// <summary>
		/// 画像ファイルの拡張子から、そのファイルの種類を判別して、文字列で返します。
		/// </summary>
		/// <param name="imageFileName">判別したい画像ファイルの名前</param>
		/// <returns>判別した画像ファイルのタイプ</returns>
		public static string GetImageType(string imageFileName)
		{
			// Only "jpg", "png" or "gif" can come back. For example "Photo.JPEG" becomes ".jpeg",
			// then "jpeg", then "jpg", while "x.bmp" or a name with no extension falls through to
			// "png".
			string retType = string.Empty;
			retType = Path.GetExtension(imageFileName);
			retType = retType.ToLower();
			if (retType.Length > 0)
			{
				retType = retType.Remove(0, 1);
			}
			if (retType.Equals("jpg") || retType.Equals("jpeg"))
			{
				retType = "jpg";
			}
			else if (retType.Equals("png"))
			{
				retType = "png";
			}
			else if (retType.Equals("gif"))
			{
				retType = "gif";
			}
			else
			{
				// 万一拡張子なしならデフォルトでpngとしておく
				retType = "png";
			}

			return retType;
		}

		/// <summary>
		/// 自身の複製を作成します。
		/// </summary>
		/// <returns>クローンしたクラス</returns>
		public object Clone()
		{
			// The new instance shares the two path strings and copies the marker state, so
			// changing the clone's path later leaves this one untouched.
			return new AcResourceImageProperty(resourceFolderPath, fileName)
			{
				IsMarked = this.IsMarked,
				MarkColor = this.MarkColor
			};
		}

		/// <summary>
		/// ディレクトリ名とファイル名を結合したパスを返します。
		/// </summary>
		/// <returns>ファイル名の先頭にディレクトリ名を足したファイルパス</returns>
		public string GetFullPath()
		{
			// With both parts empty the result is an empty string, which GetImage then fails to
			// read and reports as null.
			return Path.Combine(resourceFolderPath, fileName);
		}

		/// <summary>
		/// ファイルから作成したイメージオブジェクトを返します。取得できない場合はnullを返します。
		/// ファイルストリーム経由で読み込むことでファイルをロックしたままにしないようにしています。
		/// </summary>
		/// <returns>ファイルから取得したイメージオブジェクト</returns>
		public Image GetImage()
		{
			try
			{
				// The image reads from a memory copy of the file, which it keeps as its stream, so
				// the file itself is closed at once.
				return Image.FromStream(new MemoryStream(File.ReadAllBytes(GetFullPath())));
			}
			catch
			{
				// ファイルがなかった場合など
				return null;
			}
		}

		/// <summary>
		/// ファイルパスを、画像リソースフォルダのパスとファイル名に変更します。
		/// </summary>
		/// <param name="resourceFolderPath">リソースフォルダのパス</param>
		/// <param name="fileName">画像リソースフォルダ内のファイル名</param>
		public void ChangeResourceFolderPathAndName(string resourceFolderPath, string fileName)
		{
			// Only the two fields change; no file is moved or checked.
			this.resourceFolderPath = resourceFolderPath;
			this.fileName = fileName;
		}

		/// <summary>
		/// フォント選択ダイアログのようにプロパティをデザイナが設定できるようにするための型コンバータです。
		/// </summary>
		public class AcResourceImagePropertyConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// 現在の値を別のタイプに変換できるかどうかを返します。
			/// </summary>
			/// <param name="context">変換に使用するコンテキスト情報を指定するコンテキスト</param>
			/// <param name="destinationType">変換先の型</param>
			/// <returns>変換できるならtrueそうでないならfalseを返す</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Conversion to the property's own type is reported as possible; other types are
				// left to ExpandableObjectConverter.
				if (destinationType == typeof(AcResourceImageProperty))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// 現在の値を指定した型に変換します。
			/// </summary>
			/// <param name="context">変換に使用するコンテキスト情報を指定するコンテキスト</param>
			/// <param name="culture">国情報</param>
			/// <param name="value">変換元の値</param>
			/// <param name="destinationType">変換先の型</param>
			/// <returns>変換先の型に変換したオブジェクト</returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
                // Only a conversion to string is handled here, and it shows the full path only
                // when that file exists.
                if (value is AcResourceImageProperty && destinationType == typeof(string))
                {
                    // A missing file shows as an empty string.
                    AcResourceImageProperty property = (AcResourceImageProperty)value;
					string filepath = property.GetFullPath();
					
                    // ファイルが存在しなかった場合はstring.Empty扱いとする
                    if (!File.Exists(filepath))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return filepath;
                    }
                }

				// Any other value or target type goes to the base converter.
				return base.ConvertTo(context, culture, value, destinationType);
			}

			/// <summary>
			/// 指定された型のオブジェクトを、現在の型を使って変換することができるかどうかを返します。
			/// </summary>
			/// <param name="context">形式コンテキスト</param>
			/// <param name="sourceType">変換元の型</param>
			/// <returns>指定した型のオブジェクトを現在の型に変換可能な場合は true。指定した型からの変換はできない場合は false。</returns>
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				// Strings are accepted so a path typed into the grid reaches ConvertFrom.
				if (sourceType == typeof(string))
				{
					return true;
				}
				return base.CanConvertFrom(context, sourceType);
			}

			/// <summary>
			/// 入力されたファイルパスの文字列から、画像リソースプロパティへ変換します。
			/// </summary>
			/// <param name="context">形式コンテキスト</param>
			/// <param name="culture">国情報</param>
			/// <param name="value">変換元の値</param>
			/// <returns>変換した画像リソースプロパティ</returns>
			public override object ConvertFrom(
				ITypeDescriptorContext context,
				System.Globalization.CultureInfo culture,
				object value)
			{
				// This reads the current property value from the grid's instance, so context must
				// not be null.
				AcResourceImageProperty baseProperty = context.PropertyDescriptor.GetValue(context.Instance) as AcResourceImageProperty;

				// A string yields one of three results: the current instance unchanged, a new
				// instance for an existing image file, or an empty instance for anything else,
				// including an empty string.
				if (value is string && baseProperty != null)
				{
					string filePath = value as string;

					// Matching the current path ignoring case keeps the same object, so its
					// IsMarked and MarkColor survive re-entering the same path.
					if (baseProperty.GetFullPath().Equals(filePath, StringComparison.OrdinalIgnoreCase))
					{
						return baseProperty;
					}
					else if (File.Exists(filePath) && AcUtils.IsImageFile(filePath))
					{
						// This instance is built with the two-argument constructor, so the
						// previous marker settings are not carried over.
						return new AcResourceImageProperty(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));
					}
					else
					{
						// An unknown or non-image path resets to an instance with empty folder and
						// file name, IsMarked false and half-transparent red.
						return new AcResourceImageProperty();
					}
				}

				return base.ConvertFrom(context, culture, value);

			}	// public override object ConvertFrom(...)

		}	// public class AcResourceImagePropertyConverter : ExpandableObjectConverter

		/// <summary>
		/// 画像選択ダイアログを表示するエディタを定義します。
		/// </summary>
		public class AcResourceImageTypeEditor : UITypeEditor
		{
			/// <summary>
			/// 値の描画をサポートするかどうかを返します。
			/// </summary>
			/// <param name="context">コンテキスト情報</param>
			/// <returns>描画をサポートするのでtrue</returns>
			public override bool GetPaintValueSupported(ITypeDescriptorContext context)
			{
				// Returning true makes the grid call PaintValue to draw a small preview box.
				return true;
			}

			/// <summary>
			/// 画像リソースプロパティのパスが有効だったら、その画像を描画させます。
			/// </summary>
			/// <param name="e">画像の表示イベント情報</param>
			public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
			{
				AcResourceImageProperty prop = e.Value as AcResourceImageProperty;
				if (prop != null)
				{
					Graphics graph = e.Graphics;
					// The image is loaded once for each paint and disposed once drawn.
					Image img = prop.GetImage();

					// ファイルが取得できなかったらノーイメージ
					if (img == null)
					{
						// Bounds.Right and Bottom lie one past the last pixel, hence the minus one
						// in the cross's end points.
						int left = e.Bounds.Left,
							top = e.Bounds.Top,
							right = e.Bounds.Right,
							bottom = e.Bounds.Bottom;

						// 画像が存在しないときは赤い×を描く
						Pen pen = new Pen(Color.Red);
						// The caller's smoothing mode is saved and put back so anti-aliasing
						// applies only to the cross.
						SmoothingMode sMode = graph.SmoothingMode;
						graph.SmoothingMode = SmoothingMode.AntiAlias;
						graph.DrawLine(pen, left, top, right - 1, bottom - 1);
						graph.DrawLine(pen, left, bottom - 1, right - 1, top);
						graph.SmoothingMode = sMode;
					}
					else
					{
						// 画像を取得できたら、設定された画像を描く。
						e.Graphics.DrawImage(img, e.Bounds);
						img.Dispose();
					}

					// マーク状態だったらマーク色で塗りつぶす
					if (prop.IsMarked)
					{
						// The fill starts at the Graphics origin and spans the clip width and the
						// box height plus two, covering the area around the preview as well.
						graph.FillRectangle(
							new SolidBrush(prop.MarkColor),
							0.0f, 0.0f,
							graph.ClipBounds.Width, e.Bounds.Height + 2
						);
					}
				}
				else
				{
					// Values of any other type get the base drawing.
					base.PaintValue(e);
				}
			}	// public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)

			/// <summary>
			/// プロパティでどのスタイルのエディタを提供するか指示する列挙値を返すメソッドのオーバーライドです。
			/// </summary>
			/// <param name="context">コンテキスト情報</param>
			/// <returns>プロパティで提供するエディタのスタイル</returns>
			public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
			{
				// A read-only property gets no edit button; otherwise the grid shows a button that
				// opens a modal dialog.
				PropertyDescriptor pDesc = context.PropertyDescriptor;
				if (pDesc != null && pDesc.IsReadOnly)
					return UITypeEditorEditStyle.None;
				return UITypeEditorEditStyle.Modal;
			}

			/// <summary>
			/// ファイル選択ダイアログで選んだ画像を画像プロパティの値として返すためのメソッドのオーバーライドです。
			/// </summary>
			/// <param name="context">コンテキスト情報</param>
			/// <param name="provider">サービスプロバイダ</param>
			/// <param name="value">エディタの値</param>
			/// <returns>編集後の値</returns>
			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				AcResourceImageProperty imageProp = value as AcResourceImageProperty;
				if (imageProp != null)
				{
					// The dialog starts in the current resource folder and filters by the image
					// types that ImageEditor lists, allowing one existing file only.
					OpenFileDialog fileDialog = new OpenFileDialog();
					tempImageEditor imgEditor = new tempImageEditor();
                    fileDialog.Filter = imgEditor.GetFilterEntry();
					fileDialog.InitialDirectory = imageProp.resourceFolderPath;
					fileDialog.CheckFileExists = true;
					fileDialog.CheckPathExists = true;
					fileDialog.Multiselect = false;

					if (fileDialog.ShowDialog() == DialogResult.OK)
					{
                        // 今回変更したパスとImageプロパティ値が元々持っているパスが同じだったら変更しない
                        if (fileDialog.FileName.Equals(imageProp.GetFullPath(), StringComparison.OrdinalIgnoreCase))
                        {
                            // Picking the same file returns the same object, keeping its marker
                            // settings.
                            return imageProp;
                        }

						// A different file gives a new instance built from the chosen path's
						// folder and name, with the two-argument constructor's marker defaults.
						AcResourceImageProperty property = new AcResourceImageProperty(
							Path.GetDirectoryName(fileDialog.FileName),
							Path.GetFileName(fileDialog.FileName));

						 return property;
					}
					else
					{
						// キャンセルされたら、プロパティは変更前のまま。
						return imageProp;
					}

				}	// if (imageProp != null)

				// プロパティの型が違うなら継承元のメソッドを実行する
				return base.EditValue(context, provider, value);
			}

            /// <summary>
            /// Deriving from ImageEditor gives access to its protected static CreateFilterEntry,
            /// which builds the dialog filter from this editor's extensions.
            /// </summary>
            public class tempImageEditor : ImageEditor
            {
                public string GetFilterEntry()
                {
                    return CreateFilterEntry(this);
                }
            }
		}	// public class AcResourceImageTypeEditor : UITypeEditor

	}
}
