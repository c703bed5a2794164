/*
 * Implements the selection tool of a structured-graphics canvas. A press either grabs one of nine
 * transform handles or picks, toggles or clears selected elements. Moves preview the result and
 * invalidate only the affected screen areas, and the release applies one translate, rotate, scale
 * or shear matrix to the selected elements. SelectMode carries the gesture state from MouseDown
 * through MouseMove and ToolDraw to MouseUp, which resets it to Simple; savedDragPoint holds the
 * latest screen mouse position, which is converted to logical space and measured against
 * logicalDownPoint. elementControllerProcess is the shared hub: it builds the nine handle points
 * around the current selection and hands them to a callback, and the hit test, handle drawing,
 * invalidation and every matrix builder work through it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Calrato.Japan.Windows.AcControls.StructuredGraphics {
	/// <summary>
	/// 図形特有の機能を使用せずどんな図形でも一通り使用できる基本データです。
	/// 依存メソッドがあるため、このクラス単体では完全な動作はしません。
	/// </summary>
	public class AcDrawToolSelect : AcDrawTool {
		/// <summary>
		/// 選択したモードを呼び出し先から取得するためのプロパティです。
		/// </summary>
		public SelectModeKind SelectMode { get; set; }

		/// <summary>
		/// 中心点をドラッグしたときに回転を起こさないための最小移動距離。
		/// </summary>
		private const int CAN_MOVE_QUALITY = 3;

		/// <summary>
		/// 変形コントローラーの当たり判定サイズ
		/// </summary>
		private const int CONTROL_EDGE_SIZE = 20;

		/// <summary>
		/// マウスドラッグで作成される範囲選択フレームの図形。
		/// </summary>
		protected Rectangle dragRect;

		//マウスを押した位置
		/// <summary>
		/// マウス押下、またはマウスダウン移動中の時のスクリーン上の座標の記録。
		/// </summary>
		protected Ac2DVector savedDragPoint;

		// マウスの押したコントローラーの種類
		/// <summary>
		/// マウスが押下した変形コントローラーの種類を記憶する用の変数。
		/// </summary>
		protected ControllerKind clickedControllerKind = ControllerKind.Rotate;

		/// <summary>
		/// 図形選択の動作モードの種類です。デフォルトは選択しないモードです。
		/// </summary>
		public enum SelectModeKind {
			/// <summary>
			/// 図形を選択しないか、１つの図形を選択するモードです。
			/// </summary>
			Simple,

			/// <summary>
			/// 矩形選択（ドラッグして図形を複数囲み選択する）モードです。
			/// </summary>
			Rect,

			/// <summary>
			/// 図形を移動するモードです。
			/// </summary>
			Move,

			/// <summary>
			/// 図形を回転するモードです。
			/// </summary>
			Rotate,

			/// <summary>
			/// 図形を拡大・縮小するモードです。
			/// </summary>
			Scale,

			/// <summary>
			/// 図形を剪断変形するモードです。
			/// </summary>
			Shear
		}

		/// <summary>
		/// 変形コントローラーの種類一覧の定義です。
		/// </summary>
		public enum ControllerKind {
			/// <summary>
			/// 回転コントローラー。
			/// </summary>
			Rotate,

			/// <summary>
			/// 横方向剪断コントローラー。
			/// </summary>
			HorizontalShear,

			/// <summary>
			/// 右上方向拡大縮小コントローラー。
			/// </summary>
			TopRightScale,

			/// <summary>
			/// 縦方向剪断コントローラー。
			/// </summary>
			VerticalShear,

			/// <summary>
			/// 中心点コントローラー。
			/// </summary>
			Center,

			/// <summary>
			/// 横方向拡大縮小コントローラー。
			/// </summary>
			HorizontalScale,

			/// <summary>
			/// 左下方向拡大縮小コントローラー。
			/// </summary>
			BottomLeftScale,

			/// <summary>
			/// 縦方向拡大縮小コントローラー。
			/// </summary>
			VerticalScale,

			/// <summary>
			/// 右下方向拡大縮小コントローラー。
			/// </summary>
			BottomRightScale,

			/// <summary>
			/// コントローラーの種類の数。
			/// </summary>
			AllCount
		}

		#region Constructor

		/// <summary>
		/// AcDrawToolSelectクラスの引数指定なしコンストラクタ。
		/// </summary>
		public AcDrawToolSelect() {
			// Starting in Simple matters: checkControllerClickedAndSetMode only accepts a handle
			// hit while the mode is Simple, and MouseMove in Simple only refreshes the handle
			// areas.
			this.SelectMode = SelectModeKind.Simple;
			this.clickedControllerKind = ControllerKind.Rotate;
		}

		#endregion Constructor

		#region MouseProcess

		/// <summary>
		/// VC#でのマウスアクションメソッド＝マウスが押された時のアクションをするメソッドです。
		/// </summary>
		/// <param name="sender">イベント発生オブジェクトを指定します。</param>
		/// <param name="e">イベントに含まれる必要な情報を含む引数を指定します。<br />参照：Get, Set</param>
		public override void MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			// The base call comes first; savedMouseDownEventArgs and logicalDownPoint are read by
			// the drag code but never assigned in this class.
			base.MouseDown(sender, e);

			AcGeneralCanvas canvas = sender as AcGeneralCanvas;
			if (canvas == null) return;
			// Middle and extra buttons return here and leave SelectMode unchanged.
			if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right) return;

			// コントローラーが押されているかの判定、押した時の動作モードの判定
			bool isControllerClicked = false;
			// Handles are tested before elements, so a handle lying over a shape wins;
			// savedDragPoint is seeded with the press position so the first drag step measures
			// from here.
			if (canvas.HasTransformController) {
				savedDragPoint = new Ac2DVector(e.Location);
				isControllerClicked = checkControllerClickedAndSetMode(canvas);
			}
			// On a handle hit the mode is already Rotate, Scale or Shear, and the selection is
			// left as it is.
			if (isControllerClicked) return;

			List<AcDrawElement> drawElements = canvas.DrawElements;
			// The world matrix maps logical element coordinates to the screen coordinates of
			// e.Location; it is fetched once and reused for every hit test below.
			Matrix worldMatrix = canvas.GetWorldMatrix();

			// 触れている選択可能図形のうち、最前面にある図形を１つのみ取得
			AcDrawElement topMostElement = drawElements.FindLast(
					de => {
						// FindLast searches from the end of the list, where the frontmost element
						// lives, so the first match is the one on top; each region is mapped to
						// the screen before the press point is tested.
						Region region = de.GetRegion();
						region.Transform(worldMatrix);
						// Non-selectable elements never match even when they lie on top, so a
						// click reaches a selectable element behind them.
						return de.IsSelectable && region.IsVisible(e.Location);
					});

			// マウスプレスされたとき、各図形に対する操作予定範囲を更新。
			this.elementControllerProcess(canvas, updateElementControllerRegion);
			this.elementControllerProcess(canvas, updateElementControllerFrameRegion);

			// 前面ものから順に調査を開始（後に描画されたもののほうが前面にある）
			if (topMostElement != null) {
				bool isControlKeyDown = (Control.ModifierKeys & Keys.Control) == Keys.Control;
				bool isShiftKeyDown = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
				// Ctrl toggles the touched element only when IsCtrlAndShiftKeySelectElement is on;
				// with IsShiftKeyToCtrlKey also on, Shift acts as Ctrl and this branch wins over
				// the Shift range branch.
				if (canvas.IsCtrlAndShiftKeySelectElement && (isControlKeyDown
						|| (isShiftKeyDown && canvas.IsShiftKeyToCtrlKey))) {
					// Ctrl＋クリックならば、触れ判定した図形の選択を切り替える
					topMostElement.Select(!topMostElement.IsSelected);
				} else if (canvas.IsCtrlAndShiftKeySelectElement && isShiftKeyDown != false) {
					// Shift＋クリックならば、「触れている選択した図形のうち最も前面の図形」から「触れ判定した図形」までを範囲表示する。
					// ただしその図形が選択されていない場合、それを含め選択する。
					if (!topMostElement.IsSelected) {
						topMostElement.Select(true);
					}
					// Once the touched element is selected, the first and last selected indices
					// span the range. Example: selected elements at indices 2 and 5 cause 3 and 4
					// to be selected too, if they are selectable.
					int selectedIndexMin = drawElements.FindIndex(element => {
						return element.IsSelected;
					});
					int selectedIndexMax = drawElements.FindLastIndex(element => {
						return element.IsSelected;
					});

					// FindIndex returns -1 when nothing matches; here the touched element has just
					// been made selected, so both indices are valid.
					if (0 <= selectedIndexMin
							&& selectedIndexMin <= selectedIndexMax
							&& selectedIndexMax < drawElements.Count()) {
						for (int i = selectedIndexMin; i <= selectedIndexMax; ++i) {
							AcDrawElement currentElement = drawElements[i];
							if (currentElement.IsSelectable && !currentElement.IsSelected) {
								currentElement.Select(true);
							}
						}
					}
				} else {
					// 上記条件を満たさない場合はCtrl非押下なので、すべて非選択にした後、触れ判定した図形を選択状態にする。
					if (!topMostElement.IsSelected) {
						// A plain click on an unselected element replaces the whole selection,
						// while a plain click on an already selected element keeps it, so a
						// following drag moves every selected element.
						drawElements.ForEach(de => {
							if (de.IsSelected) de.Select(false);
						});
						topMostElement.Select(true);
					}
				}
			} else {
				// 触れ判定した、前面にある図形がない場合＝マウスクリックしたところが何もなかったとき。
				// すべて非選択状態とする。
				foreach (var item in drawElements) {
					// A press on empty space clears the selection.
					if (item.IsSelected) {
						item.Select(false);
					}
				}
			}

			this.elementControllerProcess(canvas, this.updateElementControllerRegion);
			this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);

			// 最終処理：各図形の領域を再描画。
			foreach (var item in drawElements) {
				// Each element's area is invalidated because any of them may have changed
				// selection state, followed by the argument-free UpdateRect call.
				canvas.UpdateRect(item);
			}
			canvas.UpdateRect();

			// 最終的なモードを更新
			if (topMostElement != null && e.Button == MouseButtons.Left) {
				// ここで触れ判定にかかった図形の選択状態を確認する。
				if (topMostElement.IsSelected) {
					// Only a left press on an element that ends up selected starts a move, with
					// savedDragPoint restarted at the press point.
					this.SelectMode = SelectModeKind.Move;
					savedDragPoint = new Ac2DVector(e.Location);
				} else {
					// A Ctrl click that deselected the touched element ends in Simple, so the drag
					// that follows does nothing.
					this.SelectMode = SelectModeKind.Simple;
				}
			} else {
				// A right press, even on an element, or any press on empty space enters Rect;
				// MouseMove only draws the rectangle when the recorded press used the left button.
				this.SelectMode = SelectModeKind.Rect;
			}
		}

		/// <summary>
		/// 変形コントローラーがクリックされたかを判定します。
		/// </summary>
		/// <param name="canvas">図形の表示・編集に用いるキャンバスを指定します。</param>
		/// <returns>変形コントローラーがマウスで押されたらtrueを返します。</returns>
		protected virtual bool checkControllerClickedAndSetMode(AcGeneralCanvas canvas) {
			bool isControllerClicked = false;
			// The callback runs at most once, and only when something is selected, so with an
			// empty selection this returns false.
			this.elementControllerProcess(canvas, (canvasLocal, pt, element) => {
				// The nine points follow ControllerKind order: 0 top-left (Rotate), 1 top-centre
				// (HorizontalShear), 2 top-right (TopRightScale), 3 centre-left (VerticalShear), 4
				// centre, 5 centre-right (HorizontalScale), 6 bottom-left (BottomLeftScale), 7
				// bottom-centre (VerticalScale), 8 bottom-right (BottomRightScale).
				if (pt.Length < (int)ControllerKind.AllCount) return;
				for (int i = 0; i < (int)ControllerKind.AllCount; ++i) {
					// The centre point has no handle and cannot be hit.
					if (i != (int)ControllerKind.Center) {
						// Each hit box is CONTROL_EDGE_SIZE square and centred on its point;
						// CONTROL_EDGE_SIZE / 2 is 10 in integer math, so a point at (100, 50)
						// gives the box from (90, 40) to (110, 60).
						RectangleF r = new RectangleF((float)pt[i].X - CONTROL_EDGE_SIZE / 2,
								(float)pt[i].Y - CONTROL_EDGE_SIZE / 2, CONTROL_EDGE_SIZE, CONTROL_EDGE_SIZE);
						// The current cursor position, not the event location, is tested after
						// conversion to client coordinates to match the screen-space handle
						// points.
						Point mp = canvas.PointToClient(Control.MousePosition);
						/* ElementControllerの作用点とマウスの座標の足し引きでドラッグ量が決まるため、
						 * mousePositionは、PointFではなくPointを用いること。 */
						if (this.SelectMode == SelectModeKind.Simple && r.Contains(mp)) {
							// 記憶された変形コントローラーの器具の場所をクリックしたなら
							// フラグを立て、当たっている器具の種類を取得し、次スクリーンマウスの種類を判定する
							isControllerClicked = true;
							// Setting the mode below makes the Simple test fail for every later
							// index, so where boxes overlap the lowest index wins. For example,
							// Rotate beats HorizontalShear on a frame narrower than 40 pixels,
							// where their boxes meet.
							clickedControllerKind = (ControllerKind)i;

							// The five scale kinds map to Scale and the two shear kinds to Shear;
							// Center is skipped above and never reaches this switch.
							switch ((ControllerKind)i) {
								case ControllerKind.Rotate:
									this.SelectMode = SelectModeKind.Rotate;
									break;
								case ControllerKind.TopRightScale:
								case ControllerKind.HorizontalScale:
								case ControllerKind.BottomLeftScale:
								case ControllerKind.VerticalScale:
								case ControllerKind.BottomRightScale:
									this.SelectMode = SelectModeKind.Scale;
									break;
								case ControllerKind.HorizontalShear:
								case ControllerKind.VerticalShear:
									this.SelectMode = SelectModeKind.Shear;
									break;
								default:
									break;
							}
						}
					}
				}
			});
			return isControllerClicked;
		}

		/// <summary>
		/// VC#でのマウスアクションメソッド＝マウスが移動している時のアクションをするメソッドです。
		/// </summary>
		/// <param name="sender">イベント発生オブジェクトを指定します。</param>
		/// <param name="e">イベントに含まれる必要な情報を含む引数を指定します。</param>
		public override void MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			AcGeneralCanvas canvas = sender as AcGeneralCanvas;
			if (canvas == null) return;
			// With no gesture running, the handle areas are invalidated on every move so the hover
			// tint drawn by drawController follows the cursor.
			if (this.SelectMode == SelectModeKind.Simple) {
				elementControllerProcess(canvas, updateElementControllerRegion);
				canvas.UpdateRect();
				return;
			}
			// Drags react only when the recorded press used the left button, so a right drag in
			// Rect mode draws nothing.
			if (savedMouseDownEventArgs != null && savedMouseDownEventArgs.Button == MouseButtons.Left) {
				Ac2DVector movePoint = new Ac2DVector(e.Location);
				if (this.SelectMode == SelectModeKind.Rect) {
					mouseMoveModeRect(canvas, movePoint);
					return;
				} else if (this.SelectMode == SelectModeKind.Move) {
					// Events at an unchanged pixel are skipped, so repeated positions do no work.
					if (!savedDragPoint.Equals(movePoint)) {
						// Both the previous and the new screen point are taken to logical space;
						// each moving outline is invalidated at its old and new offset from
						// logicalDownPoint, and only then does savedDragPoint advance.
						Ac2DVector beforeTransformPoint = canvas.GetInversedWorldMatrix() * savedDragPoint;
						Ac2DVector afterTransformPoint = canvas.GetInversedWorldMatrix() * movePoint;
						savedDragPoint = movePoint;
						List<AcDrawElement> drawElements = canvas.DrawElements;
						foreach (var item in drawElements) {
							if (item.IsMovable && item.IsSelected) {
								Region pastRegion = item.GetRegion();
								// The region is offset in logical space first and mapped to the
								// screen afterwards, so the invalidated area lines up with where
								// the preview is painted.
								pastRegion.Translate((float)(beforeTransformPoint.X - logicalDownPoint.X),
										(float)(beforeTransformPoint.Y - logicalDownPoint.Y));
								pastRegion.Transform(canvas.GetWorldMatrix());
								canvas.UpdateRect(pastRegion);

								Region newRegion = item.GetRegion();
								newRegion.Translate((float)(afterTransformPoint.X - logicalDownPoint.X),
										(float)(afterTransformPoint.Y - logicalDownPoint.Y));
								newRegion.Transform(canvas.GetWorldMatrix());
								canvas.UpdateRect(newRegion);
							}
						}
						canvas.UpdateRect();
						return;
					}
				} else if (this.SelectMode == SelectModeKind.Rotate) {
					if (!savedDragPoint.Equals(movePoint)) {
						savedDragPoint = movePoint;
						// The handles are invalidated at their current place before the swept area
						// is added.
						elementControllerProcess(canvas, updateElementControllerRegion);
						this.elementControllerProcess(canvas, (canvasLocal, pt, element)
								=> {
							if (pt.Length < (int)ControllerKind.AllCount) return;
							Ac2DVector center = pt[(int)ControllerKind.Center];
							// Any rotation of the frame about its centre stays inside a circle of
							// radius half the longer diagonal; both diagonals are measured because
							// a sheared frame has unequal ones. Example: a 60 by 80 frame has
							// diagonals of 100, so r is 50 and a 100 by 100 square around the
							// centre is invalidated.
							double a = pt[8].X - pt[0].X;
							double b = pt[8].Y - pt[0].Y;
							double c = pt[2].X - pt[6].X;
							double d = pt[2].Y - pt[6].Y;
							double r = Math.Sqrt(Math.Max(a * a + b * b, c * c + d * d)) / 2;
							RectangleF reDrawRect = new RectangleF(
									(float)(center.X - r),
									(float)(center.Y - r),
									(float)(r * 2), (float)(r * 2));
							canvas.UpdateRect(reDrawRect);
						});
						canvas.UpdateRect();
						return;
					}
				} else if (this.SelectMode == SelectModeKind.Scale) {
					if (!savedDragPoint.Equals(movePoint)) {
						// The matrix from before the move is built while savedDragPoint still
						// holds the previous point, with Shift snapping as it was painted. The
						// matrix after the move is built from the new point.
						Matrix beforeMatrix = getModeScaleMouseVolume(canvas, true);
						savedDragPoint = movePoint;
						Matrix afterMatrix = getModeScaleMouseVolume(canvas, true);
						// Handles are invalidated after savedDragPoint moves, then each selected
						// outline is invalidated under both the old and the new preview matrix.
						this.elementControllerProcess(canvas, updateElementControllerRegion);
						List<AcDrawElement> drawElements = canvas.DrawElements;
						foreach (var item in drawElements) {
							if (item.IsSelected) {
								Region newRegion = item.GetRegion();
								Region pastRegion = item.GetRegion();
								newRegion.Transform(afterMatrix);
								newRegion.Transform(canvas.GetWorldMatrix());
								canvas.UpdateRect(newRegion);
								pastRegion.Transform(beforeMatrix);
								pastRegion.Transform(canvas.GetWorldMatrix());
								canvas.UpdateRect(pastRegion);
							}
						}
						canvas.UpdateRect();
						return;
					}
				} else if (this.SelectMode == SelectModeKind.Shear) {
					if (!savedDragPoint.Equals(movePoint)) {
						// Three states are invalidated for shear: the previous point without Shift
						// snapping, the previous point with snapping, and the new point with
						// snapping, so whichever preview was painted last gets erased.
						Matrix beforeMatrix = getModeShearMouseVolume(canvas, false);
						Matrix pastMatrix = getModeShearMouseVolume(canvas, true);
						savedDragPoint = movePoint;
						Matrix afterMatrix = getModeShearMouseVolume(canvas, true);
						this.elementControllerProcess(canvas, updateElementControllerRegion);
						List<AcDrawElement> drawElements = canvas.DrawElements;
						foreach (var item in drawElements) {
							if (item.IsSelected) {
								Region newRegion = item.GetRegion();
								Region pastRegion = item.GetRegion();
								Region editRegion = item.GetRegion();
								editRegion.Transform(beforeMatrix);
								editRegion.Transform(canvas.GetWorldMatrix());
								canvas.UpdateRect(editRegion);
								pastRegion.Transform(pastMatrix);
								pastRegion.Transform(canvas.GetWorldMatrix());
								canvas.UpdateRect(pastRegion);
								newRegion.Transform(afterMatrix);
								newRegion.Transform(canvas.GetWorldMatrix());
								canvas.UpdateRect(newRegion);
							}
						}
						canvas.UpdateRect();
					}
				}
			}
		}

		/// <summary>
		/// onMouseMoveの選択矩形モード枝葉。
		/// </summary>
		/// <param name="mouseLocation">マウスの動いた移動先の、キャンバス上の位置情報。</param>
		protected virtual void mouseMoveModeRect(AcGeneralCanvas canvas, Ac2DVector mouseLocation) {
			// 以前の矩形作成が残っているか判定して、残っていたなら以前の矩形を再描画
			Rectangle oldRect = dragRect;
			// getDraggingRectangle builds the screen rectangle from the mouse location; the old
			// and new rectangles are invalidated together so a shrinking rectangle is erased.
			dragRect = this.getDraggingRectangle(canvas, mouseLocation);
			Rectangle targetRect;
			// An empty old rectangle, as left by MouseUp resetting dragRect, is kept out of the
			// union because Rectangle.Union would stretch the result to include its location.
			if (oldRect.Size.IsEmpty) {
				targetRect = dragRect; // oldRect is empty.
			} else {
				targetRect = Rectangle.Union(oldRect, dragRect);
			}
			canvas.UpdateRect(targetRect);

			// 各図形の矩形選択をして、図形が矩形選択内にあるなら選択されるように実装。
			List<AcDrawElement> drawElements = canvas.DrawElements;
			Matrix worldMatrix = canvas.GetWorldMatrix();
			this.elementControllerProcess(canvas, this.updateElementControllerRegion);
			this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
			// One Graphics object serves every GetBounds call in the loop and is disposed right
			// after it.
			Graphics tempGrfx = canvas.CreateGraphics();
			drawElements.ForEach(de => {
				Region region = de.GetRegion();
				region.Transform(worldMatrix);
				RectangleF bounds = region.GetBounds(tempGrfx);

				// The bounds test is a quick reject; Region.IsVisible with a rectangle then
				// accepts an element when any part of its region meets the rectangle, so touching
				// is enough and full enclosure is not required.
				if (de.IsSelectable
						&& bounds.IntersectsWith(dragRect)
						&& region.IsVisible(this.dragRect)) {
					if (!de.IsSelected) {
						de.Select(true);
						canvas.UpdateRect(bounds);
					}
				} else {
					// Every element failing the test is deselected, including ones selected before
					// the drag, so the selection mirrors the current rectangle on each move.
					if (de.IsSelected) {
						de.Select(false);
						canvas.UpdateRect(bounds);
					}
				}
			});
			tempGrfx.Dispose();
			// Handles are invalidated both before and after the loop because selection changes
			// move the frame.
			this.elementControllerProcess(canvas, this.updateElementControllerRegion);
			this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
			canvas.UpdateRect();

			return;
		}

		/// <summary>
		/// VC#でのマウスアクションメソッド＝マウスが押されているのを解除した時のアクションをするメソッドです。
		/// </summary>
		/// <param name="sender">イベント発生オブジェクトを指定します。</param>
		/// <param name="e">イベントに含まれる必要な情報を含む引数を指定します。</param>
		public override void MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			AcGeneralCanvas canvas = sender as AcGeneralCanvas;
			if (canvas == null) return;
			// In Rect mode the selection was already updated during the drag; only the rubber band
			// is erased here, and dragRect goes back to empty for the next drag.
			if (this.SelectMode == SelectModeKind.Rect) {
				if (!this.dragRect.Size.IsEmpty) {
					canvas.UpdateRect(dragRect);
					canvas.UpdateRect();
					this.dragRect = new Rectangle();
				}
			} else if (this.SelectMode == SelectModeKind.Move) {
				Action<AcDrawElement> resetElementProc = null;
				Action<AcDrawElement> mouseMoveProc = null;
				// The move amount is the rounded logical offset of the last drag point from the
				// press point. CAN_MOVE_QUALITY acts as a dead zone on it: an offset of (2, 1)
				// only repaints, while (3, 0) moves the elements.
				Point mouseMoveVolume = this.getModeMoveMouseVolume(canvas);
				// 動かす限界以外では、全オブジェクトのマトリックスを更新
				if (Math.Abs(mouseMoveVolume.X) >= CAN_MOVE_QUALITY
						|| Math.Abs(mouseMoveVolume.Y) >= CAN_MOVE_QUALITY) {
					List<AcDrawElement> drawElements = canvas.DrawElements;
					if (resetElementProc == null) {
						resetElementProc = de => {
							if (de.IsMovable && de.IsSelected) {
								this.elementControllerProcess(canvas, this.updateElementControllerRegion);
								this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
								Matrix elementMatrix = new Matrix();
								elementMatrix.Translate((float)mouseMoveVolume.X, (float)mouseMoveVolume.Y);
								// Each selected movable element receives a translation matrix;
								// handles are invalidated before and after so both the old and the
								// new frame repaint.
								canvas.TransformLeftMultiply(de, elementMatrix, false);
								this.elementControllerProcess(canvas, this.updateElementControllerRegion);
								this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
							}
						};
					}
					drawElements.ForEach(resetElementProc);
				} else {
					// 規定のピクセル数以上動いていないなら再描画のみ
					List<AcDrawElement> drawElements = canvas.DrawElements;
					if (mouseMoveProc == null) {
						mouseMoveProc = de => {
							if (de.IsMovable && de.IsSelected) {
								// Below the threshold nothing moves; the element's own area and
								// the offset spot where the preview was drawn are invalidated to
								// erase the preview.
								canvas.UpdateRect(de);
								Region bounds = de.GetRegion();
								bounds.Translate(mouseMoveVolume.X, mouseMoveVolume.Y);
								canvas.UpdateRect(bounds);
							}
						};
					}
					drawElements.ForEach(mouseMoveProc);
				}
				canvas.UpdateRect();
				// savedDragPoint is reset to a default vector for the next gesture.
				this.savedDragPoint = new Ac2DVector();
			} else if (this.SelectMode == SelectModeKind.Rotate) {
				// The matrix is built once before the loop from the current frame, so every
				// selected element gets the same rotation even if applying it to one element
				// changes the frame.
				Matrix ringMatrix = getModeRotateMouseVolume(canvas, true);
				List<AcDrawElement> drawElements = canvas.DrawElements;
				foreach (var item in drawElements) {
					if (item.IsSelected) {
						this.elementControllerProcess(canvas, this.updateElementControllerRegion);
						this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
						canvas.TransformLeftMultiply(item, ringMatrix, false);
						this.elementControllerProcess(canvas, this.updateElementControllerRegion);
						this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
					}
				}
				canvas.UpdateRect();
				this.savedDragPoint = new Ac2DVector();
			} else if (this.SelectMode == SelectModeKind.Scale) {
				// Same pattern as rotation: one scale matrix, Shift snapping included, applied to
				// each selected element with handles invalidated around it.
				Matrix scaleMatrix = getModeScaleMouseVolume(canvas, true);
				List<AcDrawElement> drawElements = canvas.DrawElements;
				foreach (var item in drawElements) {
					if (item.IsSelected) {
						this.elementControllerProcess(canvas, this.updateElementControllerRegion);
						this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
						canvas.TransformLeftMultiply(item, scaleMatrix, false);
						this.elementControllerProcess(canvas, this.updateElementControllerRegion);
						this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
					}
				}
				canvas.UpdateRect();
				this.savedDragPoint = new Ac2DVector();
			} else if (this.SelectMode == SelectModeKind.Shear) {
				// Shear follows the same pattern, with Shift snapping to 15 degree steps.
				Matrix shearMatrix = getModeShearMouseVolume(canvas, true);
				List<AcDrawElement> drawElements = canvas.DrawElements;
				foreach (var item in drawElements) {
					if (item.IsSelected) {
						this.elementControllerProcess(canvas, this.updateElementControllerRegion);
						this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
						canvas.TransformLeftMultiply(item, shearMatrix, false);
						this.elementControllerProcess(canvas, this.updateElementControllerRegion);
						this.elementControllerProcess(canvas, this.updateElementControllerFrameRegion);
					}
				}
				canvas.UpdateRect();
				this.savedDragPoint = new Ac2DVector();
			}
			// Every gesture ends in Simple, which re-enables handle hits and the hover tint; the
			// base handler runs last.
			this.SelectMode = SelectModeKind.Simple;
			base.MouseUp(sender, e);
		}

		/// <summary>
		/// マウス操作によってオブジェクトを変形するときに、点線などで表す整形用メソッドです。
		/// </summary>
		/// <param name="sender">イベント発生オブジェクトを指定します。</param>
		/// <param name="e">Paintイベントに含まれる必要な情報を含む引数を指定します。</param>
		public override void ToolDraw(object sender, System.Windows.Forms.PaintEventArgs e) {
			AcGeneralCanvas canvas = sender as AcGeneralCanvas;
			if (canvas == null) return;
			Graphics grfx = e.Graphics;
			List<AcDrawElement> drawElements = canvas.DrawElements;

			// The rubber band is in screen pixels, so the graphics transform is set to identity
			// for drawing and restored afterwards.
			if (this.SelectMode == SelectModeKind.Rect) {
				Pen framePen = new Pen(canvas.SelectFrameColor);
				Brush frameBrush = new SolidBrush(canvas.SelectFrameFillColor);
				Rectangle drawnRect = this.dragRect;
				// DrawRectangle covers width + 1 pixels, so shrinking by one keeps the outline
				// inside dragRect, which is the area that gets invalidated.
				drawnRect.Width -= 1;
				drawnRect.Height -= 1;
				// まず現スクリーン上の座標を、倍率を無視した座標に変更する。Matrixをいったん初期化し、矩形描画しまた元の状態に戻す。
				Matrix tmp = grfx.Transform;
				grfx.Transform = new Matrix();
				grfx.DrawRectangle(framePen, drawnRect);
				grfx.FillRectangle(frameBrush, drawnRect);
				grfx.Transform = tmp;
			} else if (this.SelectMode == SelectModeKind.Move) {
				// The Move, Rotate, Scale and Shear branches paint a preview of each selected
				// element through TransformingPaint with the same matrix MouseUp applies; only
				// Move also requires IsMovable, as MouseUp does.
				Point mouseMoveVolume = this.getModeMoveMouseVolume(canvas);
				Matrix matrix = new Matrix();
				matrix.Translate(mouseMoveVolume.X, mouseMoveVolume.Y);
				drawElements.ForEach(de => {
					if (de.IsMovable && de.IsSelected) {
						de.TransformingPaint(grfx, matrix);
					}
				});
			} else if (this.SelectMode == SelectModeKind.Rotate) {
				Matrix modeMatrix = this.getModeRotateMouseVolume(canvas, true);
				drawElements.ForEach(de => {
					if (de.IsSelected) {
						de.TransformingPaint(grfx, modeMatrix);
					}
				});
			} else if (this.SelectMode == SelectModeKind.Scale) {
				Matrix modeMatrix = getModeScaleMouseVolume(canvas, true);
				drawElements.ForEach(de => {
					if (de.IsSelected) {
						de.TransformingPaint(grfx, modeMatrix);
					}
				});
			} else if (this.SelectMode == SelectModeKind.Shear) {
				Matrix modeMatrix = getModeShearMouseVolume(canvas, true);
				drawElements.ForEach(de => {
					if (de.IsSelected) {
						de.TransformingPaint(grfx, modeMatrix);
					}
				});
			}

			// このメソッド最後の描画：コントローラーの再描画
			if (canvas.HasTransformController) drawController(canvas, grfx);
		}

		/// <summary>
		/// 変形コントローラーを実際に描画する処理です。
		/// </summary>
		/// <param name="canvas">図形の表示・編集に使うキャンバスを指定します。</param>
		/// <param name="grfx">描画を行うための図形描画オブジェクトを指定します。</param>
		protected virtual void drawController(AcGeneralCanvas canvas, Graphics grfx) {
			// Handles are drawn around the frame from elementControllerProcess, so nothing is
			// drawn when the selection is empty.
			this.elementControllerProcess(canvas, (canvasLocal, pt, element) => {
				if (pt.Length < (int)ControllerKind.AllCount) return;

				// バックアップの作成：変形コントローラーは、図形に設定された描画方式に引きずられないのが特徴です。
				Matrix tmp = grfx.Transform; // save latest.

				// コントローラーの色判定
				Color[] frontColors = new Color[] { canvas.TransformControllerColorTopLeft,
					canvas.TransformControllerColorTopCenter, canvas.TransformControllerColorTopRight,
					canvas.TransformControllerColorCenterLeft, Color.Black,
					canvas.TransformControllerColorCenterRight, canvas.TransformControllerColorBottomLeft,
					canvas.TransformControllerColorBottomCenter, canvas.TransformControllerColorBottomRight };
				// Both colour arrays are index-aligned with pt and ControllerKind; the centre
				// slots hold fixed black and white, and no handle glyph is drawn for them.
				Color[] backColors = new Color[] { canvas.TransformControllerBackgroundColorTopLeft,
					canvas.TransformControllerBackgroundColorTopCenter, canvas.TransformControllerBackgroundColorTopRight,
					canvas.TransformControllerBackgroundColorCenterLeft, Color.White,
					canvas.TransformControllerBackgroundColorCenterRight, canvas.TransformControllerBackgroundColorBottomLeft,
					canvas.TransformControllerBackgroundColorBottomCenter, canvas.TransformControllerBackgroundColorBottomRight };

				// frontColors配列長さ分のイテレータに渡す。
				for (int i = 0; i < frontColors.Length; i++) {
					RectangleF r = new RectangleF((float)pt[i].X - CONTROL_EDGE_SIZE / 2,
							(float)pt[i].Y - CONTROL_EDGE_SIZE / 2, CONTROL_EDGE_SIZE, CONTROL_EDGE_SIZE);
					Point mp = canvas.PointToClient(Control.MousePosition);
					/* ElementControllerの作用点とマウスの座標の足し引きでドラッグ量が決まるため、
					 * mousePositionは、PointFではなくPointを用いること。 */
					if (this.SelectMode == SelectModeKind.Simple && r.Contains(mp)) {
						// マウスが変形コントローラーの器具の上にあるなら
						// 色を半透明にして選択可能を見えやすくする
						frontColors[i] = Color.FromArgb(128, frontColors[i]);
						// A handle under the cursor while no gesture runs is drawn at half alpha,
						// using the same hit box as checkControllerClickedAndSetMode.
						backColors[i] = Color.FromArgb(128, backColors[i]);
					}
				}

				// 対象ゾーンの枠
				grfx.Transform = new Matrix();
				// The outline joins the corners in the order top-left, top-right, bottom-right,
				// bottom-left, so its edges do not cross even when the element matrix rotates or
				// shears the frame.
				using (Pen selectedFramePen = new Pen(canvas.SelectedItemFrameColor)) {
					grfx.DrawPolygon(selectedFramePen, new PointF[] {
						(PointF)pt[0], (PointF)pt[2], (PointF)pt[8], (PointF)pt[6], 
					});
				}

				// 回転コントローラーの描画
				int index = (int)ControllerKind.Rotate;
				// Handle points are already in screen space, so the transform is reset to identity
				// before the glyph is drawn.
				grfx.Transform = new Matrix();
				Pen framePen = new Pen(frontColors[index]);
				Brush frameBrush = new SolidBrush(frontColors[index]);
				Pen backgroundPen = new Pen(backColors[index]);
				Brush backgroundBrush = new SolidBrush(backColors[index]);
				PointF corePointF = (PointF)pt[index];

				// だ円形（半月）
				RectangleF ellipse = new RectangleF(corePointF.X - 4, corePointF.Y - 4, 1 * 10, 1 * 10);
				// 左上floatR（三角形）
				PointF[] floatR = new PointF[] { PointF.Add(corePointF, new Size(-1 * 4, 1 * 5)),
					PointF.Add(corePointF, new Size(-1 * 7, 1 * 1)), PointF.Add(corePointF, new Size(-1 * 1, 1 * 1)) };
				// 右下floatL（三角形）
				PointF[] floatL = new PointF[] { PointF.Add(corePointF, new Size(1 * 5, -1 * 4)),
					PointF.Add(corePointF, new Size(1 * 1, -1 * 7)), PointF.Add(corePointF, new Size(1 * 1, -1 * 1)) };
				// The glyph is rotated about its own handle point by the angle getAngleFrom gives
				// between (1, 1) and the vector from the handle to the frame centre.
				float rotateDegree = this.getAngleFrom(new Ac2DVector(1, 1), pt[(int)ControllerKind.Center] - pt[index], false);
				grfx.TranslateTransform((float)pt[index].X, (float)pt[index].Y);
				grfx.RotateTransform(rotateDegree);
				grfx.TranslateTransform((float)-pt[index].X, (float)-pt[index].Y);

				// Background strokes are drawn wider first and the foreground on top, which gives
				// the glyph an outline.
				backgroundPen.Width = 2;
				grfx.DrawArc(backgroundPen, ellipse, 180, 90);
				backgroundPen.Width = 1.5f;
				grfx.DrawPolygon(backgroundPen, floatR);
				grfx.DrawPolygon(backgroundPen, floatL);
				grfx.DrawArc(framePen, ellipse, 180, 90);
				grfx.FillPolygon(frameBrush, floatR);
				grfx.FillPolygon(frameBrush, floatL);
				backgroundPen.Width = 1;
				grfx.DrawEllipse(backgroundPen, new RectangleF(PointF.Add(corePointF, new Size(1, 1)),
						new SizeF(1 * 5, 1 * 5)));
				grfx.FillEllipse(frameBrush, new RectangleF(PointF.Add(corePointF, new Size(2, 2)),
						new SizeF(1 * 3, 1 * 3)));
				framePen.Dispose();
				frameBrush.Dispose();
				backgroundPen.Dispose();
				backgroundBrush.Dispose();

				// 拡大縮小コントローラーの描画
				this.drawScalingController(grfx, ControllerKind.BottomRightScale, pt, frontColors, backColors);
				this.drawScalingController(grfx, ControllerKind.TopRightScale, pt, frontColors, backColors);
				this.drawScalingController(grfx, ControllerKind.BottomLeftScale, pt, frontColors, backColors);
				this.drawScalingController(grfx, ControllerKind.HorizontalScale, pt, frontColors, backColors);
				this.drawScalingController(grfx, ControllerKind.VerticalScale, pt, frontColors, backColors);

				// 剪断メソッド：常に上か横のどちらか
				this.drawShearingController(grfx, ControllerKind.HorizontalShear, pt, frontColors, backColors);
				this.drawShearingController(grfx, ControllerKind.VerticalShear, pt, frontColors, backColors);

				// バックアップの復元。最終処理
				grfx.Transform = tmp;
			});
		}

		/// <summary>
		/// 拡大縮小用の変形コントローラーを描画する処理。
		/// </summary>
		/// <param name="grfx">描画用グラフィックオブジェクトを渡す。</param>
		private void drawScalingController(Graphics grfx, ControllerKind kind, Ac2DVector[] pt, Color[] colorFront, Color[] colorBack) {
			// Draws one of the five scale glyphs: two triangles around the handle point and a
			// small dot, rotated about the handle by the angle between (-1, -1) and the vector
			// toward the frame centre.
			int index = (int)kind;
			// Resetting to identity drops the rotation left by the previous glyph before this one
			// applies its own.
			grfx.Transform = new Matrix();
			Pen framePen = new Pen(colorFront[index]);
			Brush frameBrush = new SolidBrush(colorFront[index]);
			Pen backgroundPen = new Pen(colorBack[index]);
			Brush backgroundBrush = new SolidBrush(colorBack[index]);
			Ac2DVector baseV = pt[index];
			// 左上floatR（三角形）
			PointF[] floatR = new PointF[] { (PointF)(baseV + new Ac2DVector(-1, -1)),
					(PointF)(baseV + new Ac2DVector(1 * 5, -1 * 1)),
					(PointF)(baseV + new Ac2DVector(-1 * 1, 1 * 5)) };
			// 右下floatL（三角形）
			PointF[] floatL = new PointF[] { (PointF)(baseV + new Ac2DVector(1 * 5, 1 * 5)),
					(PointF)(baseV + new Ac2DVector(1 * 5, -1 * 1)),
					(PointF)(baseV + new Ac2DVector(-1 * 1, 1 * 5)) };

			float rotateDegree = this.getAngleFrom(new Ac2DVector(-1, -1), pt[(int)ControllerKind.Center] - pt[index], false);
			grfx.TranslateTransform((float)pt[index].X, (float)pt[index].Y);
			grfx.RotateTransform(rotateDegree);
			grfx.TranslateTransform((float)-pt[index].X, (float)-pt[index].Y);

			grfx.FillPolygon(frameBrush, floatR);
			grfx.FillPolygon(frameBrush, floatL);
			grfx.DrawPolygon(backgroundPen, floatR);
			grfx.DrawPolygon(backgroundPen, floatL);
			grfx.DrawEllipse(backgroundPen, new RectangleF((PointF)(baseV + new Ac2DVector(-1 * 6, -1 * 6)),
					new SizeF(1 * 5, 1 * 5)));
			grfx.FillEllipse(frameBrush, new RectangleF((PointF)(baseV + new Ac2DVector(-1 * 5, -1 * 5)),
					new SizeF(1 * 3, 1 * 3)));
		}

		/// <summary>
		/// 剪断用の変形コントローラーを描画する処理。
		/// </summary>
		/// <param name="grfx">描画用グラフィックオブジェクトを渡す。</param>
		private void drawShearingController(Graphics grfx, ControllerKind kind, Ac2DVector[] pt, Color[] colorFront, Color[] colorBack) {
			int index = (int)kind;
			grfx.Transform = new Matrix();
			Pen framePen = new Pen(colorFront[index]);
			Brush frameBrush = new SolidBrush(colorFront[index]);
			Pen backgroundPen = new Pen(colorBack[index]);
			Brush backgroundBrush = new SolidBrush(colorBack[index]);
			Ac2DVector baseV = pt[index];
			PointF[] floatL = new PointF[]{(PointF)(baseV + new Ac2DVector(-1 * 2, -1 * 4)),
					(PointF)(baseV + new Ac2DVector(-1 * 7, -1 * 4)),
					(PointF)(baseV + new Ac2DVector(-1 * 2, -1 * 7))};
			PointF[] floatR = new PointF[]{(PointF)(baseV + new Ac2DVector(1 * 2, -1 * 4)),
					(PointF)(baseV + new Ac2DVector(1 * 7, -1 * 4)),
					(PointF)(baseV + new Ac2DVector(1 * 2, -1 * 1))};
			// checkShearLeft is set when the angle between the vectors from the top-left and
			// top-right corners to the centre exceeds 180; it flips the reference direction used
			// for the arrow angle below.
			bool checkShearLeft = false;
			if (this.getAngleFrom(pt[(int)ControllerKind.Center] - pt[0], pt[(int)ControllerKind.Center] - pt[2], false) > 180) {
				checkShearLeft = true;
			}
			float rotateDegree = 0; // ShearX一種類のコントローラーに対して、
			// （左から右へのシープは左向き矢印を当てる、右から左へのシープは右向き矢印を当てるようにする）
			switch ((ControllerKind)index) {
				// Both shear handles measure their angle toward pt[0], the top-left corner, with
				// opposite reference directions.
				case ControllerKind.HorizontalShear:
					rotateDegree = this.getAngleFrom(new Ac2DVector(checkShearLeft
							? 1 : -1, 0), pt[0] - pt[index], false);
					break;
				case ControllerKind.VerticalShear:
					rotateDegree = this.getAngleFrom(new Ac2DVector(checkShearLeft
							? -1 : 1, 0), pt[0] - pt[index], false);
					break;
				default:
					break;
			}

			grfx.TranslateTransform((float)pt[index].X, (float)pt[index].Y);
			grfx.RotateTransform(rotateDegree);
			grfx.TranslateTransform((float)-pt[index].X, (float)-pt[index].Y);

			grfx.FillPolygon(frameBrush, floatL);
			grfx.FillPolygon(frameBrush, floatR);
			// A line joins the two arrowheads, and the background polyline traces both of them,
			// nudged one pixel outward, as an outline.
			grfx.DrawLine(framePen, floatL[1], floatR[1]);
			grfx.DrawLines(backgroundPen, new PointF[]{
					PointF.Add(floatL[1], new Size(-1, 1)),
					PointF.Add(floatL[2], new Size(1, -1)),
					PointF.Add(floatL[0], new Size(1, -1)),
					PointF.Add(floatR[1], new Size(1, -1)),
					PointF.Add(floatR[2], new Size(-1, 1)),
					PointF.Add(floatR[0], new Size(-1, 1)),
					PointF.Add(floatL[1], new Size(-1, 1))});
			grfx.DrawEllipse(backgroundPen, new RectangleF((PointF)(baseV + new Ac2DVector(-1 * 2.5, 2)),
					new SizeF(1 * 5, 1 * 5)));
			grfx.FillEllipse(frameBrush, new RectangleF((PointF)(baseV + new Ac2DVector(-1 * 1.5, 3)),
					new SizeF(1 * 3, 1 * 3)));
		}

		/// <summary>
		/// キャンバス上で最も前面にある図形の周り囲む、変形コントローラーのサイズアンド更新領域を定義します。
		/// </summary>
		/// <param name="canvas">図形の表示編集に用いるキャンバスを指定します。</param>
		/// <param name="controllerProc">処理を記述した匿名デリゲートを指定します。</param>
		protected virtual void elementControllerProcess(AcGeneralCanvas canvas,
				Action<AcGeneralCanvas, Ac2DVector[], AcDrawElement>controllerProc) {
			// Delivers the nine handle points of the current selection, in screen coordinates and
			// ControllerKind order, to controllerProc; with nothing selected the callback is not
			// called at all.
			List<AcDrawElement> drawElements = canvas.DrawElements;
			List<AcDrawElement> selectedDrawElements = drawElements.FindAll(element => {
				return element.IsSelected;
			});
			int sumSelectedElement = selectedDrawElements.Count();
			if (sumSelectedElement > 0) {
				if (sumSelectedElement == 1) {
					AcDrawElement element = selectedDrawElements[0];
					Graphics grfx = canvas.CreateGraphics();
					// For a single element, its local bounds from GetRegionProcess are used and
					// the element is passed to the callback, so the frame follows the element's
					// own rotation or shear.
					RectangleF bounds = element.GetRegionProcess().GetBounds(grfx);
					grfx.Dispose();
					// Points are laid out row by row: top-left, top-centre, top-right, then the
					// middle row with the centre at index 4, then the bottom row.
					Ac2DVector[] pt = new Ac2DVector[]{new Ac2DVector(bounds.Left, bounds.Top),
						new Ac2DVector(bounds.Left + bounds.Width / 2, bounds.Top),
						new Ac2DVector(bounds.Right, bounds.Top), new Ac2DVector(bounds.Left,
						bounds.Top + bounds.Height / 2), new Ac2DVector(bounds.Left + bounds.Width / 2,
						bounds.Top + bounds.Height / 2), new Ac2DVector(bounds.Right, bounds.Top
						+ bounds.Height / 2), new Ac2DVector(bounds.Left, bounds.Bottom),
						new Ac2DVector(bounds.Left + bounds.Width / 2, bounds.Bottom),
						new Ac2DVector(bounds.Right, bounds.Bottom)};

					// 図形のローカル座標上の矩形を、図形の変形行列とワールド行列で画面上の座標に変換する。
					Matrix matrix = canvas.GetWorldMatrix();
					// Matrix.Multiply prepends by default, so each point is mapped by the element
					// matrix first and by the world matrix second.
					matrix.Multiply(element.Matrix);
					Ac2DVector.TransformVectors(matrix, pt);
					controllerProc(canvas, pt, element);
				} else {
					/*
					 * もし処理対象が複数ある場合は、それらをひとまとめに囲む矩形を求め、
					 * このメソッドの引数となる匿名デリゲートに渡す。
					 */
					RectangleF? tempBounds = null;
					Graphics tempGrfx = canvas.CreateGraphics();
					foreach (var item in selectedDrawElements) {
						// For several elements, the bounds of their regions are united and only
						// the world matrix is applied, giving an axis-aligned frame; element is
						// passed as null, which the scale and shear builders treat as an identity
						// element matrix.
						RectangleF bounds = item.GetRegion().GetBounds(tempGrfx);
						if (!tempBounds.HasValue) {
							tempBounds = bounds;
						} else {
							tempBounds = RectangleF.Union(tempBounds.Value, bounds);
						}
					}
					tempGrfx.Dispose();
					if (tempBounds.HasValue) {
						RectangleF bounds = tempBounds.Value;
						Ac2DVector[] pt = new Ac2DVector[]{new Ac2DVector(bounds.Left, bounds.Top),
							new Ac2DVector(bounds.Left + bounds.Width / 2, bounds.Top),
							new Ac2DVector(bounds.Right, bounds.Top), new Ac2DVector(bounds.Left,
							bounds.Top + bounds.Height / 2), new Ac2DVector(bounds.Left + bounds.Width / 2,
							bounds.Top + bounds.Height / 2), new Ac2DVector(bounds.Right, bounds.Top
							+ bounds.Height / 2), new Ac2DVector(bounds.Left, bounds.Bottom),
							new Ac2DVector(bounds.Left + bounds.Width / 2, bounds.Bottom),
							new Ac2DVector(bounds.Right, bounds.Bottom)};
						Ac2DVector.TransformVectors(canvas.GetWorldMatrix(), pt);
						controllerProc(canvas, pt, null);
					}
				}
			}
		}

		/// <summary>
		/// 変形コントローラーを表示するときの各変形コントローラーの器具部分に対する部分再描画処理。
		/// </summary>
		/// <param name="canvas">図形の表示・編集に使うキャンバスを指定します。</param>
		/// <param name="pt">図形の表示を描画処理で再描画するためのオブジェクトを指定します。</param>
		/// <param name="element">現在変形しようとしている図形のデータを指定します。</param>
		protected virtual void updateElementControllerRegion(AcGeneralCanvas canvas, Ac2DVector[] pt, AcDrawElement element) {
			// Invalidates the hit box of each of the eight handles, skipping the centre, at the
			// same size the hit test uses.
			if (!canvas.HasTransformController) return;
			if (pt.Length < (int)ControllerKind.AllCount) return;
			for (int i = 0; i < (int)ControllerKind.AllCount; ++i) {
				if (i != (int)ControllerKind.Center) {
					RectangleF r = new RectangleF((float)pt[i].X - CONTROL_EDGE_SIZE / 2,
							(float)pt[i].Y - CONTROL_EDGE_SIZE / 2, CONTROL_EDGE_SIZE, CONTROL_EDGE_SIZE);
					canvas.UpdateRect(r);
				}
			}
		}

		/// <summary>
		/// 変形コントローラーを表示するときの四角枠部分に対する部分再描画処理。
		/// </summary>
		/// <param name="canvas">図形の表示・編集に使うキャンバスを指定します。</param>
		/// <param name="pt">図形の表示を描画処理で再描画するためのオブジェクトを指定します。</param>
		/// <param name="element">現在変形しようとしている図形のデータを指定します。</param>
		protected virtual void updateElementControllerFrameRegion(AcGeneralCanvas canvas, Ac2DVector[] pt, AcDrawElement element) {
			if (!canvas.HasTransformController) return;
			if (pt.Length < (int)ControllerKind.AllCount) return;
			// Example: corners spanning x from 10.4 to 50.6 give a left edge of 10 and a width of
			// round(40.2) + 1 = 41.
			double x1 = AcMathUtils.Min(pt[0].X, pt[2].X, pt[6].X, pt[8].X);
			double y1 = AcMathUtils.Min(pt[0].Y, pt[2].Y, pt[6].Y, pt[8].Y);
			double x2 = AcMathUtils.Max(pt[0].X, pt[2].X, pt[6].X, pt[8].X);
			double y2 = AcMathUtils.Max(pt[0].Y, pt[2].Y, pt[6].Y, pt[8].Y);
			// Invalidates the axis-aligned box around the four corners, which may be rotated,
			// rounded to whole pixels.
			// One is added so the right and bottom edge pixels of the frame are included.
			canvas.UpdateRect(new Rectangle((int)Math.Round(x1), (int)Math.Round(y1), (int)Math.Round(x2 - x1) + 1, (int)Math.Round(y2 - y1) + 1));
		}

		/// <summary>
		/// 移動モードのシーンで図形をドラッグ移動させた時の、移動量を返却する。
		/// </summary>
		/// <param name="canvas">図形の表示・編集に使うキャンバスを指定します。</param>
		/// <returns>移動量を座標（Point）型として返却します。</returns>
		protected virtual Point getModeMoveMouseVolume(AcGeneralCanvas canvas) {
			// The latest screen drag point is taken to logical space and the press point
			// subtracted; rounding turns a logical offset of (2.6, -0.4) into (3, 0).
			Ac2DVector sendMovePoint = canvas.GetInversedWorldMatrix() * savedDragPoint;
			return new Point((int)Math.Round(sendMovePoint.X - logicalDownPoint.X),
				(int)Math.Round(sendMovePoint.Y - logicalDownPoint.Y));
		}

		/// <summary>
		/// 回転モードのシーンで図形を回転させて、描画して良い所まで表示したときの、その変形の影響度（Matrix型）を返却する。
		/// </summary>
		/// <param name="canvas">図形の表示・編集に使うキャンバスを指定します。</param>
		/// <param name="isShiftKey">回転モードにおいて、shiftキー押下を用いるを判定する。</param>
		/// <returns>回転図形に実際に用いるマトリックス値を返却します。</returns>
		protected virtual Matrix getModeRotateMouseVolume(AcGeneralCanvas canvas, bool isShiftKey) {
			// Stays the identity when nothing is selected, since the callback then never runs.
			Matrix returnMatrix = new Matrix();
			float rotateDegree = 0;
			elementControllerProcess(canvas, (canvasLocal, pt, element) => {
				if (pt.Length < (int)ControllerKind.AllCount) return;
				// The angle is measured in logical space at the frame centre, from the press point
				// to the latest drag point.
				Ac2DVector afterLocation = canvas.GetInversedWorldMatrix() * savedDragPoint;
				Ac2DVector globalCenter = canvas.GetInversedWorldMatrix() * pt[(int)ControllerKind.Center];
				Ac2DVector v1 = logicalDownPoint - globalCenter;
				Ac2DVector v2 = afterLocation - globalCenter;
				rotateDegree = this.getAngleFrom(v1, v2, false);
				if (isShiftKey) {
					// Shift押下時は、回転角度を45°の倍数に丸める
					if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
						// 45 / 2 is 22 in integer math: 70 degrees has remainder 25, which is
						// above 22, and snaps up to 90, while 100 has remainder 10 and snaps down
						// to 90.
						int remainderOfRotateDegree = ((int)Math.Round(rotateDegree)) % 45;
						if (remainderOfRotateDegree > 45 / 2) {
							// 加算して超過した回転量は削ることで回転角度が増減する
							rotateDegree = (int)Math.Round(rotateDegree) - remainderOfRotateDegree + 45;
						} else {
							rotateDegree = (int)Math.Round(rotateDegree) - remainderOfRotateDegree;
						}
					}
				}
				// GDI+ Matrix methods prepend by default, so these three calls rotate about
				// globalCenter: the centre is moved to the origin, rotated, and moved back.
				returnMatrix.Translate((float)globalCenter.X, (float)globalCenter.Y);
				returnMatrix.Rotate(rotateDegree);
				returnMatrix.Translate((float)-globalCenter.X, (float)-globalCenter.Y);
			});
			return returnMatrix;
		}

		/// <summary>
		/// 拡大縮小モードのシーンで図形を変形させて、描画して良い所まで表示したときの、その変形の行列（Matrix型）を返却する。
		/// </summary>
		/// <param name="canvas">図形の表示・編集に使うキャンバスを指定します。</param>
		/// <param name="isShiftKey">拡大縮小モードにおいて、shiftキー押下を用いるを判定する。</param>
		/// <returns>拡大縮小図形に実際に用いるマトリックス値を返却します。</returns>
		protected virtual Matrix getModeScaleMouseVolume(AcGeneralCanvas canvas, bool isShiftKey) {
			Matrix returnMatrix = new Matrix();
			elementControllerProcess(canvas, (canvasLocal, pt, element) => {
				if (pt.Length < (int)ControllerKind.AllCount) return;
				// 記録用の初期位置を算出
				Ac2DVector center;
				bool isWidthNotScale = false;
				bool isHeightNotScale = false;
				// The anchor is the handle opposite the one pressed: bottom-right scales from
				// top-left, bottom-left from top-right, top-right from bottom-left, the right edge
				// from the left edge and the bottom edge from the top edge. Edge handles fix the
				// other axis at 1 and turn off Shift snapping.
				switch (clickedControllerKind) {
					case ControllerKind.BottomRightScale:
						center = pt[0];
						break;
					case ControllerKind.BottomLeftScale:
						center = pt[2];
						break;
					case ControllerKind.TopRightScale:
						center = pt[6];
						break;
					case ControllerKind.HorizontalScale:
						center = pt[3];
						isHeightNotScale = true;
						isShiftKey = false;
						break;
					case ControllerKind.VerticalScale:
						center = pt[1];
						isWidthNotScale = true;
						isShiftKey = false;
						break;
					default:
						center = pt[(int)ControllerKind.Center];
						break;
				}

				// 変形コントローラーに当たっているマウスを取得
				Ac2DVector locationFrom = canvas.GetInversedWorldMatrix() * savedDragPoint;
				Ac2DVector locationToPointF = canvas.GetInversedWorldMatrix() * center;
				// With several elements there is no element, so globalCenter comes from a default
				// Ac2DVector instead of the frame centre, and the element matrix is the identity.
				Ac2DVector globalCenter = canvas.GetInversedWorldMatrix() * (element == null
						? new Ac2DVector() : pt[(int)ControllerKind.Center]);

				// 元のマトリックス値を保持したうえで情報を獲得
				Matrix oldMatrix = element == null ? new Matrix() : element.Matrix;
				Matrix inverseMatrix = oldMatrix.Clone();
				inverseMatrix.Invert();
				Ac2DVector beforeRingLocation = inverseMatrix * this.logicalDownPoint;
				Ac2DVector afterRingLocationFrom = inverseMatrix * locationFrom;

				// もし拡大縮小のままマウスだけが動いたのであれば、拡大縮小
				Ac2DVector afterRingLocationTo = inverseMatrix * locationToPointF;

				Ac2DVector v1 = beforeRingLocation - afterRingLocationTo;
				Ac2DVector v2 = afterRingLocationFrom - afterRingLocationTo;
				// Each axis factor is the anchor-to-drag distance over the anchor-to-press
				// distance. Example: a press 100 units right of the anchor dragged to 150 gives
				// 1.5, and dragging past the anchor gives a negative factor that mirrors the
				// element.
				Ac2DVector unit = new Ac2DVector(isWidthNotScale ? 1 : v2.X / v1.X,
						isHeightNotScale ? 1 : v2.Y / v1.Y);
				float limited = 0.001f;
				// Factors closer to zero than 0.001 become +0.001, so the matrix keeps a nonzero
				// scale; the sign of such a tiny factor is not kept.
				if (Math.Abs(unit.X) < limited) unit.X = limited;
				if (Math.Abs(unit.Y) < limited) unit.Y = limited;
				if (isShiftKey) {
					// Shift押下時は、縦横を同じ倍率にする
					if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
						// Shift keeps each sign and uses the smaller magnitude on both axes: (1.5,
						// -0.8) becomes (0.8, -0.8).
						float uniformScale = (float)Math.Min(Math.Abs(unit.X), Math.Abs(unit.Y));
						unit.X = Math.Sign(unit.X) * uniformScale;
						unit.Y = Math.Sign(unit.Y) * uniformScale;
					}
				}

				// 中心座標を計算して、変形原点として指定できるようにする。
				PointF centerRegion = new PointF();
				// The scaling origin is the centre of the element's local bounds; with several
				// elements it stays at the default PointF, (0, 0).
				if (element != null) {
					Region bounds = element.GetRegionProcess();
					Graphics tempGrfx = canvas.CreateGraphics();
					RectangleF rectBounds = bounds.GetBounds(tempGrfx);
					tempGrfx.Dispose();
					centerRegion.X = rectBounds.Left + rectBounds.Width / 2;
					centerRegion.Y = rectBounds.Top + rectBounds.Height / 2;
				}
				// Because each call prepends, a point is processed bottom-up: shifted by
				// globalCenter minus the anchor, taken into element space by the inverse matrix,
				// scaled about centerRegion, returned by the element matrix and shifted back.
				returnMatrix.Translate((float)(locationToPointF.X - globalCenter.X), (float)(locationToPointF.Y - globalCenter.Y));
				returnMatrix.Multiply(oldMatrix);
				returnMatrix.Translate(centerRegion.X, centerRegion.Y);
				returnMatrix.Scale((float)unit.X, (float)unit.Y);
				returnMatrix.Translate(-centerRegion.X, -centerRegion.Y);
				returnMatrix.Multiply(inverseMatrix);
				returnMatrix.Translate((float)(globalCenter.X - locationToPointF.X), (float)(globalCenter.Y - locationToPointF.Y));
			});
			return returnMatrix;
		}

		/// <summary>
		/// 剪断モードのシーンで図形を変形させて、描画して良い所まで表示したときの、その変形の行列（Matrix型）を返却する。
		/// </summary>
		/// <param name="canvas">図形の表示・編集に使うキャンバスを指定します。</param>
		/// <param name="isShiftKey">剪断モードにおいて、shiftキー押下を用いるを判定する。</param>
		/// <returns>剪断変形図形に実際に用いるマトリックス値を返却します。</returns>
		protected virtual Matrix getModeShearMouseVolume(AcGeneralCanvas canvas, bool isShiftKey) {
			Matrix returnMatrix = new Matrix();
			elementControllerProcess(canvas, (canvasLocal, pt, element) => {
				if (pt.Length < (int)ControllerKind.AllCount) return;

				// 記録用の初期位置を算出
				Ac2DVector center;
				bool shearHorizontal = true;
				// The anchor is the opposite edge midpoint: the centre-left handle shears against
				// the right edge (pt[5]) along y, and the top-centre handle shears against the
				// bottom edge (pt[7]) along x.
				switch (clickedControllerKind) {
					case ControllerKind.VerticalShear:
						center = pt[5];
						shearHorizontal = true;
						break;
					case ControllerKind.HorizontalShear:
						center = pt[7];
						shearHorizontal = false;
						break;
					default:
						center = pt[(int)ControllerKind.Center];
						break;
				}

				// 変形コントローラーに当たっているマウスを取得
				Ac2DVector locationFrom = canvas.GetInversedWorldMatrix() * savedDragPoint;
				Ac2DVector locationToPointF = canvas.GetInversedWorldMatrix() * center;
				Ac2DVector globalCenter = canvas.GetInversedWorldMatrix() * (element == null
						? new Ac2DVector() : pt[(int)ControllerKind.Center]);

				// 元のマトリックス値を保持したうえで情報を獲得
				Matrix oldMatrix = element == null ? new Matrix() : element.Matrix;
				Matrix inverseMatrix = oldMatrix.Clone();
				inverseMatrix.Invert();
				Ac2DVector beforeRingLocation = inverseMatrix * this.logicalDownPoint;
				Ac2DVector afterRingLocationFrom = inverseMatrix * locationFrom;
				Ac2DVector afterRingLocationTo = inverseMatrix * locationToPointF;
				Ac2DVector v1 = beforeRingLocation - afterRingLocationTo;
				// v2 keeps the press coordinate on one axis and takes the drag coordinate on the
				// other, so only movement along the shear direction changes the angle between v1
				// and v2.
				Ac2DVector v2 = new Ac2DVector((shearHorizontal
						? beforeRingLocation.X : afterRingLocationFrom.X) - afterRingLocationTo.X,
						(shearHorizontal ? afterRingLocationFrom.Y : beforeRingLocation.Y) - afterRingLocationTo.Y);

				// もし剪断のままマウスだけが動いたのであれば、図形の剪断率が変わる
				float shearRadian = this.getAngleFrom(v1, v2, true);

				if (isShiftKey) {
					// Shift押下時は、剪断角度を15°の倍数に丸める
					if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
						// Snapping works in degrees, with 15 / 2 = 7 in integer math: 23 degrees
						// has remainder 8 and becomes 30, while 20 has remainder 5 and becomes 15.
						double nowDegree = shearRadian * (180 / Math.PI);
						int remainderOfShearDegree = ((int)Math.Round(nowDegree)) % 15;
						if (remainderOfShearDegree > 15 / 2) {
							// 加算で超過した回転量は削ることで回転角度が増減する
							nowDegree = ((int)Math.Round(nowDegree) - remainderOfShearDegree + 15);
						} else {
							nowDegree = ((int)Math.Round(nowDegree) - remainderOfShearDegree);
						}
						shearRadian = (float)(nowDegree * (Math.PI / 180));
					}
				}
				// Near plus or minus 90 degrees the tangent grows without bound, so the angle is
				// clamped to 75 degrees with the sign of its sine.
				if (Math.Abs(Math.Cos(shearRadian)) < 0.001f) {
					shearRadian = (float)(Math.Sign(Math.Sin(shearRadian)) * 75 * (Math.PI / 180));
				}
				float m = (float)Math.Tan(shearRadian);

				// 中心座標を計算して、変形原点として指定できるようにする。
				PointF centerRegion = new PointF();
				if (element != null) {
					Region bounds = element.GetRegionProcess();
					Graphics tempGrfx = canvas.CreateGraphics();
					RectangleF rectBounds = bounds.GetBounds(tempGrfx);
					tempGrfx.Dispose();
					centerRegion.X = rectBounds.Left + rectBounds.Width / 2;
					centerRegion.Y = rectBounds.Top + rectBounds.Height / 2;
				}
				returnMatrix.Translate((float)(locationToPointF.X - globalCenter.X), (float)(locationToPointF.Y - globalCenter.Y));
				returnMatrix.Multiply(oldMatrix);
				returnMatrix.Translate(centerRegion.X, centerRegion.Y);
				// The x shear uses -m and the y shear uses m; the surrounding calls compose
				// exactly as in the scale builder.
				returnMatrix.Shear(shearHorizontal ? 0 : -m, shearHorizontal ? m : 0);
				returnMatrix.Translate(-centerRegion.X, -centerRegion.Y);
				returnMatrix.Multiply(inverseMatrix);
				returnMatrix.Translate((float)(globalCenter.X - locationToPointF.X), (float)(globalCenter.Y - locationToPointF.Y));
			});
			return returnMatrix;
		}

		/// <summary>
		/// よく外部の図形データを動かしたいときに、ドラッグする際、スクリーン外にドラッグしたら自動スクロールさせたい場合に使うメソッド。
		/// </summary>
		/// <param name="mousePosition">マウスカーソルのクライアント座標を指定します。</param>
		/// <param name="sft">自動画面移動が行われるとき、はみ出し量を右シフトして移動量を求めるシフト数を指定します。
		/// 大きい整数が指定されるほど移動量は小さくなります。</param>
		/// <returns>スクロールが行われた場合はtrue。ならなかった場合はfalse。</returns>
		protected virtual bool processMouseDragScreenOutside(AcGeneralCanvas canvas, Point mousePosition, int sft) {
			Rectangle cRect = canvas.ClientRectangle;
			// A cursor inside the client area causes no scroll and returns false.
			if (cRect.Contains(mousePosition)) return false;

			// カーソル位置がクライアント領域の外にある場合
			Point p = mousePosition;
			// カーソル位置のはみ出し量から移動量を求める
			Point move = Point.Empty;
			if (p.X < canvas.ClientRectangle.Left) {
				// The overshoot is shifted right by sft with arithmetic shift: 40 pixels left of
				// the edge with sft 3 gives -40 >> 3 = -5, and 20 pixels past the right edge with
				// sft 2 gives 5.
				move.X = (p.X - canvas.ClientRectangle.Left) >> sft;
			} else if (p.X > canvas.ClientRectangle.Right) {
				move.X = (p.X - canvas.ClientRectangle.Right) >> sft;
			}
			if (p.Y < canvas.ClientRectangle.Top) {
				move.Y = (p.Y - canvas.ClientRectangle.Top) >> sft;
			} else if (p.Y > canvas.ClientRectangle.Bottom) {
				move.Y = (p.Y - canvas.ClientRectangle.Bottom) >> sft;
			}

			// AutoScrollPosition reads back as negative offsets but is set with positive ones, so
			// the current value is negated before the move is added.
			canvas.AutoScrollPosition = new Point(-canvas.AutoScrollPosition.X + move.X,
					-canvas.AutoScrollPosition.Y + move.Y);
			return true;
		}

		#endregion MouseProcess

	}
}
