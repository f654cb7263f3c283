/*
 * A Freezable holding any object in its one dependency property, BindingTarget, which has no
 * change callback, so WPF can clone and freeze it.
 */
using System;
using System.Windows;
using FendeVel.Framework.Logging;

namespace FendeVel.Unity.DatabaseConnection
{
    public class DataResource : Freezable
    {
        #region Dependency Properties

        public static readonly DependencyProperty BindingTargetProperty = DependencyProperty.Register("BindingTarget", typeof(object), typeof(DataResource), new UIPropertyMetadata((PropertyChangedCallback)null));

        public object BindingTarget
        {
            get { return (object)GetValue(BindingTargetProperty); }
            set { SetValue(BindingTargetProperty, value); }
        }

        #endregion

        protected override Freezable CreateInstanceCore()
        {
            // Builds the runtime type, so a subclass clones as itself; that type needs a public
            // parameterless constructor.
            return (Freezable)Activator.CreateInstance(GetType());
        }

        protected sealed override void CloneCore(Freezable sourceFreezable)
        {
            base.CloneCore(sourceFreezable);
        }

    }
}
