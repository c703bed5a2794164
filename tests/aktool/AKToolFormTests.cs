/*
 * Drives the main tool form and the new-project dialog through their controls. Each test then
 * checks what the action changed in the document and the undo steps it recorded. The tests share
 * the static form and document fields, which the base class clears before each test. NewProject
 * fills the document the form holds with three screens, metadata and app data. Answer starts a
 * timer that clicks a button on the newest open form, so a message box shown by the call under
 * test is answered while that call waits. The timer must be created before that call and disposed
 * after it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using aktool;
using Xunit;

namespace Tests.aktool
{
    /// <summary>
    /// Derives from ClearedProgramState so that a form or document left by an earlier test is never
    /// reused.
    /// </summary>
    public class AKToolFormTests : ClearedProgramState
    {
        /// <summary>
        /// Clicks the named button of the next message box the form shows, the last form opened.
        /// </summary>
        private static Timer Answer(string text)
        {
            // The tick repeats every 100 ms until a matching button is found, because the message
            // box only opens once the call under test is running.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The most recently opened form is taken to be the message box; the tick does
                // nothing while that form has no matching button.
                Form f = Application.OpenForms[Application.OpenForms.Count - 1];
                foreach (Control c in f.Controls)
                {
                    var b = c as Button;
                    // Mnemonic markers are removed first, so a caption such as "&Yes" matches
                    // "Yes".
                    if (b != null && b.Text.Replace("&", "") == text)
                    {
                        // The timer stops before clicking, so a later tick cannot click a button
                        // in some form opened afterwards.
                        timer.Stop();
                        b.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            // The caller disposes the returned timer, which also ends the polling when no button
            // was ever found.
            return timer;
        }

        private static AKToolDocument NewProject(string folder)
        {
            // Fills whatever document AKToolForm.Document holds when called; every test here calls
            // it only after creating a form.
            AKToolDocument doc = AKToolForm.Document;
            doc.DocumentFilePath = Path.Combine(folder, "p.akproj");
            // Three screens with page numbers 0, 1 and 2.
            for (int i = 0; i <= 2; ++i)
            {
                doc.Screens.Add(new AKScreen { PageNum = i });
            }
            doc.MetaData = new AKMeta();
            doc.App = new AKApp();
            return doc;
        }

        [Fact]
        public void ADroppedResourcePackageSetsTheMatchingItemsAsOneStep()
        {
            string root = Path.Combine(Path.GetTempPath(), "akform-respack");
            string pack = Path.Combine(root, "pack");
            Directory.CreateDirectory(pack);
            // One file exists for screen 2 and one for screen 0. The file for screen 7 has no
            // screen to match, and screen 1 gets no file.
            foreach (string name in new[] { "Thumbnail.png", "s2-Wallpaper.png", "s0-Effect.vui", "Alarmclock.png", "s7-Wallpaper.png" })
            {
                File.WriteAllText(Path.Combine(pack, name), "x");
            }
            using (var form = new AKToolForm())
            {
                AKToolDocument doc = NewProject(root);
                // The load asks a question in a message box, and the timer answers it with Yes.
                using (Answer("Yes"))
                {
                    form.LoadResourcePackage(pack);
                }
                Assert.Equal(Path.Combine(pack, "s2-Wallpaper.png"), doc.Screens[2].WallPaper.GetFullPath());
                Assert.Equal(Path.Combine(pack, "s0-Effect.vui"), doc.Screens[0].EffectVui.FilePath);
                Assert.Equal(Path.Combine(pack, "Thumbnail.png"), doc.MetaData.ThumbnailImage.GetFullPath());
                Assert.Equal(Path.Combine(pack, "Alarmclock.png"), doc.App.AppAlarmClockImage.GetFullPath());
                // Screen 1 had no file in the package, so its wallpaper does not point at an
                // existing file.
                Assert.False(File.Exists(doc.Screens[1].WallPaper.GetFullPath()));

                // A single undo reverts every item set by the load and leaves nothing more to
                // undo, so the whole load was recorded as one step.
                doc.CommandProcessor.Undo();
                Assert.False(doc.CommandProcessor.CanUndo());
                Assert.False(File.Exists(doc.Screens[2].WallPaper.GetFullPath()));
                Assert.False(File.Exists(doc.MetaData.ThumbnailImage.GetFullPath()));
            }
        }

        [Fact]
        public void TheNewProjectDialogRefusesAnExistingProjectAndANameThatIsNoFileName()
        {
            string root = Path.Combine(Path.GetTempPath(), "akform-new");
            Directory.CreateDirectory(Path.Combine(root, "p"));
            // An existing project "p" whose file content must survive the dialog.
            File.WriteAllText(Path.Combine(root, "p", "p.akproj"), "kept");
            using (var dialog = new AKNewDocumentForm())
            {
                // The screen counts the dialog offers.
                Assert.Equal(new[] { "1", "3", "5", "7" }, dialog.screenNumComboBox.Items.Cast<string>());
                dialog.documentFolderPathTextBox.Text = root;
                dialog.Show();
                var ok = Forms.Find<Button>(dialog, "okButton");
                // "p" collides with the existing project and "x/y" is not a valid file name. Each
                // shows a message box answered with OK, and the dialog result stays None.
                foreach (string name in new[] { "p", "x/y" })
                {
                    dialog.documentNameTextBox.Text = name;
                    using (Answer("OK"))
                    {
                        ok.PerformClick();
                    }
                    Assert.Equal(DialogResult.None, dialog.DialogResult);
                }
                dialog.documentNameTextBox.Text = "q";
                // A new, valid name is accepted without any message box.
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            // The refused name left the existing project file untouched.
            Assert.Equal("kept", File.ReadAllText(Path.Combine(root, "p", "p.akproj")));
        }

        [Fact]
        public void TheShortcutPanelActsOnTheHighlightedIcon()
        {
            string root = Path.Combine(Path.GetTempPath(), "akform-shortcut");
            // Two 72×72 images made by the package build tests' helper.
            string first = AKPackageBuildTests.Image(root, "first.png", 72, 72);
            string second = AKPackageBuildTests.Image(root, "second.png", 72, 72);
            using (var form = new AKToolForm())
            {
                form.Show();
                AKToolDocument doc = NewProject(root);
                doc.Shortcut = new AKShortcut();
                // Selecting the shortcut shows its icons as rows in the property grid.
                doc.SelectItem(doc.Shortcut, true);
                // As two images dropped on the grid add them.
                doc.PushBackShortcut(first);
                doc.PushBackShortcut(second);
                var grid = Forms.Find<PropertyGrid>(form, "propertyGrid");
                // The first added icon is highlighted at index 0, so moving it up is disabled.
                Assert.Equal("ShortcutIcon1", grid.SelectedGridItem.Label);
                Assert.Equal(0, doc.Shortcut.CurrentIndex);
                Assert.False(Forms.Find<Button>(form, "upShortcutButton").Enabled);

                Forms.Find<Button>(form, "downShortcutButton").PerformClick();
                // After the move down, the second image sits at index 0.
                Assert.Equal(second, doc.Shortcut.GetShortcutIconImage(0).GetFullPath());
                Forms.Find<Button>(form, "deleteShortcutButton").PerformClick();
                // One delete leaves only the first image, so moving down is disabled.
                Assert.Equal(first, doc.Shortcut.GetShortcutIconImage(0).GetFullPath());
                Assert.False(Forms.Find<Button>(form, "downShortcutButton").Enabled);
                Forms.Find<Button>(form, "deleteShortcutButton").PerformClick();
                Assert.Equal(0, doc.Shortcut.ShortcutIconImagesCount);
                // With no icons left, both delete and up are disabled.
                Assert.False(Forms.Find<Button>(form, "deleteShortcutButton").Enabled);
                Assert.False(Forms.Find<Button>(form, "upShortcutButton").Enabled);
            }
        }

        /// <summary>
        /// Selects the row as a click on it does, types the text into Mono's row editor and
        /// presses Return there.
        /// </summary>
        private static void TypeIntoRow(PropertyGrid grid, string label, string text)
        {
            grid.SelectedGridItem = Row(grid, label);
            // The members reached below are private fields and methods of the grid's internal view
            // and text box.
            const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
            object view = typeof(PropertyGrid).GetField("property_grid_view", hidden).GetValue(grid);
            object editor = view.GetType().GetField("grid_textbox", hidden).GetValue(view);
            // DeclaredOnly picks the Text property declared on the editor's own type, so a Text
            // property inherited under the same name does not make the lookup ambiguous.
            editor.GetType().GetProperty("Text", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).SetValue(editor, text, null);
            // Return goes through the view's dialog-key handling, which commits the text as a key
            // press would.
            view.GetType().GetMethod("ProcessDialogKey", hidden).Invoke(view, new object[] { Keys.Return });
        }

        /// <summary>
        /// The grid's row with the label, looked for from the root under any category.
        /// </summary>
        private static GridItem Row(PropertyGrid grid, string label)
        {
            // Climbing to the root lets a row be found under any category, whatever row is
            // currently selected; a grid with no selected item would fail here.
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            // First throws when no row carries the label.
            return Flatten(root.GridItems).First(item => item.Label == label);
        }

        private static IEnumerable<GridItem> Flatten(GridItemCollection items)
        {
            // Depth-first, pre-order: each item comes before its descendants.
            return items.Cast<GridItem>().SelectMany(item => new[] { item }.Concat(Flatten(item.GridItems)));
        }

        [Fact]
        public void EachEditOfARowCommittedWithReturnIsShownAndIsOneStep()
        {
            using (var form = new AKToolForm())
            {
                form.Show();
                AKToolDocument doc = NewProject(Path.Combine(Path.GetTempPath(), "akform-edit"));
                doc.SelectItem(doc.MetaData, true);
                var grid = Forms.Find<PropertyGrid>(form, "propertyGrid");
                foreach (string id in new[] { "T1", "T2" })
                {
                    // Each commit is checked both on the document and on the value the grid row
                    // now shows.
                    TypeIntoRow(grid, "ContentId", id);
                    Assert.Equal(id, doc.MetaData.ContentId.String);
                    Assert.Equal(id, ((AKMeta.AcSimpleStringProperty)Row(grid, "ContentId").Value).String);
                }
                // Two undos step back first to "T1" and then to the value the new metadata had
                // before any edit, so each Return produced exactly one step.
                doc.CommandProcessor.Undo();
                Assert.Equal("T1", doc.MetaData.ContentId.String);
                doc.CommandProcessor.Undo();
                Assert.Equal("123456", doc.MetaData.ContentId.String);
            }
        }

        [Fact]
        public void OutputFoldersExpandTheProjectFolderMacro()
        {
            string root = Path.Combine(Path.GetTempPath(), "akform-macro");
            using (var form = new AKToolForm())
            {
                NewProject(root);
                // The package folder is the project folder plus a backslash and "output", while
                // the archive folder defaults to the project folder itself.
                Assert.Equal(root + "\\output", form.OutputPackageFolderPath);
                Assert.Equal(root, form.OutputArchiveFolderPath);
                // The macro is replaced by the project folder wherever it appears in the string.
                form.OutputArchiveFolderPath = "/archive/$(projectfolder)/x";
                Assert.Equal("/archive/" + root + "/x", form.OutputArchiveFolderPath);
            }
        }

        [Fact]
        public void ClosingTheMainWindowDeletesTheTempFolder()
        {
            // A file inside a subfolder makes sure closing removes a folder that is not empty.
            string temp = AKToolForm.GetAppTempFolderPath("preview");
            Directory.CreateDirectory(temp);
            File.WriteAllText(Path.Combine(temp, "resource.xml"), "x");
            var form = new AKToolForm();
            form.Show();
            form.Close();
            // The check is on the path for an empty name, the folder that holds the "preview"
            // subfolder.
            Assert.False(Directory.Exists(AKToolForm.GetAppTempFolderPath(string.Empty)));
        }
    }
}
