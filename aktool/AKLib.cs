/*
 * Gathers the files a theme document refers to, gives each a unique output name and packs them
 * into per-type zip archives or copies them loose, and draws the screen bar where numbered screens
 * are picked. AKFileInfos is the entry point for files: SetFileAttribute writes the package, file
 * and size attributes into an XML element and registers the file through AddFileInfo. SaveZip
 * later writes every registered file of one type. Building an AKFileInfo can also produce a
 * resized copy of an image whose sides become powers of two, and that copy is what gets sized and
 * archived. AKScreenCanvas lays out one element per non-default screen and a radio circle under
 * each, and AKDrawToolScreenCanvas turns clicks into screen selection and default-screen changes,
 * using the same circle geometry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Calrato.Japan.Windows.AcControls.StructuredGraphics;
using Ionic.Zip;
using System.IO;
using System.Xml.Linq;
using System.Drawing.Drawing2D;
using Calrato.Japan.Windows.AcControls;

namespace aktool {
	#region AKFileInfo (AndroidKisekaeRuntimeに渡すファイル情報を持つ基底クラス)
	/// <summary>
	/// Describes one file to be packaged: its type, source path, unique output name and, when
	/// power-of-two correction applies, an in-memory resized image that replaces the source in the
	/// size and the archive.
	/// </summary>
	public class AKFileInfo {
		/// <summary>
		/// ファイルの種別enum
		/// </summary>
		public enum FileType {
			Picture,
			Wallpaper,
			Vui,
			Sound,
			Movie,
			Thumbnail
		}

		/// <summary>
		/// アーカイブファイル名を返すメソッド
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="fileType"></param>
		/// <returns></returns>
		public static string GetArchiveFileNameFrom(AKToolDocument doc, FileType fileType) {
			// An empty result means the type is not archived; SaveZip, SetFileAttribute and
			// GetResourceFileInfos all treat empty as copy the file as is. Vui, Thumbnail, a null
			// document and null metadata all return empty. MetaData is only checked for null. For
			// a document named theme, Picture yields theme.akp.zip.
			if (doc == null) {
				return string.Empty;
			}

			AKMeta meta = doc.MetaData;
			if (meta == null) {
				return string.Empty;
			}

			string playingFolderName = doc.DocumentName + ".";
			switch (fileType) {
				case FileType.Picture: return playingFolderName + "akp.zip";
				case FileType.Wallpaper: return playingFolderName + "akw.zip";
				case FileType.Vui: return string.Empty;
				case FileType.Sound: return playingFolderName + "aks.zip";
				case FileType.Movie: return playingFolderName + "akm.zip";
			}
			return string.Empty;
		}

		public FileType Type { get; set; }

		//2012/11/20壁紙自動サイズ調整
		/// <summary>
		/// ファイルのフルパス
		/// </summary>
		public string FullPath { get; set; }

		//2012/11/20壁紙自動サイズ調整
		/// <summary>
		/// ファイル名
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// When true and the source is an image, the constructor may build tempImage, and
		/// EntryZipUniqueFileName prefers it over the source file.
		/// </summary>
		public bool ImageCorrectInvOfTwo { get; set; }
		//2012/11/20壁紙自動サイズ調整
		protected Image tempImage; //一時的に作った修正版画像
		/// <summary>
		/// tempImage and tempImageFormat are set together and only when a side actually changes;
		/// otherwise both stay null and the source file is used everywhere.
		/// </summary>
		protected ImageFormat tempImageFormat; //一時的に作った修正版画像のフォーマット
		public Image TempImage { get { return tempImage; } }
		public ImageFormat TempImageFormat { get { return tempImageFormat; } }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="type"></param>
		/// <param name="fullPath"></param>
		/// <param name="fileName"></param>
		/// <param name="imageCorrectInvOfTwo"></param>
		public AKFileInfo(FileType type, string fullPath, string fileName, bool imageCorrectInvOfTwo) {
			Type = type;
			FullPath = fullPath;
			FileName = fileName;
			ImageCorrectInvOfTwo = imageCorrectInvOfTwo;
			#region 画像の自動サイズ調整

			// Any failure while loading or scaling is swallowed by the empty catch, so the object
			// is still built and simply has no corrected image.
			if (imageCorrectInvOfTwo && AcUtils.IsImageFile(FullPath)) { //画像ファイルで、かつサイズ調整が有効なら
				try {
					// The image reads from a memory copy of the file, which it keeps as its stream,
					// so the source file is not left locked while the theme is built.
					Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(FullPath)));
					Func<int, int> TwoFunc = (val) => {
						// Zero or negative sizes map to 1, so the logarithm is never taken of a
						// non-positive value.
						if (val <= 0) return 1;
						double log2 = Math.Log(val, 2);
						int exponent = (int)log2 + 1;
						// A size that is already a power of two keeps exponent = log2 + 1 and maps to
						// itself. Otherwise the rounding rule comes from the form's
						// WallpaperCorrectType.
						if ((AKToolForm.Form != null) && !log2.Equals((int)log2)) {
							switch (AKToolForm.Form.WallpaperCorrectType) {
								case (AKToolForm.IMAGE_CORRECT_TYPE.quality): exponent = (int)Math.Round(log2 + 0.5); break;
								case (AKToolForm.IMAGE_CORRECT_TYPE.economy): exponent = (int)log2; break;
								case (AKToolForm.IMAGE_CORRECT_TYPE.best): exponent = (int)Math.Round(log2); break;
							}
						}
						// The shift binds after the subtraction, so this is 1 << (exponent - 1). For a
						// width of 300, log2 is about 8.23. quality gives exponent 9, power 256 and a
						// result of 512. economy gives exponent 8, power 128 and a result of 256.
						// best gives exponent 8 and a result of 256.
						int power = 1 << exponent-1;
						return (val > power) ? power << 1 : power;
					};

					int nextWidth = TwoFunc(image.Width);
					int nextHeight = TwoFunc(image.Height);

					// An image already at power-of-two sizes, such as 256 by 512, keeps no copy.
					if (image.Width != nextWidth || image.Height != nextHeight) {
						tempImage = AcUtils.ScaleImage(image, nextWidth, nextHeight, System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic);
						// The format is rebuilt from the source's RawFormat, so the resized copy
						// is encoded with the same kind of encoder as the original.
						tempImageFormat = new ImageFormat(image.RawFormat.Guid);
					}
				}
				catch { }
			}

			#endregion
		}

		/// <summary>
		/// zipにユニークなファイル名でエントリする
		/// </summary>
		/// <param name="zip"></param>
		/// <param name="archiveFolderPath"></param>
		/// <param name="tempFolderPath"></param>
		/// <param name="textBox"></param>
		public void EntryZipUniqueFileName(ZipFile zip, String archiveFolderPath, String tempFolderPath, TextBox textBox) {
			// Three routes lead to an entry: the corrected image saved to the temp folder, a
			// renamed copy in the temp folder, or the source file itself. The first two exist so
			// the entry's file name equals FileName, the name written into the XML.
			bool imagecorrect = false;
			if (ImageCorrectInvOfTwo && tempImage != null) {
				//tempImageがあったら
				try {
					// The image is saved under the unique FileName because the entry takes its
					// name from the file added.
					string imagepath = Path.Combine(tempFolderPath, FileName);
					tempImage.Save(imagepath, tempImageFormat);
					zip.AddFile(imagepath, archiveFolderPath);
					imagecorrect = true;
				}
				catch { zip.AddFile(FullPath, archiveFolderPath); }	//エラーを起こしたら修正されてない方を登録
			}
			else {
				string sourceFileName = Path.GetFileName(FullPath);
				// The comparison ignores case, so a source named Photo.PNG with FileName photo.png
				// is added directly without a copy.
				if (!sourceFileName.Equals(FileName, StringComparison.OrdinalIgnoreCase)) {
					// 一致しない場合ユニーク名称で一時ディレクトリにコピー
					string path = Path.Combine(tempFolderPath, FileName);
					File.Copy(FullPath, path, true);
					zip.AddFile(path, archiveFolderPath);
				}
				else {
					zip.AddFile(FullPath, archiveFolderPath);
				}
			}
			// The message reports whether the resized image or the original was archived, and the
			// log is skipped when textBox is null.
			if (textBox != null) {
				string s = imagecorrect ? String.Format(Properties.Resources.CorrectArchiveMessage, FullPath, archiveFolderPath): 
											String.Format(Properties.Resources.ArchiveMessage, FullPath, archiveFolderPath);
				textBox.AppendText(s + "\r\n");
			}
		}

		/// <summary>
		/// サイズ取得
		/// </summary>
		/// <returns></returns>
		public long GetFileSize() {
			// When a corrected image exists, its size is measured by encoding it to memory in the
			// same format used when it is saved for the zip, so the size attribute matches what is
			// packed. The source length is used if that encoding fails.
			if (tempImage == null) {
				return new FileInfo(FullPath).Length;
			}
			else {
				try {
					MemoryStream ms = new MemoryStream();
					tempImage.Save(ms, tempImageFormat);
					return ms.Length;
				}
				catch {
					return new FileInfo(FullPath).Length;
				}
			}
		}

	}
	#endregion

	#region AKFileInfos (AKFileInfoの管理クラス)
	/// <summary>
	/// Holds every file registered for the current output, merging repeats, and drives the archive
	/// or copy step per file type.
	/// </summary>
	public class AKFileInfos {
		/// <summary>
		/// ファイル情報クラスのリスト
		/// </summary>
		public List<AKFileInfo> FileInfos { get { return fileInfos; } }
		/// <summary>
		/// Order of insertion is kept; SaveZip and GetResourceFileInfos walk the list in this
		/// order.
		/// </summary>
		protected List<AKFileInfo> fileInfos = new List<AKFileInfo>();

		/// <summary>
		/// ファイル情報クラスの追加
		/// </summary>
		/// <param name="type"></param>
		/// <param name="fullPath"></param>
		/// <param name="outputName"></param>
		/// <param name="imageCorrectInvOfTwo"></param>
		/// <returns></returns>
		public AKFileInfo AddFileInfo(AKFileInfo.FileType type, string fullPath, string outputName, bool imageCorrectInvOfTwo) {
			// Registration is merged per type and source path, ignoring case; a repeat returns the
			// first entry, so its outputName and imageCorrectInvOfTwo are ignored.
			AKFileInfo fi = fileInfos.Find(
				(AKFileInfo fileinfo) => {
					return fileinfo.Type == type &&
							fileinfo.FullPath.Equals(fullPath, StringComparison.OrdinalIgnoreCase);
				});
			if (fi != null) {
				return fi;
			}

			string srcFileExtension = Path.GetExtension(fullPath);
			string baseName = outputName;
			// A candidate name conflicts only with an entry that has the same base name and the
			// same extension, so wallpaper.png and wallpaper.jpg can both exist.
			baseName = AcUtils.GenerateUniqueString(baseName, (string cmpStr) => {
				return fileInfos.Exists((AKFileInfo info) => {
					string fname = Path.GetFileNameWithoutExtension(info.FileName);
					string fext = Path.GetExtension(info.FileName);
					return fname.Equals(cmpStr, StringComparison.OrdinalIgnoreCase) && srcFileExtension.Equals(fext, StringComparison.OrdinalIgnoreCase);
				});
			});
			string uniqueName = baseName + srcFileExtension;

			fi = new AKFileInfo(type, fullPath, uniqueName, imageCorrectInvOfTwo);
			fileInfos.Add(fi);

			return fi;
		}

		//2012/11/20 壁紙自動サイズ調整
		/// <summary>
		/// zipを作る（ついでに必要に応じて縮小版の画像を作る）
		/// </summary>
		/// <param name="type">作りたいファイルの種類</param>
		/// <param name="outputFolderPath">出力フォルダ</param>
		public void SaveZip(AKFileInfo.FileType type, string outputFolderPath, bool isPreview, TextBox textBox, List<string> fileNames) {
			// The temp folder is emptied and recreated first; attributes are reset to Normal so
			// read-only leftovers can still be deleted.
			string tempFolderPath = AKToolForm.GetAppTempFolderPath("Archive");
			if (Directory.Exists(tempFolderPath)) {
				//2012/11/28 なぜかテンポラリディレクトリが持てなくなる不正終了があったので
				//保険をかけておく
				string[] files = Directory.GetFiles(tempFolderPath, "*.*", SearchOption.AllDirectories);
				foreach (string f in files) {
					File.SetAttributes(f, FileAttributes.Normal);
					File.Delete(f);
				}
				Directory.Delete(tempFolderPath, true);
			}
			Directory.CreateDirectory(tempFolderPath);

			string archiveFileName = AKFileInfo.GetArchiveFileNameFrom(AKToolForm.Document, type);
			string archiveFilePath = Path.Combine(outputFolderPath, archiveFileName);

			// No archive name for this type means each file is copied straight into the output
			// folder under its unique name.
			if (archiveFileName.Equals(string.Empty)) {
				fileInfos.ForEach((AKFileInfo fi) => {
						if (fi.Type == type) {
								try {
										string destinationPath = Path.Combine(outputFolderPath, fi.FileName);
										// File.Copy without overwrite throws when the target
										// exists; the catch skips that file, and it is neither
										// logged nor added to fileNames.
										File.Copy(fi.FullPath, destinationPath);
										if (textBox != null) {
												textBox.AppendText(String.Format(Properties.Resources.CopyMessage, fi.FullPath, destinationPath) + "\r\n");
										}
										fileNames.Add(destinationPath); //作ったファイルパスを保存
								}
								catch { }
						}
				});
			}
			else {
				// Entry names use the system default encoding, and entries are stored
				// uncompressed.
				using (ZipFile zip = new ZipFile(Encoding.Default)) {
						zip.CompressionLevel = Ionic.Zlib.CompressionLevel.None; // アーカイブ時の圧縮は行わない

						fileInfos.ForEach((AKFileInfo fi) => {
								if (fi.Type == type) {
										// Entries go into a folder named after the archive without
										// its last extension; theme.akw.zip gives the folder
										// theme.akw.
										fi.EntryZipUniqueFileName(zip, Path.GetFileNameWithoutExtension(archiveFilePath), tempFolderPath, textBox);
										// In preview mode wallpapers are also written loose into
										// the output folder, preferring the resized copy. A failed
										// copy of the original is ignored.
										if (isPreview && fi.Type == AKFileInfo.FileType.Wallpaper) {
												if (fi.TempImage != null) {
														//画像の横幅調整されてた場合		
														fi.TempImage.Save(Path.Combine(outputFolderPath, fi.FileName), fi.TempImageFormat);
														
												}
												else
												{
														try
														{
																File.Copy(fi.FullPath, Path.Combine(outputFolderPath, fi.FileName));
														}
														catch { }
												}
										}
								}
						});
						// An archive with no entries is not written and not reported in fileNames.
						if (zip.EntryFileNames.Count > 0) {
							zip.Save(archiveFilePath);
							fileNames.Add(archiveFilePath); //作ったファイルパスを保存
						}
				}
			}
			 
			// Cleanup runs only after the zip is saved and disposed, because Save reads the files
			// added from the temp folder.
			string[] fs = Directory.GetFiles(tempFolderPath, "*.*", SearchOption.AllDirectories);
			foreach (string f in fs) {
				File.SetAttributes(f, FileAttributes.Normal);
				File.Delete(f);
			}
			Directory.Delete(tempFolderPath, true);
		}
		// 2012/11/25
		/// <summary>
		/// XML中ファイルパスを書き換えて、アセットフォルダかzipに指定する
		/// </summary>
		/// <param name="item"></param>
		/// <param name="fullPath"></param>
		/// <param name="baseDirectory"></param>
		/// <param name="isProjectXml"></param>
		/// <param name="type"></param>
		/// <param name="imageCorrectInvOfTwo"></param>
		public void SetFileAttribute(XElement item,
														string fullPath,
														string baseDirectory,
														bool isProjectXml,
														AKFileInfo.FileType type,
														bool imageCorrectInvOfTwo) {

			// Project XML only gets a path relative to baseDirectory and registers nothing; output
			// XML gets package, file and size and registers the file.
			if (isProjectXml) {
				//プロジェクトの設定ファイルでは相対パスで見る
				item.SetAttributeValue("file", AKUtils.ToRelativePath(baseDirectory, fullPath));
			}
			else {
				// Without an archive the package attribute is the source file name, while file
				// below is the unique output name.
				string archiveName = AKFileInfo.GetArchiveFileNameFrom(AKToolForm.Document, type);
				if (archiveName.Equals(string.Empty)) {
					archiveName = Path.GetFileName(fullPath);
				}
				item.SetAttributeValue("package", archiveName);
				// The element's local name is the base for the unique output name, so an element
				// named wallpaper yields wallpaper.jpg, then a different unique name for the next
				// jpg.
				AKFileInfo fi = AddFileInfo(type, fullPath, item.Name.LocalName, imageCorrectInvOfTwo);
				item.SetAttributeValue("file", fi.FileName);
				item.SetAttributeValue("size", fi.GetFileSize());
			}

		}
		/// <summary>
		/// 必要なアーカイブ名とアセット配置ファイル名取得
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, bool> GetResourceFileInfos() {
			// Maps each archive name, or the file's own name for unarchived types, to true when it
			// is an archive and false when it is copied without a size setting.
			Dictionary<string, bool> resFileInfos = new Dictionary<string, bool>();

			fileInfos.ForEach((AKFileInfo fi) => {
					string archiveFileName = AKFileInfo.GetArchiveFileNameFrom(AKToolForm.Document, fi.Type);

					bool squashEnabled = true;
					if (archiveFileName.Equals(string.Empty)) {
						archiveFileName = fi.FileName; //アーカイブしないときは自分の名前で
						squashEnabled = false; //サイズ指定せずコピー
					}

					// The first file seen for a key fixes its value; later files with the same
					// archive name add nothing.
					if (!resFileInfos.ContainsKey(archiveFileName)) {
						resFileInfos[archiveFileName] = squashEnabled;
					}
				}
			);
			return resFileInfos;
		}

		//2012/11/20 壁紙自動サイズ調整
		/// <summary>
		/// カウント取得（自動サイズ調整先に画像が作られるか調べるのに使う）
		/// </summary>
		/// <param name="func"></param>
		/// <returns></returns>
		public int GetCount(Func<AKFileInfo, bool> func) {
			// Counts the registered files that match func, for example those with a TempImage.
			int count = 0;
			fileInfos.ForEach((AKFileInfo fi) => {
				if (func(fi)) {
					count++;
				}
			});
			return count;
		}
	}
	#endregion
	#region AKScreenCanvas (スクリーン領域)
	/// <summary>
	/// Scrollable canvas that shows one numbered frame per non-default screen, with a radio circle
	/// under each marking the document's default screen.
	/// </summary>
	public class AKScreenCanvas : AcGeneralCanvas {
		#region 2011/09/09 ｽｸﾘｰﾝNo５のとき描画ｻｲｽﾞがおかしくなるバグの修正

		/// <summary>
		/// The key is the number of non-default screens, and the list, indexed by PageNum - 1,
		/// gives the column. With 5 screens, page 1 goes to column 2 and pages 2 to 5 go to 1, 3, 0
		/// and 4, so page 1 sits in the middle with later pages alternating outward.
		/// </summary>
		protected static Dictionary<int, List<int>> sizeAndIndices = new Dictionary<int, List<int>>()
		{
						{ 1, new List<int>() { 0 } },           //1 は 0
						{ 3, new List<int>() { 1, 0, 2 } },     //3 は {1, 0, 2}
						{ 5, new List<int>() { 2, 1, 3, 0, 4 }},//5 は {2, 1, 3, 0, 4}
						{ 7, new List<int>() { 3, 2, 4, 1, 5, 0, 6 }}
		};
		#endregion
		#region 2011/09/06 ｽｸﾘｰﾝ描画領域で縦にﾐﾆﾏﾙｻｲｽﾞ以上の大きさ変更があったときの修正．描画ｻｲｽﾞもそれにあわせて拡大

		/// <summary>
		/// 左マージン幅
		/// </summary>
		[Description("左マージン幅")]
		[Category("AKScreenCanvas")]
		public int LeftMargin { get; set; }

		/// <summary>
		/// 右マージン幅
		/// </summary>
		[Description("右マージン幅")]
		[Category("AKScreenCanvas")]
		public int RightMargin { get; set; }

		/// <summary>
		/// 上マージン幅
		/// </summary>
		[Description("上マージン幅")]
		[Category("AKScreenCanvas")]
		public int TopMargin { get; set; }

		/// <summary>
		/// 下マージン幅
		/// </summary>
		[Description("下マージン幅")]
		[Category("AKScreenCanvas")]
		public int BottomMargin { get; set; }
		#endregion

		/// <summary>
		/// 要素幅
		/// </summary>
		[Description("要素幅")]
		[Category("AKScreenCanvas")]
		public int ElementWidth { get; set; }

		/// <summary>
		/// 要素間の幅
		/// </summary>
		[Description("要素間の幅")]
		[Category("AKScreenCanvas")]
		public int ElementInterval { get; set; }

		/// <summary>
		/// サムネイルの囲い枠線の色
		/// </summary>
		[Description("サムネイルの囲い枠線の色")]
		[Category("AKScreenCanvas")]
		public Color ThumbnailFrameColor { get; set; }

		/// <summary>
		/// 選択サムネイルの囲い枠線の色
		/// </summary>
		[Description("選択サムネイルの囲い枠線の色")]
		[Category("AKScreenCanvas")]
		public Color SelectedThumbnailFrameColor { get; set; }

		/// <summary>
		/// サムネイルのカレントスクリーン名表示背景色
		/// </summary>
		[Description("サムネイルのカレントスクリーン名表示背景色")]
		[Category("AKScreenCanvas")]
		public Color ThumbnailCurrentScreenNameBackColor { get; set; }

		/// <summary>
		/// センタースクリーン表示色
		/// </summary>
		[Description("センタースクリーン表示色")]
		[Category("AKScreenCanvas")]
		public Color CenterScreenColor { get; set; }

		/// <summary>
		/// デフォルトスクリーンラジオボタンの表示幅
		/// </summary>
		[Description("デフォルトスクリーンラジオボタンの表示幅")]
		[Category("AKScreenCanvas")]
		public int DefaultScreenRadioButtonWidth { get; set; }

		/// <summary>
		/// デフォルトスクリーンラジオボタンの色
		/// </summary>
		[Description("デフォルトスクリーンラジオボタンの色")]
		[Category("AKScreenCanvas")]
		public Color DefaultScreenRadioButtonColor { get; set; }

		/// <summary>
		/// デフォルトスクリーンラジオボタンの枠色
		/// </summary>
		[Description("デフォルトスクリーンラジオボタンの枠色")]
		[Category("AKScreenCanvas")]
		public Color DefaultScreenRadioButtonFrameColor { get; set; }

		/// <summary>
		/// デフォルトスクリーンラジオボタンホバー時の枠色
		/// </summary>
		[Description("デフォルトスクリーンラジオボタンホバー時の枠色")]
		[Category("AKScreenCanvas")]
		public Color DefaultScreenRadioButtonFrameHoverColor { get; set; }


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AKScreenCanvas() {
			// Default layout values: with these, column c starts at 20 + c * 46 pixels.
			LeftMargin = 20;
			RightMargin = 20;
			TopMargin = 6;
			BottomMargin = 6;
			ElementWidth = 40;
			ElementInterval = 6;
			ThumbnailFrameColor = Color.Black;
			SelectedThumbnailFrameColor = Color.Red;
			ThumbnailCurrentScreenNameBackColor = Color.Gold;
			CenterScreenColor = Color.Yellow;
			DefaultScreenRadioButtonWidth = 8;
			DefaultScreenRadioButtonColor = Color.Blue;
			DefaultScreenRadioButtonFrameColor = Color.Black;
			DefaultScreenRadioButtonFrameHoverColor = Color.Gray;

			//自分を描くドローツールを作り、親に登録して使う
			AKDrawToolScreenCanvas drawTool = new AKDrawToolScreenCanvas();
			// The canvas draws and handles input through its own draw tool, registered and made
			// current here.
			this.drawTools.Add(drawTool);
			this.currentDrawTool = drawTool;
		}

		/// <summary>
		/// サムネイルの領域サイズを取得する
		/// </summary>
		/// <returns></returns>
		public Size GetThumbnailSize() {
			// The height is fixed at 32 while the width follows ElementWidth.
			return new Size(ElementWidth, 32);
		}

		/// <summary>
		/// スクリーン領域を再描画する
		/// </summary>
		public void RefreshScreens() {
			// Elements are rebuilt from the document on every call; with no document the canvas is
			// left empty.
			drawElements.Clear(); //スクリーンを表示するエレメントをクリアする

			AKToolDocument doc = AKToolForm.Document;
			if (doc == null) {
				return;
			}

			Size thumbnailSize = GetThumbnailSize(); //スクリーンサムネイルのサイズを取得する
			Graphics grfx = this.CreateGraphics(); //Graphicsを取得する
			foreach (AKScreen screenKeeper in doc.Screens) { //全スクリーンについて
				// Page 0 is the default screen and gets no element, which is why the layout uses
				// Screens.Count - 1.
				if (screenKeeper.PageNum == 0) { //ディフォルトスクリーンならば
					continue; //ディフォルトスクリーンは何も行わない
				}
				bool isSelected = doc.SelectedObject == screenKeeper;
				string screenName = screenKeeper.PageNum.ToString();
				Size nameSize = Size.Round(grfx.MeasureString(screenName, this.Font));
				#region 2011/09/09 ｽｸﾘｰﾝNo５のとき描画ｻｲｽﾞがおかしくなるバグの修正
				// Screen counts missing from the table add no elements at all.
				if (sizeAndIndices.ContainsKey(doc.Screens.Count - 1)) {
					int index = sizeAndIndices[doc.Screens.Count - 1][screenKeeper.PageNum - 1]; //現在のスクリーンにあったインデックスを取得する 
					// For column 2 with default settings, offsX is 20 + 2 * 46 = 112.
					int offsX = LeftMargin + index * (ElementWidth + ElementInterval);
					int offsY = TopMargin;

					// Centers the page number in the thumbnail; a label 10 wide in a 40-wide
					// element starts 15 pixels in.
					Point namePos = new Point(
							((ElementWidth - nameSize.Width) >> 1) + offsX,
							((thumbnailSize.Height - nameSize.Height) >> 1) + offsY);

					//スクリーンを表示するエレメントを生成する
					AKScreenDrawElement screenDrawElement = new AKScreenDrawElement(screenKeeper);
					screenDrawElement.Select(isSelected);

					Rectangle thumbRect = new Rectangle(new Point(0, 0), GetThumbnailSize());
					//背景描画１
					screenDrawElement.PaintProcess = (grfx1) => {
						// The rectangle is one pixel smaller than the thumbnail so the outline
						// drawn on it stays inside the element's area. Page 1 is filled with
						// CenterScreenColor.
						Rectangle bgrect = new Rectangle(thumbRect.X + offsX, thumbRect.Y + offsY, thumbRect.Width - 1, thumbRect.Height - 1);
						if (screenKeeper.PageNum == 1) {
							grfx1.FillRectangle(new SolidBrush(CenterScreenColor), bgrect);
						}
						grfx1.DrawString(screenKeeper.PageNum.ToString(), Font, new SolidBrush(ForeColor), namePos);
						grfx1.DrawRectangle(new Pen(ThumbnailFrameColor), bgrect);
					};
					//描画処理を登録する
					//背景描画２
					screenDrawElement.SelectPaintProcess = (grfx2) => {
						// The selected look repeats the normal drawing with a 2-pixel frame in
						// SelectedThumbnailFrameColor.
						Pen selectedThumbnailFramePen = new Pen(SelectedThumbnailFrameColor);
						selectedThumbnailFramePen.Width = 2f;

						Rectangle bgrect = new Rectangle(thumbRect.X + offsX, thumbRect.Y + offsY, thumbRect.Width - 1, thumbRect.Height - 1);
						if (screenKeeper.PageNum == 1) {
							grfx2.FillRectangle(new SolidBrush(CenterScreenColor), bgrect);
						}
						grfx2.DrawString(screenKeeper.PageNum.ToString(), Font, new SolidBrush(ForeColor), namePos);
						grfx2.DrawRectangle(selectedThumbnailFramePen, bgrect);
					};
					// Elements never move, so nothing is drawn while moving.
					screenDrawElement.MovingPaintProcess = delegate (Graphics grfx1) { };
					// The region is the same rectangle the paint delegates use.
					screenDrawElement.GetRegionProcess = () => {
						Rectangle bgrect = new Rectangle(thumbRect.X + offsX, thumbRect.Y + offsY, thumbRect.Width - 1, thumbRect.Height - 1);
						Region region = new Region(bgrect);
						return region;
					};

					//AKScreenCanvasに表示させるエレメントに追加する
					this.drawElements.Add(screenDrawElement);
				}

				#endregion
			}
			grfx.Dispose(); //使ったGraphicsを破棄する
			base.Invalidate(); //再描画をする
		}

		/// <summary>
		/// 全スクリーンのデフォルトスクリーンラジオボタンを動作する
		/// </summary>
		/// <param name="action">ラジオボタンの領域とスクリーンで動作させる処理</param>
		public void ActionDefaultScreenRadios(Action<GraphicsPath, AKScreen> action) {
			AKToolDocument doc = AKToolForm.Document;
			if (doc == null) {
				return;
			}
			Size thumbnailSize = GetThumbnailSize(); //スクリーンサムネイルのサイズを取得する
			foreach (AKScreen screenKeeper in doc.Screens) { //全スクリーンについて
				if (screenKeeper.PageNum == 0) { //ディフォルトスクリーンならば
					continue;
				}

				// 座標を決める
				int index = sizeAndIndices[doc.Screens.Count - 1][screenKeeper.PageNum - 1]; //スクリーンにあったインデックスを取得する
				// The radio circle shares its column with the thumbnail above it.
				int offsX = LeftMargin + index * (ElementWidth + ElementInterval);
				// With defaults, offsY is 6 + 32 - 4 = 34, so the circle below sits at y 34 + 12 =
				// 46, and at x offsX + 16.
				int offsY = TopMargin + thumbnailSize.Height - (DefaultScreenRadioButtonWidth >> 1);

				Point radioButtonPos = new Point(
						((ElementWidth - DefaultScreenRadioButtonWidth) >> 1) + offsX,
						((thumbnailSize.Height - DefaultScreenRadioButtonWidth) >> 1) + offsY);
				Rectangle radioButtonRect = new Rectangle(
						radioButtonPos,
						new Size(DefaultScreenRadioButtonWidth, DefaultScreenRadioButtonWidth));
				// A new path is built on each call, so drawing and hit-testing always use the
				// current margins and sizes.
				GraphicsPath radioButtonGraphPath = new GraphicsPath();
				radioButtonGraphPath.AddEllipse(radioButtonRect);

				// Painting and the draw tool both locate the circles through this call, so what is
				// drawn and what is clicked match.
				action(radioButtonGraphPath, screenKeeper);
			}
		}


		/// <summary>
		/// スクロールの最小値を調整
		/// </summary>
		protected void adjustScrollMinSize() {
			AKToolDocument doc = AKToolForm.Document;

			if (doc == null) {
				return;
			}
			Size thumbnailSize = GetThumbnailSize(); //スクリーンサムネイルのサイズを取得する

			// With 5 non-default screens and default values the width is 20 + 20 + 5 * 46 - 6 =
			// 264 and the height is 6 + 6 + 32 = 44.
			int width = LeftMargin + RightMargin + ((doc.Screens.Count - 1) * (ElementWidth + ElementInterval)) - ElementInterval;
			int height = TopMargin + BottomMargin + thumbnailSize.Height;

			//スクロールの最小値を設定
			this.AutoScrollMinSize = new Size(width, height);
		}

		/// <summary>
		/// Paintに呼応する
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e) {
			AKToolDocument doc = AKToolForm.Document; //参照先ドキュメントを取得する
			if (doc == null) {
				return;
			}

			Graphics grfx = e.Graphics;
			FontFamily fontFamily = this.Font.FontFamily;

			SmoothingMode oldSmoothingMode = grfx.SmoothingMode;
			// Smoothing and text hint are changed for this paint only and restored before
			// base.OnPaint.
			grfx.SmoothingMode = SmoothingMode; //アンチエイリアスを設定
			System.Drawing.Text.TextRenderingHint oldTextRenderingHint = grfx.TextRenderingHint;
			grfx.TextRenderingHint = this.TextRenderingHint; //テキストのレンダリング方法を設定

			#region ここから下が描画処理コード

			// 丸を描く
			ActionDefaultScreenRadios((GraphicsPath radioButtonGraphPath, AKScreen screen) => { 
				// Only the document's default screen has a filled circle; every circle gets an
				// outline.
				if (doc.DefaultScreen == screen) { //ドキュメントのディフォルトスクリーンが現在対象しているスクリーンならば
					grfx.FillRegion(
							new SolidBrush(DefaultScreenRadioButtonColor),
							new Region(radioButtonGraphPath));
				}

				// The outline switches to the hover color while the mouse pointer is inside the
				// circle; MouseMove invalidates the circles so this stays current.
				grfx.DrawPath(
						new Pen(radioButtonGraphPath.IsVisible(PointToClient(Control.MousePosition)) ? DefaultScreenRadioButtonFrameHoverColor : 
                                                                                               DefaultScreenRadioButtonFrameColor),
						radioButtonGraphPath);
			});

			// 文字を描画する
			string screenLabel = "Default";
			Font size = new Font(fontFamily, 8f);

			Size stringSize = Size.Round(grfx.MeasureString(screenLabel, size));

			// The label is drawn at the left edge, 3 pixels below the thumbnail row: 6 + 32 + 3 =
			// 41 with defaults.
			grfx.DrawString(screenLabel, size, new SolidBrush(ForeColor), 0, TopMargin + GetThumbnailSize().Height + 3);

			// 状態を戻す
			grfx.SmoothingMode = oldSmoothingMode;
			// Graphics state is restored before the base paints the screen elements.
			grfx.TextRenderingHint = oldTextRenderingHint;

			base.OnPaint(e);
        
			#endregion
		}

		/// <summary>
		/// サイズ変更があったとき
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e) {
			// The scroll minimum follows the screen count and layout each time the control is
			// resized.
			adjustScrollMinSize();
			base.OnSizeChanged(e);
		}
	}
	#endregion
	#region AKDrawToolScreenCanvas (AKScreenCanvas専用のドローツール)
	/// <summary>
	/// Draw tool of the screen canvas: keeps one screen selected, passes selection to the document
	/// and changes the default screen from radio clicks.
	/// </summary>
	public class AKDrawToolScreenCanvas : AcDrawToolSelect {
		/// <summary>
		/// マウスダウン時に呼ばれる処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void MouseDown(object sender, MouseEventArgs e) {
			AKToolDocument doc = AKToolForm.Document; //ドキュメントを取得する

			if (doc == null) {
				return;
			}
			AKScreenCanvas canvas = sender as AKScreenCanvas;
			if (canvas == null) {
				return;
			}

			// The element selected before the click is kept so it can be restored if the click
			// selects nothing.
			AKScreenDrawElement prevElem = canvas.DrawElements.Find((AcDrawElement de) => { return de.IsSelected; }) as AKScreenDrawElement;

			//本来のマウスダウン処理を行わせる
			base.MouseDown(sender, e);

			//現在選択しているエレメントを拾ってくる
			AKScreenDrawElement currentElement = canvas.DrawElements.Find((AcDrawElement de) => { return de.IsSelected; }) as AKScreenDrawElement;

			//ドキュメント上の選択対象を変更したことをアピールする
			if (currentElement != null) {
				// The document's selection follows the clicked screen.
				doc.SelectItem(currentElement.ScreenKeeper, true);
			}
			//もしクリックした文字領域が選択していない状態だった場合
			else if (prevElem != null) {
				// A click on empty space keeps the previous screen selected instead of leaving
				// none.
				prevElem.Select(true);
				canvas.UpdateRect(prevElem);
			}
			//デフォルトスクリーンのラジオボタンについて
			canvas.ActionDefaultScreenRadios((GraphicsPath graphPath, AKScreen screen) => {
				canvas.UpdateRect(graphPath.GetBounds());
				// Each circle area is invalidated, and a click inside a circle makes that screen
				// the default unless it already is.
				if (graphPath.IsVisible(e.Location) && doc.DefaultScreen != screen) {
					doc.ChangeDefaultScreen(screen, false);
				}
			});

			canvas.UpdateRect();

			// The select mode is reset to Simple after each press.
			base.SelectMode = SelectModeKind.Simple;
		}


		/// <summary>
		/// マウスムーブ時に呼ばれる処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void MouseMove(object sender, MouseEventArgs e) {
			//本来のマウスムーブ処理を行わせる
			base.MouseMove(sender, e);

			AKScreenCanvas canvas = sender as AKScreenCanvas;
			if (canvas == null) {
				return;
			}

			// Every circle is invalidated on each move so the hover outline in OnPaint updates.
			canvas.ActionDefaultScreenRadios((GraphicsPath graphPath, AKScreen screen) => {
				canvas.UpdateRect(graphPath.GetBounds());
			});

			canvas.UpdateRect();
		}
	}
	#endregion
	#region AKScreenDrawElement (AKScreenCanvasが描画する要素)
	/// <summary>
	/// Canvas element tied to one screen; RefreshScreens supplies its drawing and region delegates.
	/// </summary>
	public class AKScreenDrawElement : AcDrawElement {
		/// <summary>
		/// 管理しているスクリーン
		/// </summary>
		public AKScreen ScreenKeeper { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="screenKeeper"></param>
		public AKScreenDrawElement(AKScreen screenKeeper) {
			ScreenKeeper = screenKeeper;
			// Screen elements are fixed in place; their positions come only from the column
			// layout.
			IsMovable = false; //自身はムーブしない
		}
	}
	#endregion
}
