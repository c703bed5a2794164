using System;
using System.Collections.Generic;

namespace aktool
{
    /// <summary>
    /// One operation on the document. An undoable command is recorded by the processor; a
    /// non-undoable one (such as a selection) only runs.
    /// </summary>
    public class AKCommand
    {
        public bool IsUndoable { get; private set; }
        public string Name { get; private set; }
        public Action DoProcess { get; set; }
        public Action UndoProcess { get; set; }

        public AKCommand(bool isUndoable, string name)
        {
            IsUndoable = isUndoable;
            Name = name;
        }
    }

    /// <summary>
    /// Runs commands and keeps the undo and redo steps. A step is a list of commands, so the
    /// commands submitted between BeginMultiCommands and EndMultiCommands undo together.
    /// </summary>
    public class AKCommandProcessor
    {
        protected class Step
        {
            public int Id;
            public List<AKCommand> Commands = new List<AKCommand>();
        }

        protected Stack<Step> undoSteps = new Stack<Step>();
        protected Stack<Step> redoSteps = new Stack<Step>();
        protected Step multiStep = null;
        protected int multiDepth = 0;
        protected int lastStepId = 0;
        protected int savedStepId = 0;

        /// <summary>
        /// Installed by the form to refresh the title and the enabled states.
        /// </summary>
        public Action UpdateCommandProcess { get; set; }

        public void Submit(AKCommand command)
        {
            if (command.DoProcess != null)
            {
                command.DoProcess();
            }
            if (command.IsUndoable)
            {
                if (multiStep != null)
                {
                    multiStep.Commands.Add(command);
                    return;
                }
                var step = new Step();
                step.Commands.Add(command);
                pushStep(step);
            }
            // The views follow every command, a selection too.
            UpdateCommand();
        }

        public void BeginMultiCommands()
        {
            if (multiDepth++ == 0)
            {
                multiStep = new Step();
            }
        }

        public void EndMultiCommands()
        {
            if (multiDepth == 0 || --multiDepth > 0) return;

            var step = multiStep;
            multiStep = null;
            if (step.Commands.Count > 0)
            {
                pushStep(step);
            }
            UpdateCommand();
        }

        public bool CanUndo()
        {
            return undoSteps.Count > 0;
        }

        public bool CanRedo()
        {
            return redoSteps.Count > 0;
        }

        /// <summary>
        /// Undoes the commands of the last step in reverse order.
        /// </summary>
        public void Undo()
        {
            if (!CanUndo()) return;
            var step = undoSteps.Pop();
            for (int i = step.Commands.Count - 1; i >= 0; --i)
            {
                if (step.Commands[i].UndoProcess != null)
                {
                    step.Commands[i].UndoProcess();
                }
            }
            redoSteps.Push(step);
            UpdateCommand();
        }

        public void Redo()
        {
            if (!CanRedo()) return;
            var step = redoSteps.Pop();
            step.Commands.ForEach(c =>
            {
                if (c.DoProcess != null)
                {
                    c.DoProcess();
                }
            });
            undoSteps.Push(step);
            UpdateCommand();
        }

        /// <summary>
        /// Called after a save: the document as it stands is the saved one.
        /// </summary>
        public void MarkDirty()
        {
            savedStepId = currentStepId();
        }

        /// <summary>
        /// True when undo, redo or a new step has moved away from the point of the last save.
        /// </summary>
        public bool IsModified()
        {
            return currentStepId() != savedStepId;
        }

        public void UpdateCommand()
        {
            if (UpdateCommandProcess != null)
            {
                UpdateCommandProcess();
            }
        }

        protected void pushStep(Step step)
        {
            step.Id = ++lastStepId;
            undoSteps.Push(step);
            redoSteps.Clear();
        }

        protected int currentStepId()
        {
            return undoSteps.Count > 0 ? undoSteps.Peek().Id : 0;
        }
    }
}
