/*
 * Shows the document's editing categories as a list box and keeps the list's selection in step
 * with the document's selected object. The constructor registers an observer on the document that
 * rebuilds the items whenever an update carries the ItemSelector flag, then reselects the item
 * that matches the document's SelectedObject. Picking an item sends its Tag back to the document
 * through SelectItem. A selection with no tagged item refreshes only the screen selector view and
 * the command state instead. F6 and Shift+F6 move focus between controls on the main form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace aktool
{
    public partial class AKItemSelector : ListBox
    {
        #region 動作

        /// <summary>
        /// The observer is registered only if a document exists when the control is constructed; if
        /// it is null here, this control never fills its list.
        /// </summary>
        public AKItemSelector()
        {
            AKToolDocument doc = AKToolForm.Document;
            if (doc != null)
            {
                doc.AddUpdateObserver(delegate(object sender, AKToolDocument.UpdateViewParam param, object hint)
                {
                    // Returns unless the ItemSelector bit is set in param, so other view updates
                    // leave the list untouched.
                    if ((param & AKToolDocument.UpdateViewParam.ItemSelector) != AKToolDocument.UpdateViewParam.ItemSelector) { return; }
                    // The list is cleared before the document is checked, so a missing document
                    // leaves the list empty.
                    this.Items.Clear();

                    AKToolDocument document = AKToolForm.Document;
                    if (document == null) { return; }

                    if (document.MetaData != null) {
                        this.Items.Add(new AKSelectItem(Properties.Resources.MetaInformation, document.MetaData));
                    }

                    // The page-0 screen, setting, permission and menu are grouped in that order
                    // under one item whose Tag is the list itself. For example, with only a page-0
                    // screen and a menu, the Tag holds those two objects.
                    List<AKObjectBase> common = new List<AKObjectBase>();
                    AKScreen s = document.Screens.Find((screen) => screen.PageNum == 0);
                    if (s != null) { common.Add(s); }
                    if (document.Setting != null) { common.Add(document.Setting); }
                    if (document.Permission != null) { common.Add(document.Permission); }
                    if (document.Menu != null) { common.Add(document.Menu); }
                    if (common.Count > 0) {
                        this.Items.Add(new AKSelectItem(Properties.Resources.ScreenCommon, common));
                    }

                    // This item appears only when some screen has PageNum above 0, and it takes
                    // whatever CurrentScreen is at rebuild time.
                    if (document.Screens.Exists((screen) => screen.PageNum > 0))
                    {
                        this.Items.Add(new AKSelectItem(Properties.Resources.ScreenIndividual, document.CurrentScreen));
                    }

                    if (document.App != null) { this.Items.Add(new AKSelectItem(Properties.Resources.ApplicationIcon, document.App)); }
                    if (document.Shortcut != null) { this.Items.Add(new AKSelectItem(Properties.Resources.ShortcutIcon, document.Shortcut)); }
                    if (document.Other != null) { this.Items.Add(new AKSelectItem(Properties.Resources.Other, document.Other)); }

                    // Runs after every item is added, because it searches the new items for the
                    // one whose Tag matches the document's selection.
                    this.selectDocumentSelectedItem();

                    this.Refresh();
                });
            }



            // Runs after the observer is registered; it only creates the components container.
            InitializeComponent();
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            AKToolDocument document = AKToolForm.Document;
            if (document != null)
            {
                // The as-cast yields null when nothing is selected or the item is of another type,
                // which sends control to the else branch.
                AKSelectItem si = this.SelectedItem as AKSelectItem;
                if (si != null && si.Tag != null)
                {
                    document.SelectItem(si.Tag, false);
                }
                else
                {
                    // With no tagged item, only the screen selector view is updated and the
                    // command state is recalculated.
                    document.UpdateAllViews(null, AKToolDocument.UpdateViewParam.ScreenSelector, null);
                    document.CommandProcessor.UpdateCommand();
                }
            }
            base.OnSelectedValueChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // F6 is handled here and not passed to the base class. The call moves backward through
            // the tab order with Shift and forward without it, entering nested containers and
            // wrapping around.
            if (e.KeyCode == Keys.F6)
            {
                if (e.Shift)
                {
                    AKToolForm.Form.SelectNextControl(this, false, true, true, true);
                }
                else
                {
                    AKToolForm.Form.SelectNextControl(this, true, true, true, true);
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// 選択中のアイテムでフォーカスする
        /// </summary>
        protected void selectDocumentSelectedItem()
        {
            AKToolDocument document = AKToolForm.Document;
            if (document == null) { return; }

            // The first item whose Tag is the same reference as the selected object wins. If no
            // item matches, the selection is left unchanged, which after a rebuild means nothing
            // is selected.
            foreach (var item in this.Items)
            {
                var ssi = item as AKSelectItem;
                if (ssi != null && document.SelectedObject != null)
                {
                    if (ssi.Tag == document.SelectedObject)
                    {
                        this.SelectedItem = ssi;
                        break;
                    }
                    // 双方IList<AKObjectBase>だったら
                    else if(ssi.Tag is IList<AKObjectBase> && document.SelectedObject is IList<AKObjectBase>)
                    {
                        var il1 = ssi.Tag as IList<AKObjectBase>;
                        var il2 = document.SelectedObject as IList<AKObjectBase>;
                        // Lists are compared element by element by reference, so a freshly built
                        // common list can still match. For example, [screen0, menu] matches a
                        // different [screen0, menu] list instance, but [menu, screen0] does not,
                        // because order counts.
                        if (il1.Count == il2.Count)
                        {
                            bool isEqual = true;
                            for (int i = 0; i < il1.Count; i++)
                            {
                                if (il1[i] != il2[i])
                                {
                                    isEqual = false;
                                    break;
                                }
                            }

                            if (isEqual)
                            {
                                this.SelectedItem = ssi;
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region データ型定義

        /// <summary>
        /// Pairs the text shown in the list with the document object or object list it stands for.
        /// </summary>
        public class AKSelectItem
        {
            public string Text
            {
                get;
                set;
            }

            public object Tag
            {
                get;
                set;
            }

            public AKSelectItem(string text, object tag)
            {
                this.Text = text;
                this.Tag = tag;
            }

            /// <summary>
            /// ListBox shows an item through ToString, so only Text appears on screen.
            /// </summary>
            public override string ToString()
            {
                return this.Text;
            }
        }

        #endregion
    }
}
