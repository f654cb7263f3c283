using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Views.Options;
using Unity;

namespace FendeVel.Unity.Studio
{
    /// <summary>
    /// The options dialog: one tab per options page the modules register; OK saves every page.
    /// </summary>
    public class OptionsDialogPresenter : AbstractDialogPresenter
    {
        private readonly List<IOptionsPanelPresenter> pages;

        public OptionsDialogPresenter(IUnityContainer container, IEnumerable<IOptionsPanelPresenter> pages)
            : base(container)
        {
            this.pages = pages.ToList();
            Title = "Options";
            Width = 600;
            Height = 450;
            var tabs = new TabControl();
            foreach (IOptionsPanelPresenter page in this.pages)
            {
                tabs.Items.Add(new TabItem { Header = page.Name, Content = page.View });
            }
            Content = tabs;
            Help.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>The dialog has closed: the pages let go of what they hold.</summary>
        protected override void Dispose()
        {
            foreach (var page in pages.OfType<System.IDisposable>()) page.Dispose();
        }

        protected override void ExecuteOK()
        {
            foreach (IOptionsPanelPresenter page in pages) page.Save();
            base.ExecuteOK();
        }
    }
}
