/*
 * Menu command that stands for one QKB entity. When executed, it publishes that entity through the
 * OpenEntityEvent of the event aggregator. Text and TypeName are fixed at construction. The other
 * menu members return constant values: no icon, no gesture, never checked, always visible.
 * Execution is allowed only while IsReadOnly is false. This class never raises CanExecuteChanged
 * or PropertyChanged.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media;
using FendeVel.Framework;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Converters;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Events;

namespace FendeVel.Unity.CustomizeEditors.Commands
{
    public class OpenQKBFileCommand : IVisualCommand, ICommand, INotifyPropertyChanged
    {
        private IEventAggregator aggregator;
        private IQKBEntity entity;

        public string TypeName { get; private set; }

        public bool IsReadOnly { get; set; }

        public OpenQKBFileCommand(IEventAggregator aggregator, IQKBEntity entity)
        {
            this.aggregator = aggregator;

            // Underscores are doubled because WPF menu text treats a single underscore as an
            // access-key marker. For example, the name a_b is shown as 'a_b' rather than 'ab' with
            // b underlined.
            Text = string.Format("'{0}'", entity.Name.Replace("_", "__"));
            // The entity type is run once through the title-case converter. The converter's result
            // must not be null, because ToString is called on it.
            TypeName = new QKBTypeToTitleCaseNameStringConverter().Convert(entity.Type, null, null, null).ToString();
            this.entity = entity;
        }

        #region IMenuItem Members

        public ImageSource Icon
        {
            get { return null; }
        }

        public bool IsChecked
        {
            get { return false; }
        }

        public KeyGesture KeyGesture
        {
            get { return null; }
        }

        public string KeyGestureText
        {
            get { return null; }
        }

        public string Text { get; private set; }

        public string ToolTip { get; private set; }

        public Visibility Visibility
        {
            get { return Visibility.Visible; }
        }

        #endregion

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            return !IsReadOnly;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The parameter is ignored. The entity captured in the constructor is always the one
        /// published.
        /// </summary>
        public void Execute(object parameter)
        {
            aggregator.GetEvent<OpenEntityEvent>().Publish(entity);
        }

        #endregion

        #region IVisualCommand Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
