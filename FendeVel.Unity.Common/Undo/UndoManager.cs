/*
 * Moves each change between an undo stack and a redo stack as Undo and Redo run. After every
 * record, undo, redo or clear, it raises CanUndo and CanRedo and sets both commands' enabled
 * state, so bound buttons follow the stacks. isBusy is set only inside Run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using FendeVel.Unity.Common.Commands;

namespace FendeVel.Unity.Common.Undo
{
    /// <summary>
    /// The undo and redo stacks of an editor. An open <see cref="CompoundUndoable"/> on top of the undo stack
    /// takes the changes added after it until it ends.
    /// </summary>
    public class UndoManager : IUndoManager
    {
        private readonly Stack<IUndoable> undoStack = new Stack<IUndoable>();
        private readonly Stack<IUndoable> redoStack = new Stack<IUndoable>();
        private readonly AgentCommand2 undoCommand;
        private readonly AgentCommand2 redoCommand;
        private bool isBusy;

        public UndoManager()
        {
            // Both commands start disabled, matching the empty stacks.
            undoCommand = new AgentCommand2(Undo, false);
            redoCommand = new AgentCommand2(Redo, false);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool CanUndo
        {
            get { return !isBusy && undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return !isBusy && redoStack.Count > 0; }
        }

        public bool IsEnabled
        {
            get { return !isBusy; }
        }

        public AgentCommand2 UndoCommand
        {
            get { return undoCommand; }
        }

        public AgentCommand2 RedoCommand
        {
            get { return redoCommand; }
        }

        public void AddUndoable(IUndoable undoable)
        {
            if (undoable == null) throw new ArgumentNullException("undoable");
            // Returns before the redo stack is cleared, so the edits an undo makes don't erase
            // what can be redone.
            if (isBusy) return;
            var open = undoStack.Count > 0 ? undoStack.Peek() as CompoundUndoable : null;
            // The reference check keeps an open compound from being added into itself when it is
            // recorded again. E.g. record open compound C, then edit A: A goes into C. After C
            // ends, edit B is pushed on its own.
            if (open != null && open.IsOpen && !ReferenceEquals(open, undoable))
            {
                open.AddUndoable(undoable);
            }
            else
            {
                undoStack.Push(undoable);
            }
            // Any new change ends the redo history.
            redoStack.Clear();
            OnChanged();
        }

        public void Undo()
        {
            if (!CanUndo) return;
            // Popped before running, so the change is off the undo stack while it is undone.
            IUndoable undoable = undoStack.Pop();
            Run(undoable.Undo);
            // The undone change becomes the next one to redo.
            redoStack.Push(undoable);
            OnChanged();
        }

        public void Redo()
        {
            if (!CanRedo) return;
            IUndoable undoable = redoStack.Pop();
            Run(undoable.Redo);
            undoStack.Push(undoable);
            OnChanged();
        }

        public void Clear()
        {
            undoStack.Clear();
            redoStack.Clear();
            OnChanged();
        }

        private void Run(Action step)
        {
            isBusy = true;
            // IsEnabled is raised on entry and again in finally, so listeners see it come back
            // even when the step throws.
            OnPropertyChanged("IsEnabled");
            try
            {
                step();
            }
            finally
            {
                isBusy = false;
                OnPropertyChanged("IsEnabled");
            }
        }

        private void OnChanged()
        {
            OnPropertyChanged("CanUndo");
            OnPropertyChanged("CanRedo");
            // Both commands are set from the values just raised, so their enabled state matches
            // CanUndo and CanRedo.
            undoCommand.IsEnabled = CanUndo;
            redoCommand.IsEnabled = CanRedo;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
