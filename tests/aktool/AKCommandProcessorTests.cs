/*
 * Checks the undo history of AKToolDocument.CommandProcessor. Each ModifyPropertyParameter call
 * becomes an undoable step, BeginMultiCommands and EndMultiCommands fold several calls into one
 * step, and selection adds no step. SaveTo marks the current step as unmodified, so IsModified
 * reports a change after undoing past that step or after branching off it, even when the values
 * match.
 */
using System.Drawing;
using System.IO;
using aktool;
using Calrato.Japan.Windows.AcControls.CustomControls;
using Xunit;

namespace Tests.aktool
{
    public class AKCommandProcessorTests : ClearedProgramState
    {
        /// <summary>
        /// A new AKSetting starts with White as the normal colour and Red as the select colour, the
        /// values that undo returns to below.
        /// </summary>
        private static AKToolDocument NewDocument()
        {
            var doc = new AKToolDocument();
            doc.DocumentFilePath = Path.Combine(Path.GetTempPath(), "cmd.akproj");
            doc.Setting = new AKSetting();
            return doc;
        }

        private static void SetNormalColor(AKToolDocument doc, Color color)
        {
            AKSetting s = doc.Setting;
            // The setter writes FontColorNormal and the getter reads it. Undo restoring White
            // below shows the earlier value is kept and written back.
            doc.ModifyPropertyParameter(o => s.FontColorNormal = (AcColorProperty)o, () => s.FontColorNormal, new AcColorProperty(color), true);
        }

        [Fact]
        public void EditUndoRedoAndSaveFollowTheModifiedMark()
        {
            AKToolDocument doc = NewDocument();
            int updates = 0;
            // The last assertion expects this callback to have fired at least once during the
            // edits.
            doc.CommandProcessor.UpdateCommandProcess = () => updates++;
            Assert.False(doc.CommandProcessor.IsModified());

            SetNormalColor(doc, Color.Blue);
            Assert.Equal(Color.Blue, doc.Setting.FontColorNormal.Color);
            Assert.True(doc.CommandProcessor.IsModified());
            Assert.True(doc.CommandProcessor.CanUndo());
            Assert.False(doc.CommandProcessor.CanRedo());

            doc.CommandProcessor.Undo();
            Assert.Equal(Color.White, doc.Setting.FontColorNormal.Color);
            Assert.False(doc.CommandProcessor.IsModified());
            Assert.True(doc.CommandProcessor.CanRedo());

            doc.CommandProcessor.Redo();
            Assert.Equal(Color.Blue, doc.Setting.FontColorNormal.Color);
            Assert.True(doc.CommandProcessor.IsModified());

            // Saving to a throwaway MemoryStream is enough to move the saved point to the current
            // step.
            Assert.True(doc.SaveTo(new MemoryStream()));
            Assert.False(doc.CommandProcessor.IsModified());
            // Undo leaves the saved step and the document reads as modified. Redo returns to that
            // step and clears the mark again.
            doc.CommandProcessor.Undo();
            Assert.True(doc.CommandProcessor.IsModified());
            doc.CommandProcessor.Redo();
            Assert.False(doc.CommandProcessor.IsModified());
            Assert.True(updates > 0);
        }

        [Fact]
        public void CommandsBetweenBeginAndEndUndoAsOneStep()
        {
            AKToolDocument doc = NewDocument();
            AKSetting s = doc.Setting;
            doc.CommandProcessor.BeginMultiCommands();
            SetNormalColor(doc, Color.Blue);
            doc.ModifyPropertyParameter(o => s.FontColorSelect = (AcColorProperty)o, () => s.FontColorSelect, new AcColorProperty(Color.Green), true);
            doc.CommandProcessor.EndMultiCommands();

            // One Undo reverts both colours and empties the history, so the two edits were stored
            // as a single step.
            doc.CommandProcessor.Undo();
            Assert.Equal(Color.White, s.FontColorNormal.Color);
            Assert.Equal(Color.Red, s.FontColorSelect.Color);
            Assert.False(doc.CommandProcessor.CanUndo());

            doc.CommandProcessor.Redo();
            Assert.Equal(Color.Blue, s.FontColorNormal.Color);
            Assert.Equal(Color.Green, s.FontColorSelect.Color);

            // An empty group adds no step.
            doc.CommandProcessor.BeginMultiCommands();
            doc.CommandProcessor.EndMultiCommands();
            // The empty group adds nothing, so this Undo reverts the redone colour group and
            // leaves nothing more to undo.
            doc.CommandProcessor.Undo();
            Assert.False(doc.CommandProcessor.CanUndo());
        }

        [Fact]
        public void SelectionAddsNoStepAndLeavesTheDocumentUnmodified()
        {
            AKToolDocument doc = NewDocument();
            doc.SelectItem(doc.Setting, true);
            Assert.Same(doc.Setting, doc.SelectedObject);
            Assert.False(doc.CommandProcessor.CanUndo());
            Assert.False(doc.CommandProcessor.IsModified());
        }

        [Fact]
        public void ANewEditAfterUndoDropsRedoAndTheSavedPoint()
        {
            AKToolDocument doc = NewDocument();
            SetNormalColor(doc, Color.Blue);
            doc.SaveTo(new MemoryStream());
            doc.CommandProcessor.Undo();
            // Trace: Blue, save, undo back to White, Blue again. The new step replaces the undone
            // saved step and clears redo.
            SetNormalColor(doc, Color.Blue);
            Assert.False(doc.CommandProcessor.CanRedo());
            // Same colour as the saved one, but the saved step is gone, so it stays modified.
            Assert.True(doc.CommandProcessor.IsModified());
        }
    }
}
