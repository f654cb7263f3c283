// Stand-in for Prism 2's CompositeCommand: one command that runs every command registered with it.
// It can execute when it holds at least one command and every (active, if monitored) one can execute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Presentation.Commands
{
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> registeredCommands = new List<ICommand>();
        private readonly bool monitorCommandActivity;

        public CompositeCommand()
        {
        }

        public CompositeCommand(bool monitorCommandActivity)
        {
            this.monitorCommandActivity = monitorCommandActivity;
        }

        /// <summary>
        /// This plain event holds its handlers strongly, so a listener that is never removed stays
        /// alive. Prism's CompositeCommand keeps CanExecuteChanged handlers through weak
        /// references.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public IList<ICommand> RegisteredCommands
        {
            get
            {
                lock (registeredCommands)
                {
                    return registeredCommands.ToList();
                }
            }
        }

        public virtual void RegisterCommand(ICommand command)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (command == this) throw new ArgumentException("A composite command cannot register itself.");
            lock (registeredCommands)
            {
                if (registeredCommands.Contains(command))
                    throw new InvalidOperationException("The command is already registered.");
                registeredCommands.Add(command);
            }
            command.CanExecuteChanged += OnRegisteredCommandCanExecuteChanged;
            var activeAware = command as IActiveAware;
            if (monitorCommandActivity && activeAware != null)
                activeAware.IsActiveChanged += OnRegisteredCommandIsActiveChanged;
            OnCanExecuteChanged();
        }

        public virtual void UnregisterCommand(ICommand command)
        {
            bool removed;
            lock (registeredCommands)
            {
                removed = registeredCommands.Remove(command);
            }
            if (!removed) return;
            command.CanExecuteChanged -= OnRegisteredCommandCanExecuteChanged;
            var activeAware = command as IActiveAware;
            if (monitorCommandActivity && activeAware != null)
                activeAware.IsActiveChanged -= OnRegisteredCommandIsActiveChanged;
            OnCanExecuteChanged();
        }

        public virtual bool CanExecute(object parameter)
        {
            bool hasEnabledCommandsThatShouldBeExecuted = false;
            foreach (ICommand command in RegisteredCommands)
            {
                if (!ShouldExecute(command)) continue;
                if (!command.CanExecute(parameter)) return false;
                hasEnabledCommandsThatShouldBeExecuted = true;
            }
            return hasEnabledCommandsThatShouldBeExecuted;
        }

        public virtual void Execute(object parameter)
        {
            foreach (ICommand command in RegisteredCommands)
            {
                if (ShouldExecute(command)) command.Execute(parameter);
            }
        }

        protected virtual bool ShouldExecute(ICommand command)
        {
            var activeAware = command as IActiveAware;
            return !monitorCommandActivity || activeAware == null || activeAware.IsActive;
        }

        protected virtual void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnRegisteredCommandCanExecuteChanged(object sender, EventArgs e)
        {
            OnCanExecuteChanged();
        }

        private void OnRegisteredCommandIsActiveChanged(object sender, EventArgs e)
        {
            OnCanExecuteChanged();
        }
    }
}
