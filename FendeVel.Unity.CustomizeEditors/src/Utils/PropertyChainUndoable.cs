/*
 * Undoes and redoes one property change on an object by reflection. It stores the owner, the
 * property name and both values; Redo writes the new value and Undo writes the old one. The
 * property is looked up by name on the owner's runtime type each time, so it must be a public
 * instance property with a setter, and also with a getter when the three-argument constructor is
 * used.
 */
using System;
using System.Reflection;

namespace FendeVel.Unity.CustomizeEditors.Utils {
    using Common = FendeVel.Unity.Common;
    public class PropertyChainUndoable : Common.Undo.AbstractUndoable {
        private Object owner;
        private String propertyName;
        private Object newValue;
        private Object oldValue;
        private Type ReflectionObject;

        public PropertyChainUndoable(Object owner, String propertyName, Object newValue, Object oldValue) {
            this.owner = owner;
            this.propertyName = propertyName;
            this.newValue = newValue;
            this.oldValue = oldValue;
            this.ReflectionObject = this.owner.GetType();
        }

        public PropertyChainUndoable(Object owner, String propertyName, Object newValue) {
            this.owner = owner;
            this.propertyName = propertyName;
            this.newValue = newValue;
            this.ReflectionObject = this.owner.GetType();
            // The current value is captured here as the old value, so this instance must be
            // created before the property changes.
            this.oldValue = this.ReflectionObject.GetProperty(this.propertyName).GetValue(this.owner, null);
        }

        public override void Redo() {
            ReflectionObject.GetProperty(this.propertyName).SetValue(this.owner, this.newValue, null);
        }

        public override void Undo() {
            ReflectionObject.GetProperty(this.propertyName).SetValue(this.owner, this.oldValue, null);
        }
    }
}
