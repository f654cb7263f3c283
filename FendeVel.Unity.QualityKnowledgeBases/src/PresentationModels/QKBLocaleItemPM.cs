/*
 * Represents one locale of a QKB as a tree node and resolves its services from the container. Its
 * children are built from the locale's ChildrenLocale, each wrapped in another QKBLocaleItemPM.
 * Its presenter depends on whether the owning QKB is open: details for the locale when it is,
 * portlets otherwise.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels.Tree;
using Microsoft.Practices.Unity;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBPortletsView;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBLocaleDetailsView;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Directives;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.QualityKnowledgeBases;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
	public class QKBLocaleItemPM : AbstractTreeViewItemPM<IQKBLocale>, IViewPresenterProvider, IDisposable
	{
		IUnityContainer container;
		IQKBIconService svcIcon;
		IQKBLocaleService svcQKBLocale;
		IEventAggregator aggregator;

		IQKBLocale locale;

		public QKBLocaleItemPM(IUnityContainer container, ITreeViewPM treeModel, ITreeViewItemPM parent)
			: base(treeModel, parent, true)
		{
			this.container = container;
			this.svcQKBLocale = this.container.Resolve<IQKBLocaleService>();
			this.svcIcon = this.container.Resolve<IQKBIconService>();
			this.aggregator = this.container.Resolve<IEventAggregator>();

			// A placeholder name that lasts until Locale is assigned.
			this.Name = Properties.Resources.QualityKnowledgeBasesItemPMName;
		}
		public IQKBLocale Locale
		{
			set
			{
				this.locale = value;
				// A null value throws here, since its Name is read.
				this.Name = value.Name;
				this.Icon = svcIcon.GetLocaleIcon(locale);
			}
			get
			{
				return this.locale;
			}

		}

		#region IViewPresenterProvider implementation
		public FendeVel.Unity.Common.View.IViewPresenter ViewPresenter
		{
			get
			{
				FendeVel.Unity.Common.View.IViewPresenter presenter = null;
				// A new child container on each read keeps the IEntity registration local to this
				// one presenter.
				IUnityContainer childContainer = this.container.CreateChildContainer();

				if (svcQKBLocale.IsOpened(this.locale.QKB))
				{
					childContainer.RegisterInstance<IEntity>(this.locale);
					presenter = childContainer.Resolve<IQKBLocaleDetailsPresenter>();
				}
				else
				{
					presenter = childContainer.Resolve<IQKBPortletsPresenter>();
					(presenter as IQKBPortletsPresenter).QKBEntity = this.locale;
				}
				return presenter;
			}
		}
		#endregion
		protected override bool AllowsChildren()
		{
			return true;
		}

		protected override IEnumerable<IQKBLocale> LoadChildren()
		{
			// Covers a node whose Locale was never assigned.
			if (this.locale == null) { return null; }
			return this.locale.ChildrenLocale;
		}

		protected override ITreeViewItemPM CreateChildPM(IQKBLocale child)
		{
			QKBLocaleItemPM childPM = new QKBLocaleItemPM(this.container, base.TreeModel, this);
			childPM.Locale = child;

			// A locale with no children is expanded at once, so its empty child list is loaded
			// right away.
			if (child.ChildrenLocale.Count == 0)
			{
				childPM.ExpandAndWait();
			}

			return childPM;
		}

		public override string ToString()
		{
			// Throws if Locale was never set.
			return this.Locale.Name;
		}

		public void Dispose()
		{
		}

	}
}
