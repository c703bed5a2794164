/*
 * Shows and edits a list of document objects in a property grid and keeps it in step with the
 * document: an observer registered at construction replaces the edited list whenever the document
 * signals a property grid update. Each value change and selection change is passed on to every
 * edited object, and value changes are wrapped in one multi-command of the document's command
 * processor. Row selection by index, the splitter and hit testing reach the grid's private view
 * object by reflection, with one branch for the .NET member names and another for Mono's. Drag
 * enter, drag over and drop share one dispatch routine and differ only in the actions they pass: a
 * single dropped path fills the image or file path property under the cursor, loads a project or
 * resource package, or adds a shortcut icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Calrato.Japan.Windows.AcControls;
using Calrato.Japan.Windows.AcControls.CustomControls;

namespace aktool {

	public class AKRuntimePropertyGrid : AcRuntimePropertyGrid {

		/// <summary>
		/// The view object read from PropertyGrid's private field in the constructor; it stays null
		/// when neither field name exists, and selection and hit testing then return without doing
		/// anything.
		/// </summary>
		protected object propertyGridView;
		/// <summary>
		/// Kept so that MoveSplitterTo can read the view field again on each call.
		/// </summary>
		protected FieldInfo gridViewFieldInfo;

		/// <summary>
		/// The objects the grid edits; value and selection changes are forwarded to each of them in
		/// list order.
		/// </summary>
		protected List<AKObjectBase> editObjects = new List<AKObjectBase>();
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<AKObjectBase> EditObjects {
			get { return editObjects; }
			// The grid is cleared before the new objects are attached, and it is refreshed only
			// when a list is given; assigning null leaves the grid cleared and skips the refresh.
			set {
				this.editObjects = value;
				this.Clear();
				if (this.editObjects != null) {
					this.editObjects.ForEach((eo) => {
						eo.SetPropertyGrid(this);
					});
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// The observer is registered before InitializeComponent runs and before the view is read;
		/// if no document exists yet, this constructor registers no observer, and the grid does not
		/// follow document updates.
		/// </summary>
		public AKRuntimePropertyGrid() {
			AKToolDocument doc = AKToolForm.Document;
			if (doc != null) {
				// アップデートの監視
				doc.AddUpdateObserver((sender, param, hint) => {
					// Only the PropertyGrid bit of param is tested, so a param that also carries
					// other flags still updates the grid.
					if ((param & AKToolDocument.UpdateViewParam.PropertyGrid) == AKToolDocument.UpdateViewParam.PropertyGrid) {
						if (hint is AKObjectBase) {		// どれか一つの要素(オブジェクト)のとき
							AKObjectBase obj = hint as AKObjectBase;
							// For a single object, IsOneCategory chooses an unsorted flat listing;
							// otherwise properties are shown by category.
							this.PropertySort = obj.IsOneCategory ? PropertySort.NoSort : PropertySort.Categorized;
							this.EditObjects = new List<AKObjectBase>() { obj };
						} else if (hint is System.Collections.IList) {		// 複数オブジェクト
							this.PropertySort = PropertySort.Categorized;
							System.Collections.IList objlist = hint as System.Collections.IList;
							// Elements that are not AKObjectBase are dropped; if none remain, the
							// empty list still clears the grid.
							List<AKObjectBase> editList = new List<AKObjectBase>();
							foreach (object o in objlist) {
								if (o is AKObjectBase) {
									editList.Add(o as AKObjectBase);
								}
							}
							this.EditObjects = editList;
						} else if (hint == null) {		// 何も選択されていない
							this.Clear();
							this.Refresh();
						}
						// Runs for every hint, including a hint of some other type that leaves the
						// grid contents unchanged.
						this.SelectGridItem(0);
					}
				});
			}

			this.InitializeComponent();

			this.AllowDrop = true;

			// The private "gridView" field of PropertyGrid is read by reflection; Mono names it
			// "property_grid_view". If both are absent, propertyGridView stays null, and selection
			// by index and hit testing do nothing.
			gridViewFieldInfo = typeof(PropertyGrid).GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic)
				?? typeof(PropertyGrid).GetField("property_grid_view", BindingFlags.Instance | BindingFlags.NonPublic);
			if (gridViewFieldInfo != null) {
				propertyGridView = gridViewFieldInfo.GetValue(this);
			}
		}

		/// <summary>
		/// On .NET the index points into the view's flat list of entries; on Mono it is turned into
		/// a y position inside the wanted row.
		/// </summary>
		public void SelectGridItem(int index) {
			if (propertyGridView == null) return;
			FieldInfo fi = propertyGridView.GetType().GetField("allGridEntries", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fi == null) {
				// Mono's view keeps no flat row list; its own hit test finds the row instead. A
				// rebuilt Mono grid has selected its first property without raising the event, so
				// the event is raised here when that row is the one asked for.
				GridItem item = getMonoGridItemAt(index * getMonoRowHeight() + 1);
				if (item == null) return;
				if (item == this.SelectedGridItem) {
					this.OnSelectedGridItemChanged(new SelectedGridItemChangedEventArgs(null, item));
				} else {
					this.SelectedGridItem = item;
				}
				return;
			}
			GridItemCollection gic = (GridItemCollection)fi.GetValue(propertyGridView);
			if (gic == null) return;
			this.SelectedGridItem = gic[index];
		}

		/// <summary>
		/// On .NET the private MoveSplitterTo takes the width in pixels. On Mono it becomes a
		/// fraction of the view's width: 120 on a 400-pixel view gives 0.3. A zero-width view is
		/// skipped so the division cannot be by zero.
		/// </summary>
		public void MoveSplitterTo(int width) {
			if (gridViewFieldInfo != null) {
				propertyGridView = gridViewFieldInfo.GetValue(this);
				MethodInfo mi = propertyGridView.GetType().GetMethod("MoveSplitterTo", BindingFlags.Instance | BindingFlags.NonPublic);
				if (mi != null) {
					mi.Invoke(propertyGridView, new object[] { width });
				} else {
					// Mono's view sets its splitter as a share of its width.
					PropertyInfo pi = propertyGridView.GetType().GetProperty("SplitterPercent", BindingFlags.Instance | BindingFlags.NonPublic);
					if (pi != null && ((Control)propertyGridView).Width > 0) {
						pi.SetValue(propertyGridView, (double)width / ((Control)propertyGridView).Width, null);
					}
				}
			}
		}

		/// <summary>
		/// Returns the label column width in pixels, read from the .NET field or from Mono's
		/// property; it returns 0 when both are absent.
		/// </summary>
		public int GetSplitterWidth() {
			FieldInfo fi = propertyGridView.GetType().GetField("labelWidth", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fi == null) {
				// Mono's view gives the splitter position as SplitterLocation.
				PropertyInfo pi = propertyGridView.GetType().GetProperty("SplitterLocation", BindingFlags.Instance | BindingFlags.NonPublic);
				return pi == null ? 0 : (int)pi.GetValue(propertyGridView, null);
			}
			return (int)fi.GetValue(propertyGridView);
		}

		/// <summary>
		/// The begin/end pair groups the changes made by every edited object into one
		/// multi-command. Without a document the method returns before calling base, so the
		/// PropertyValueChanged event is not raised.
		/// </summary>
		protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e) {
			AKToolDocument doc = AKToolForm.Document;
			if (doc == null) return;
			if (this.editObjects != null) {
				doc.CommandProcessor.BeginMultiCommands();
				this.editObjects.ForEach((eo) => {
					eo.OnPropertyGridValueChanged(e.ChangedItem, e.OldValue);
				});
				doc.CommandProcessor.EndMultiCommands();
			}
			this.Refresh();
			// Mono's refresh selects the first property again without raising an event, and its
			// view then hides that row's editor; the first row is selected again, as the update
			// observer left it, so that the next click on a row selects it for editing.
			this.SelectGridItem(0);
			base.OnPropertyValueChanged(e);
		}

		// 現在どのプロパティが選択されているかが変更されたとき
		protected override void OnSelectedGridItemChanged(SelectedGridItemChangedEventArgs e) {
			// As with value changes, no document means neither the forwarding nor the base call
			// happens.
			AKToolDocument doc = AKToolForm.Document;
			if (doc == null) return;
			if (this.editObjects != null) {
				this.editObjects.ForEach((eo) => {
					eo.OnPropertyGridSelectChanged(e.OldSelection, e.NewSelection);
				});
			}
			base.OnSelectedGridItemChanged(e);
		}

		/// <summary>
		/// Only file-drop data holding exactly one path goes on; otherwise no action runs and the
		/// drag effect is left as it was. An image property takes only image files. A file path
		/// property takes only a file whose extension matches its own, ignoring case, so "logo.PNG"
		/// matches ".png". Every other case, including a miss on both property kinds, goes to
		/// otherAction.
		/// </summary>
		protected void dragProcess(DragEventArgs drgevent, Action<GridItem, string, AcResourceImageProperty> resPropAction, Action<GridItem, string, AcFilePathProperty> filePathPropAction,Action<string> otherAction) {
			if (drgevent.Data.GetDataPresent(DataFormats.FileDrop)) {
				string[] data = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
				if (data.Length != 1) return;
				string data0 = data[0];
				// The event's X and Y are screen coordinates; getItemAtPoint converts them to the
				// view's client coordinates.
				GridItem hitGridItem = this.getItemAtPoint(new Point(drgevent.X, drgevent.Y));
				if (hitGridItem != null) {
					if (hitGridItem.Value is AcResourceImageProperty && AcUtils.IsImageFile(data0)) {
						resPropAction(hitGridItem, data0, hitGridItem.Value as AcResourceImageProperty);
						return;
					}
					if (hitGridItem.Value is AcFilePathProperty) {
						AcFilePathProperty prop = hitGridItem.Value as AcFilePathProperty;
						if (Path.GetExtension(data0).Equals(prop.FileExtension, StringComparison.OrdinalIgnoreCase)) {
							filePathPropAction(hitGridItem, data0, prop);
							return;
						}
					}
				}
				otherAction(data0);
			}
		}

		protected override void OnDragEnter(DragEventArgs drgevent) {
			// Drag enter accepts any matching property without checking whether it is read-only;
			// drag over then refines the effect as the cursor moves.
			this.dragProcess(drgevent, (gridItem, filePath, resProp) => {
				drgevent.Effect = DragDropEffects.All;
			}, (gridItem, filePath, filePathProp) => {
				drgevent.Effect = DragDropEffects.All;
			}, (filePath) => {
				// Other paths are accepted in three cases: a .akproj project, an existing
				// directory, or an image file while the first edited object is an AKShortcut with
				// fewer icons than SHORTCUT_MAX. Only the first edited object is checked.
				if (Path.GetExtension(filePath).Equals(".akproj", StringComparison.OrdinalIgnoreCase)) {
					drgevent.Effect = DragDropEffects.All;
				} else if (Directory.Exists(filePath)) {
					drgevent.Effect = DragDropEffects.All;
				} else if (this.editObjects.Count > 0 && this.editObjects[0] is AKShortcut
					 	&& AcUtils.IsImageFile(filePath)
					 	&& (this.editObjects[0] as AKShortcut).ShortcutIconImages.Count < AKToolForm.SHORTCUT_MAX) {
					drgevent.Effect = DragDropEffects.All;
				} else {
					drgevent.Effect = DragDropEffects.None;
				}
			});
		}

		protected override void OnDragOver(DragEventArgs drgevent) {
			this.dragProcess(drgevent, (gridItem, filePath, resProp) => {    // 通常のファイルがドラッグされたとき
				// Only a CustomPropertyDescriptor can mark a row read-only; rows with any other
				// descriptor accept the drop.
				CustomPropertyDescriptor cpd = gridItem.PropertyDescriptor as CustomPropertyDescriptor;
                if (cpd != null && cpd.IsReadOnly) {
                    drgevent.Effect = DragDropEffects.None;
                } else {
                    drgevent.Effect = DragDropEffects.All;
                }
			}, (gridItem, filePath, filePathProp) => {	// ファイルパスプロパティ
                CustomPropertyDescriptor cpd = gridItem.PropertyDescriptor as CustomPropertyDescriptor;
                if (cpd != null && cpd.IsReadOnly) {
                    drgevent.Effect = DragDropEffects.None;
                } else {
                    drgevent.Effect = DragDropEffects.All;
                }
			}, (filePath) => {		// その他ファイルや、リソースパッケージがドラッグされたとき
				if (Path.GetExtension(filePath).Equals(".akproj", StringComparison.OrdinalIgnoreCase)) {        // ドキュメントをロードする
					drgevent.Effect = DragDropEffects.All;
				} else if (Directory.Exists(filePath)) {	// リソースパッケージをロードする
					drgevent.Effect = DragDropEffects.All;
				} else if (this.editObjects.Count > 0 && this.editObjects[0] is AKShortcut			// ショートカットアイコンを追加する
					 && AcUtils.IsImageFile(filePath)
					 && (this.editObjects[0] as AKShortcut).ShortcutIconImages.Count < AKToolForm.SHORTCUT_MAX) {
					drgevent.Effect = DragDropEffects.All;
				} else {
					drgevent.Effect = DragDropEffects.None;
				}
			});
		}

		protected override void OnDragDrop(DragEventArgs drgevent) {
			this.dragProcess(drgevent, (gridItem, filePath, resProp) => {    // 通常のファイルがドラッグされたとき
				// The new value is assigned by the row's label, then the value-changed path is run
				// by hand, passing the previous property as the old value, so the edited objects
				// record the change inside one command group.
				this.SetObjectValue(gridItem.Label, new AcResourceImageProperty(
					Path.GetDirectoryName(filePath), Path.GetFileName(filePath)));
				this.OnPropertyValueChanged(new PropertyValueChangedEventArgs(gridItem, resProp));
			}, (gridItem, filePath, filePathProp) => {	// ファイルパスプロパティ
				// The new property takes its extension from the dropped file itself, which matched
				// the target's extension case-insensitively in dragProcess.
				this.SetObjectValue(gridItem.Label, new AcFilePathProperty(Path.GetExtension(filePath), filePath,
					global::aktool.Properties.Resources.VuiIconImage));
				this.OnPropertyValueChanged(new PropertyValueChangedEventArgs(gridItem, filePathProp));
			}, (filePath) => {		// その他ファイルや、リソースパッケージがドラッグされたとき
				if (Path.GetExtension(filePath).Equals(".akproj", StringComparison.OrdinalIgnoreCase)) {        // ドキュメントをロードする
					// A missing form or document just ignores the drop.
					if (AKToolForm.Form != null) AKToolForm.Form.LoadDocumentFile(filePath, true);
				} else if (Directory.Exists(filePath)) {	// リソースパッケージをロードする
					if (AKToolForm.Form != null) AKToolForm.Form.LoadResourcePackage(filePath);
				} else if (this.editObjects.Count > 0 && this.editObjects[0] is AKShortcut			// ショートカットアイコンを追加する
					 && AcUtils.IsImageFile(filePath)
					 && (this.editObjects[0] as AKShortcut).ShortcutIconImages.Count < AKToolForm.SHORTCUT_MAX) {
					if (AKToolForm.Document != null) AKToolForm.Document.PushBackShortcut(filePath);
				}
			});
		}

		// 普通のキーメッセージ兼コマンド
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {
			// Masking with KeyCode ignores modifiers, so F6 and Shift+F6 both land here; Shift,
			// read from ModifierKeys, moves focus backwards. Returning true stops the grid from
			// handling the key.
			if ((keyData & Keys.KeyCode) == Keys.F6) {
				if ((ModifierKeys & Keys.Shift) == Keys.Shift) {
					AKToolForm.Form.SelectNextControl(this, false, true, true, true);
				} else {
					AKToolForm.Form.SelectNextControl(this, true, true, true, true);
				}
				return true;
			}
			// Only a bare Delete matches; Shift+Delete and other combinations still go to the base
			// handler.
			if (keyData == System.Windows.Forms.Keys.Delete) {		// プロパティグリッドがDeleteキーを処理しないようにする
				return false;						
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		// 指定したポイントをヒットテストする
		protected GridItem getItemAtPoint(Point pt) {
			// Each reflected member that is missing or null makes the hit test return null instead
			// of a row.
			if (propertyGridView == null) {
				return null;
			}
			FieldInfo fi = propertyGridView.GetType().GetField("allGridEntries", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fi == null) {
				return getMonoGridItemAt(((Control)propertyGridView).PointToClient(pt).Y);
			}
			GridItemCollection gridItemCollection = (GridItemCollection)fi.GetValue(propertyGridView);
			if (gridItemCollection == null) {
				return null;
			}
			fi = propertyGridView.GetType().GetField("cachedRowHeight", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fi == null) {
				return null;
			}
			int cachedRowHeight = (int)fi.GetValue(propertyGridView);
			fi = propertyGridView.GetType().GetField("scrollBar", BindingFlags.Instance | BindingFlags.NonPublic);
			if (fi == null) {
				return null;
			}
			VScrollBar scrollBar = (VScrollBar)fi.GetValue(propertyGridView);
			if (scrollBar == null) {
				return null;
			}
			Point p = ((Control)propertyGridView).PointToClient(pt);
			// Converts the drop point, already relative to the view, to a row index; each row is
			// cachedRowHeight plus one pixel of grid line. Example: with a row height of 16, a
			// point 40 pixels below the view's top gives 40 / 17 = 2, the third visible row.
			int hitIndex = p.Y / (cachedRowHeight + 1);
			// The scroll bar value is added as a row offset: with the example above and a value of
			// 5, row 2 becomes entry 7 of the flat list.
			hitIndex += scrollBar.Value;
			// A point below the last row, such as the empty area at the bottom of the grid, yields
			// null.
			if (gridItemCollection.Count <= hitIndex) return null;
			return gridItemCollection[hitIndex];
		}

		// Mono's row height, in pixels without a grid line
		protected int getMonoRowHeight() {
			// Returns 0 when the field is absent; getMonoGridItemAt treats 0 as a failure and
			// returns null.
			FieldInfo fi = propertyGridView.GetType().GetField("row_height", BindingFlags.Instance | BindingFlags.NonPublic);
			return fi == null ? 0 : (int)fi.GetValue(propertyGridView);
		}

		// Mono's hit test: GetSelectedGridItem walks the expanded rows from the root, counting y
		// from the first row scrolled out of view.
		protected GridItem getMonoGridItemAt(int y) {
			Type viewType = propertyGridView.GetType();
			MethodInfo mi = viewType.GetMethod("GetSelectedGridItem", BindingFlags.Instance | BindingFlags.NonPublic);
			FieldInfo fi = viewType.GetField("vbar", BindingFlags.Instance | BindingFlags.NonPublic);
			PropertyInfo pi = viewType.GetProperty("RootGridItem", BindingFlags.Instance | BindingFlags.NonPublic);
			int rowHeight = getMonoRowHeight();
			if (mi == null || fi == null || pi == null || rowHeight == 0) return null;
			GridItem root = (GridItem)pi.GetValue(propertyGridView, null);
			if (root == null) return null;
			// The third argument is the starting y of the first row: with the scroll bar at 3 and
			// a row height of 16 it is -48, which places the first visible row at y 0.
			object[] args = { root.GridItems, y, -((ScrollBar)fi.GetValue(propertyGridView)).Value * rowHeight };
			return (GridItem)mi.Invoke(propertyGridView, args);
		}

		protected override void Dispose(bool disposing) {
			// The container is the one made in InitializeComponent.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Only the component container is created here; the grid's own setup comes from the base
		/// class.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
	}
}
