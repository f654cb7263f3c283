/*
 * Exposes a knowledge-base file entity's name, description and locale for editing, and routes each
 * change through the undo manager. Each public setter that sees a new value wraps the old and new
 * values in a private undoable, calls Redo to apply it, then registers it. The undoables write
 * through private set methods, which update the entity and raise PropertyChanged. Undo and redo
 * therefore refresh bindings without recording further undo entries. The constructor also builds
 * the list of locales available to the entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyDescriptors;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    public class QKBEntitySettingsPM : INotifyPropertyChanged, IDisposable
    {
        #region Fields
        private IEventAggregator aggregator;
        private IUndoManager undoMgr;
        IQKBFileEditorEntity editorEntity;

        public bool isLocaleEditable;
        #endregion Fields

        #region Properties
        public string Name
        {
            get
            {
                return editorEntity.Name;
            }
            // Renaming publishes RenameQKBEvent after the undo entry is registered. Undoing the
            // rename goes through setName and publishes nothing.
            set
            {
                if (editorEntity.Name != value)
                {
                    IUndoable undoable = new NameUndoable(this, editorEntity.Name, value);
                    undoable.Redo();
                    undoMgr.AddUndoable(undoable);

                    aggregator.GetEvent<RenameQKBEvent>().Publish((string)value);
                }
            }
        }
        /// <summary>
        /// Called only by NameUndoable. It bypasses the undo manager, so undo and redo do not
        /// record themselves again.
        /// </summary>
        private void setName(string value)
        {
            editorEntity.Name = value;
            FirePropertyChanged("Name");
        }

        public string Description
        {
            get
            {
                return editorEntity.Description;
            }
            set
            {
                if (editorEntity.Description != value)
                {
                    IUndoable undoable = new DescriptionUndoable(this, editorEntity.Description, value);
                    undoable.Redo();
                    undoMgr.AddUndoable(undoable);
                }
            }
        }
        private void setDescription(string value)
        {
            editorEntity.Description = value;
            FirePropertyChanged("Description");
        }

        public string FilePath
        {
            get
            {
                return editorEntity.FilePath;
            }
        }

        public IList<IQKBLocale> AvailableLocales
        {
            get;
            private set;
        }

        public IQKBLocale Locale
        {
            get 
            {
                return editorEntity.Locale; 
            }
            // Compares locales by ID, so a different instance with the same ID counts as no
            // change. Both the current locale and value must be non-null, because their IDs are
            // read.
            set
            {
                if (editorEntity.Locale.ID != value.ID)
                {
                    IUndoable undoable = new LocaleUndoable(this, editorEntity.Locale, value);
                    undoable.Redo();
                    undoMgr.AddUndoable(undoable);
                }
            }
        }
        private void setLocale(IQKBLocale value)
        {
            editorEntity.Locale = value;
            FirePropertyChanged("Locale");
        }

        /// <summary>
        /// Raises PropertyChanged only on a real change. Writing the public field isLocaleEditable
        /// directly raises nothing.
        /// </summary>
        public bool IsLocaleEditable 
        {
            get
            {
                return isLocaleEditable;
            }
            set
            {
                if (isLocaleEditable != value)
                {
                    isLocaleEditable = value;
                    FirePropertyChanged("IsLocaleEditable");
                }
            }
        }

        public FendeVel.Unity.Common.PresentationModels.Tree.AbstractTreeViewPM TreePM { get; private set; }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// The locale passed in must be non-null: the loop adds it before any test and then reads
        /// its Parent.
        /// </summary>
        public QKBEntitySettingsPM(IEventAggregator aggregator, IUndoManager undoMgr, IQKBLocale locale, IQKBFileEditorEntity entity)
        {
            this.aggregator = aggregator;
            this.undoMgr = undoMgr;
            this.editorEntity = entity;

            AvailableLocales = new List<IQKBLocale>();
            IQKBLocale l = locale;
            // Walks from the given locale up through Parent to the root, so the list runs from
            // most specific to most general. For a chain fr-CA, fr, root, the list is those three
            // in that order.
            do
            {
                AvailableLocales.Add(l);
                l = l.Parent;
            } while (l != null);
        }
        #endregion Constructor

        #region Undo Clsss
        /// <summary>
        /// Holds the owning model plus the old and new names. Undo reapplies the old name and Redo
        /// the new one through the model's private setter. Redo is also what applies the change the
        /// first time.
        /// </summary>
        private class NameUndoable : AbstractUndoable
        {
            QKBEntitySettingsPM pm;

            string oldValue;
            string newValue;

            public NameUndoable(QKBEntitySettingsPM pm, string oldValue, string newValue)
            {
                this.pm = pm;
                this.oldValue = oldValue;
                this.newValue = newValue;
            }

            public override void Undo()
            {
                pm.setName(oldValue);
            }

            public override void Redo()
            {
                pm.setName(newValue);
            }
        }

        /// <summary>
        /// Same pattern as NameUndoable, applied to the description, and no event is published.
        /// </summary>
        private class DescriptionUndoable : AbstractUndoable
        {
            QKBEntitySettingsPM pm;

            string oldValue;
            string newValue;

            public DescriptionUndoable(QKBEntitySettingsPM pm, string oldValue, string newValue)
            {
                this.pm = pm;
                this.oldValue = oldValue;
                this.newValue = newValue;
            }

            public override void Undo()
            {
                pm.setDescription(oldValue);
            }

            public override void Redo()
            {
                pm.setDescription(newValue);
            }
        }

        /// <summary>
        /// Keeps locale object references, so Undo restores the exact instance that was current
        /// before the change.
        /// </summary>
        private class LocaleUndoable : AbstractUndoable
        {
            QKBEntitySettingsPM pm;

            IQKBLocale oldValue;
            IQKBLocale newValue;

            public LocaleUndoable(QKBEntitySettingsPM pm, IQKBLocale oldValue, IQKBLocale newValue)
            {
                this.pm = pm;
                this.oldValue = oldValue;
                this.newValue = newValue;
            }

            public override void Undo()
            {
                pm.setLocale(oldValue);
            }

            public override void Redo()
            {
                pm.setLocale(newValue);
            }
        }
        #endregion Undo Class

        #region INotifyPropertyChanged Member
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {

        }
        #endregion
    }
}
