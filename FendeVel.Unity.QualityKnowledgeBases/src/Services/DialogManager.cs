/*
 * Keeps a registry of dialog presenters under string keys, either a caller-chosen key or a
 * generated GUID string. Callers can register a presenter, look it up by key and remove it. On
 * registration the manager hooks the presenter's Closed event, so a dialog that closes removes
 * itself from the registry. When a QKB closed event arrives on the UI thread, every remaining
 * dialog is closed in turn, and that same handler empties the registry.
 */
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
    public class DialogManager: IDialogManager
    {
        private IUnityContainer container;
        private IEventAggregator aggregator;

        private IDictionary<string, IManagableDialogPresenter> dialogs;
        public DialogManager(IUnityContainer container, IEventAggregator aggregator)
        {
            this.container = container;
            this.aggregator = aggregator;
            dialogs = new Dictionary<string, IManagableDialogPresenter>();

            this.aggregator.GetEvent<QKBClosedEvent>().Subscribe(OnQKBClosed, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
        }

        private void OnQKBClosed(IDMSQKB qkb)
        {
            // The loop relies on each Close() raising Closed, so that OnUsageDialogClosed removes
            // the entry and the count drops.
            while (dialogs.Count > 0)
            {
                dialogs.Values.ElementAt(0).Close();
            }
        }

        public bool ContainsKey(string key)
        {
            return dialogs.ContainsKey(key);
        }

        public bool Register(IManagableDialogPresenter dialog)
        {
            // A presenter already registered under any key is skipped, so its handler is not
            // attached twice; the method returns true either way.
            if (!dialogs.Values.Contains(dialog))
            {
                dialog.Closed += OnUsageDialogClosed;
                dialogs.Add(Guid.NewGuid().ToString(), dialog);
            }
            return true;
        }

        public bool Register(string key, IManagableDialogPresenter dialog)
        {
            // A duplicate key returns false and leaves the existing entry and its handler in
            // place.
            if (ContainsKey(key))
            {
                return false;
            }
            dialog.Closed += OnUsageDialogClosed;
            dialogs.Add(key, dialog);
            return true;
        }

        public void UnRegister(IManagableDialogPresenter dialog)
        {
            if (dialogs.Values.Contains(dialog))
            {
                // A presenter can sit under several keys through the keyed overload, so the
                // matching keys are copied to a list first; removing entries while enumerating the
                // dictionary would throw.
                foreach (var key in dialogs.Where(pair => pair.Value == dialog).Select(pair => pair.Key).ToList())
                {
                    dialogs[key].Closed -= OnUsageDialogClosed;
                    dialogs.Remove(key);
                }
            }
        }

        public void UnRegister(string key)
        {
            if (dialogs.Keys.Contains(key))
            {
                dialogs[key].Closed -= OnUsageDialogClosed;
                dialogs.Remove(key);
            }
        }

        private void OnUsageDialogClosed(object sender, EventArgs e)
        {
            UnRegister(sender as IManagableDialogPresenter);
        }

        public IManagableDialogPresenter Resovle(string key)
        {
            if (dialogs.Keys.Contains(key))
            {
                return dialogs[key];
            }
            // An unknown key returns null instead of throwing.
            return null;
        }
    }
}
