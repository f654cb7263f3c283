/*
 * Base presentation model that binds one property item to a view: it holds the item, forwards the
 * item's IsEditable changes, and applies edits through the undo manager. Assigning Item unhooks
 * the previous item via PreSetItem, hooks the new one, and then calls InitPropertyItem, which
 * subclasses extend to add their own subscriptions. Edits go through PushUndoAndApply, which wraps
 * each change in a compound undo entry and reports failures to the error service and the log.
 */
using System;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using System.Windows;
using System.Windows.Threading;
using FendeVel.Unity.CustomizeEditors.Utils;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public abstract class PropertyItemViewPMBase<T> : IPropertyItemViewPM, IDisposable, INotifyPropertyChanged
        where T : IPropertyItem
    {
        /// <summary>
        /// The logger is named after this class's namespace.
        /// </summary>
        private static readonly FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private IQKBErrorService svcError;
        protected IUnityContainer unityContainer;
        protected IUndoManager mgrUndo;
        protected T item;
        /// <summary>
        /// Dispatcher of the thread that constructs the instance.
        /// </summary>
        protected Dispatcher uiDispatcher;

        public string Label { get; protected set; }

        public bool IsEditable
        {
            get { return item != null && item.IsEditable; }
        }

        public PropertyItemViewPMBase(IUnityContainer container)
        {
            this.unityContainer = container;
            this.mgrUndo = container.Resolve<IUndoManager>();
            this.uiDispatcher = Dispatcher.CurrentDispatcher;
            this.svcError = unityContainer.Resolve<IQKBErrorService>();
        }

        #region IPropertyItemViewPM Members

        /// <summary>
        /// Order matters: the old item is unhooked before the field is replaced, and
        /// InitPropertyItem runs last so subclasses see the new item. A value that is not a T makes
        /// the cast throw InvalidCastException.
        /// </summary>
        public IPropertyItem Item
        {
            set 
            {
                PreSetItem();
                this.item = (T)value;
                item.PropertyChanged += ItemPropertyChanged;
                FirePropertyChanged("IsEditable");
                InitPropertyItem();
            }
        }

        #endregion

        protected abstract void InitPropertyItem();

        protected virtual void PreSetItem()
        {
            if (item != null)
                item.PropertyChanged -= ItemPropertyChanged;
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "IsEditable":
                    FirePropertyChanged("IsEditable");
                    break;
            }
        }

        protected void PushUndoAndApply(IUndoable undo)
        {
            // With no undo manager, or a disabled one, the change is not applied at all.
            if (!IsUndoRedoAvailable)
                return;
            // The compound is added before the undoable and closed in finally, so the entry is
            // ended even when applying throws; an exception from Redo is shown and logged, not
            // rethrown.
            CompoundUndoable compounder = new CompoundUndoable("Undo", "Redo");
            mgrUndo.AddUndoable(compounder);
            mgrUndo.AddUndoable(undo);
            try
            {
                undo.Redo();
            }
            catch (Exception ex)
            {
                svcError.PromptException("Error", "Failed to apply this change: Error - {0}.",
                        ex, MessageBoxButton.OK);
                log.ErrorFormat("Failed to apply this change: Error - {0}.", ex);
            }
            finally
            {
                compounder.End();
            }
        }

        private bool IsUndoRedoAvailable
        {
            get 
            {
                return mgrUndo != null && mgrUndo.IsEnabled; 
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        public virtual void Dispose()
        {
            if (item != null)
                item.PropertyChanged -= ItemPropertyChanged;
        }
    }
}
