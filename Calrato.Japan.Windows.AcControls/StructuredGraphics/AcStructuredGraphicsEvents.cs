using System;
using System.Drawing;
using System.Collections.Generic;


namespace Calrato.Japan.Windows.AcControls.StructuredGraphics
{
	/// <summary>
	/// 描画エレメント生成時のイベント情報を提供するクラスです。
	/// </summary>
	public abstract class AcDrawElementCreateEventArgs : EventArgs
	{
		/// <summary>
		/// 描画エレメントを取得／設定します。
		/// </summary>
		public AcDrawElement Element
		{
			get;
			set;
		}

		/// <summary>
		/// 描画エレメント生成時のイベント情報オブジェクトを作成します。
		/// </summary>
		/// <param name="element">描画エレメント</param>
		public AcDrawElementCreateEventArgs(AcDrawElement element)
		{
			// The element is stored as given, and a null element is accepted; the subclasses add
			// only the shape data the creator needs.
			Element = element;
		}

	}	// public abstract class AcDrawElementCreateEventArgs : EventArgs

	/// <summary>
	/// 矩形の描画エレメント生成時のイベント情報クラス
	/// </summary>
	public class AcRectangleElementCreateEventArgs : AcDrawElementCreateEventArgs
	{
		/// <summary>
		/// 描画矩形を取得／設定します（mスケール）。
		/// </summary>
		public RectangleF Rectangle
		{
			get;
			set;
		}

		/// <summary>
		/// 矩形の描画エレメント生成時のイベント情報オブジェクトを作成します。
		/// </summary>
		/// <param name="rectangle">描画矩形（mスケール）</param>
		/// <param name="element">描画エレメント</param>
		public AcRectangleElementCreateEventArgs(RectangleF rectangle, AcDrawElement element)
			: base(element)
		{
			// The rectangle is in m scale, the same unit as the polygon vertices, so handlers must
			// not treat it as pixels.
			Rectangle = rectangle;
		}

	}	// public class AcRectangleElementCreateEventArgs : AcDrawElementCreateEventArgs

	/// <summary>
	/// 楕円の描画エレメント生成時のイベント情報クラス
	/// </summary>
	public class AcEllipseElementCreateEventArgs : AcDrawElementCreateEventArgs
	{
		/// <summary>
		/// 描画矩形を取得／設定します（mスケール）。
		/// </summary>
		public RectangleF Rectangle
		{
			get;
			set;
		}

		/// <summary>
		/// 楕円の描画エレメント生成時のイベント情報オブジェクトを作成します。
		/// </summary>
		/// <param name="rectangle">描画矩形（mスケール）</param>
		/// <param name="element">描画エレメント</param>
		public AcEllipseElementCreateEventArgs(RectangleF rectangle, AcDrawElement element)
			: base(element)
		{
			// An ellipse is described by its bounding rectangle in m scale, just like the
			// rectangle event.
			Rectangle = rectangle;
		}

	}	// public class AcEllipseElementCreateEventArgs : AcDrawElementCreateEventArgs

	/// <summary>
	/// 多角形の描画エレメント生成時のイベント情報クラス
	/// </summary>
	public class AcPolygonElementCreateEventArgs : AcDrawElementCreateEventArgs
	{
		/// <summary>
		/// 描画頂点リストを取得／設定します（mスケール）。
		/// </summary>
		public List<Ac2DVector> Vertices
		{
			get;
			set;
		}

		/// <summary>
		/// 回転量（度）を取得／設定します。
		/// </summary>
		public float RotateDegree
		{
			get;
			set;
		}

		/// <summary>
		/// 多角形の描画エレメント生成時のイベント情報オブジェクトを作成します。
		/// </summary>
		/// <param name="vertices">描画頂点リスト</param>
		/// <param name="rotateDegree">回転量（度）</param>
		/// <param name="element">描画エレメント</param>
		public AcPolygonElementCreateEventArgs(List<Ac2DVector> vertices, float rotateDegree, AcDrawElement element)
			: base(element)
		{
			// The list is stored by reference, so a handler that edits Vertices changes the
			// caller's list too.
			Vertices = vertices;
			// The rotation is in degrees and is kept apart from the vertices, which are stored
			// unrotated as given.
			RotateDegree = rotateDegree;
		}

	}	// public class AcPolygonElementCreateEventArgs : AcDrawElementCreateEventArgs

}
