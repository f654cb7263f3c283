using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Views.ErrorLogDlg;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ErrorLogDlg
{
    /// <summary>
    /// Read-only dialog listing a locale's error log, with highlighted entries in bold.
    /// </summary>
    public class ErrorLogDlgPresenter : ManagableDialogPresenter, IErrorLogDlgPresenter
    {
        private IUnityContainer container;
        private IErrorLogDlgView view;
        private IQKBLocale locale;

        /// <summary>
        /// Initializes a new instance of the ErrorLogDlgPresenter class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="entity">The entity, kept when it is a locale.</param>
        /// <param name="view">The view.</param>
        public ErrorLogDlgPresenter(IUnityContainer container, IEntity entity, IErrorLogDlgView view)
            : base(container)
        {
            this.container = container;
            // Any entity that is not a locale leaves the locale field null.
            if (entity is IQKBLocale) this.locale = entity as IQKBLocale;
            this.view = view;

            this.Content = this.view;
            this.Title = Resources.QKBErrorLogDialogTitle;
            //Hide cancel and help controls
            ((FendeVel.Framework.Commands.VisualCommand)this.Cancel).Visibility = System.Windows.Visibility.Collapsed;
            ((FendeVel.Framework.Commands.VisualCommand)this.Help).Visibility = System.Windows.Visibility.Collapsed;
            this.Height = 300;
            this.Width = 600;
        }

        /// <summary>
        /// Sets the logs.
        /// </summary>
        /// <value>
        /// The logs.
        /// </value>
        public IList<ErrorLog> Logs
        {
            set
            {
                IList<LogItem> items = new List<LogItem>();
                // A null list throws here; an empty list falls through to the placeholder below.
                foreach (ErrorLog item in value)
                {
                    items.Add(new LogItem() { Log = item.Message, IsBold = item.IsHighlight });
                }

                // When the log is empty, one non-bold line says there are no errors, so the dialog
                // is never blank.
                if (items.Count <= 0)
                {
                    items.Add(new LogItem() { Log = Resources.QKBErrorLogDialogNoErrorText, IsBold = false });
                }
                this.view.Model = items;
            }
        }
    }

    /// <summary>
    /// The Log Item to be shown in the Error log
    /// </summary>
    public class LogItem
    {
        public string Log { get; set; }
        public bool IsBold { get; set; }
    }

}
