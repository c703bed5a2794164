/*
 * Exercises AKToolDocument edits that go through its command processor: resizing the screen list
 * and reordering or deleting shortcut icons, each undone with a single Undo. It also checks the
 * required-field check, loading from a stream and the expiry editor of AKMeta.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using aktool;
using Xunit;

namespace Tests.aktool
{
    public class AKToolDocumentTests : ClearedProgramState
    {
        /// <summary>
        /// Builds lastPage + 1 screens numbered from 0, so NewDocument(3) gives pages 0 to 3.
        /// </summary>
        private static AKToolDocument NewDocument(int lastPage)
        {
            var doc = new AKToolDocument();
            doc.DocumentFilePath = Path.Combine(Path.GetTempPath(), "doc.akproj");
            // Screens take their properties from the open document.
            AKToolForm.Document = doc;
            for (int i = 0; i <= lastPage; ++i)
            {
                doc.Screens.Add(new AKScreen { PageNum = i });
            }
            doc.Shortcut = new AKShortcut();
            return doc;
        }

        [Fact]
        public void ScreenCountGrowsAndShrinksAndUndoRestoresTheSameScreens()
        {
            AKToolDocument doc = NewDocument(3);
            List<AKScreen> before = new List<AKScreen>(doc.Screens);
            doc.DefaultScreen = doc.Screens[3];
            doc.SelectItem(doc.Screens[3], false);

            // The argument is the last page number: 5 gives six screens, pages 0 to 5.
            doc.ChangeScreenNum(5);
            Assert.Equal(6, doc.Screens.Count);
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, doc.Screens.ConvertAll(s => s.PageNum));

            doc.CommandProcessor.Undo();
            // Undo first returns to four screens. Shrinking to last page 1 then removes pages 2
            // and 3, and page 3 held both the default and the current screen.
            doc.ChangeScreenNum(1);
            Assert.Equal(2, doc.Screens.Count);
            // The removed default and current screens fall back to page 1.
            Assert.Same(doc.Screens[1], doc.DefaultScreen);
            Assert.Same(doc.Screens[1], doc.CurrentScreen);

            doc.CommandProcessor.Undo();
            // The second Undo must bring back the original screen objects, as Assert.Same on the
            // default screen confirms.
            Assert.Equal(before, doc.Screens);
            Assert.Same(before[3], doc.DefaultScreen);
        }

        [Fact]
        public void ShortcutsMoveAndDeleteByIndexAndUndoPutsThemBack()
        {
            AKToolDocument doc = NewDocument(1);
            doc.PushBackShortcut("a.png");
            doc.PushBackShortcut("b.png");
            doc.PushBackShortcut("c.png");
            // Joins the first letter of each icon's file name in list order, so a, b, c reads abc.
            string Order()
            {
                string order = "";
                for (int i = 0; i < doc.Shortcut.ShortcutIconImagesCount; ++i)
                {
                    order += doc.Shortcut.GetShortcutIconImage(i).FileName.Substring(0, 1);
                }
                return order;
            }
            Assert.Equal("abc", Order());

            // IncrementShortcutIndex(0) moves the first icon one place later (abc to bac).
            // DecrementShortcutIndex(2) moves the third icon one place earlier (bac to bca).
            doc.IncrementShortcutIndex(0);
            Assert.Equal("bac", Order());
            doc.DecrementShortcutIndex(2);
            Assert.Equal("bca", Order());
            doc.CommandProcessor.Undo();
            Assert.Equal("bac", Order());

            doc.Shortcut.CurrentIndex = 1;
            // Deleting index 1 removes a from bac. Undo must restore both that icon's place and
            // CurrentIndex 1.
            doc.DeleteShortcut(1);
            Assert.Equal(2, doc.Shortcut.ShortcutIconImagesCount);
            doc.CommandProcessor.Undo();
            Assert.Equal("bac", Order());
            Assert.Equal(1, doc.Shortcut.CurrentIndex);
        }

        [Fact]
        public void RequiredCheckNamesAMissingContentIdAndEffect()
        {
            AKToolDocument doc = NewDocument(1);
            doc.MetaData = new AKMeta();
            // The empty content id and the screens without an effect both fail the check, and the
            // message names both.
            doc.MetaData.ContentId = new AKMeta.AcSimpleStringProperty("");
            string message;
            Assert.False(doc.RequiredCheck(out message));
            Assert.Contains("ContentId", message);
            Assert.Contains("Effect", message);
        }

        [Fact]
        public void LoadingReportsAProjectThatCannotBeReadWhole()
        {
            AKToolDocument doc = NewDocument(1);
            doc.MetaData = new AKMeta();
            using (var saved = new MemoryStream())
            {
                Assert.True(doc.SaveTo(saved));
                // A document saved with metadata reads back whole, so LoadFrom returns true.
                Assert.True(NewDocument(0).LoadFrom(new MemoryStream(saved.ToArray())));
            }
            // No metadata: reading stops part way.
            Assert.False(NewDocument(0).LoadFrom(new MemoryStream(Encoding.UTF8.GetBytes("<project><screen /></project>"))));
        }

        [Fact]
        public void TheExpiryEditorClosedWithoutAPickKeepsTheValue()
        {
            var editor = new AKMeta.MyDateTimeEditor();
            var date = new AKMeta.MyDateTime(new DateTime(2030, 3, 10, 23, 59, 59));
            var none = new AKMeta.MyDateTime();
            // Called with no context or provider, the editor returns the very instance it was
            // given, for a set date and an empty one alike.
            Assert.Same(date, editor.EditValue(null, null, date));
            Assert.Same(none, editor.EditValue(null, null, none));
        }
    }
}
