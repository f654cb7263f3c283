/*
 * Groups several reflected property changes on one owner into a single undo step. Each AddProperty
 * call appends a PropertyChainUndoable for the owner, and Undo and Redo replay the children in the
 * order they were added.
 */
using System;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Utils {
    using Common = FendeVel.Unity.Common;
    /// <summary>
    /// How to use: create new PropertiesUndoable(ObjectOwner), then call AddProperty(propertyName,value) for each property
    /// </summary>
    public class PropertiesUndoable : Common.Undo.AbstractUndoable {
        private Object owner;
        private IList<PropertyChainUndoable> childUndoables;
        public PropertiesUndoable(Object owner) {
            this.owner = owner;
            childUndoables = new List<PropertyChainUndoable>();
        }

        public override void Redo() {
            foreach (PropertyChainUndoable undo in childUndoables) {
                undo.Redo();
            }
        }

        public override void Undo() {
            foreach (PropertyChainUndoable undo in childUndoables) {
                undo.Undo();
            }
        }

        /// <summary>
        /// The old value is read from the owner at this call, so call it before the property is
        /// assigned its new value.
        /// </summary>
        public void AddProperty(String propertyName, Object newValue) {
            childUndoables.Add(new PropertyChainUndoable(owner, propertyName, newValue));
        }

        public void AddProperty(String propertyName, Object newValue, Object oldValue) {
            childUndoables.Add(new PropertyChainUndoable(owner, propertyName, newValue, oldValue));
        }
    }
}
