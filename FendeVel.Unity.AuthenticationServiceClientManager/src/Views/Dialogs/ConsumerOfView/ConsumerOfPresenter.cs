/*
 * Presents the consumer-of tab for one auth-server entity. The presenter holds the view and a
 * ConsumerOfTreeViewPM, and registers itself as the view's Model in the constructor. Each new
 * Entity is handed to the tree model, which is then refreshed, and RootItems exposes the model's
 * roots for binding.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Utils;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.ConsumerOfView
{
    public class ConsumerOfPresenter : IConsumerOfPresenter
    {
        private IConsumerOfView _view;
        private ConsumerOfTreeViewPM _model;
        private IAuthServerEntity _item;
        
        public ConsumerOfPresenter(IConsumerOfView view, ConsumerOfTreeViewPM model)
        {
            _view = view;
            _model = model;
            _view.Model = this;
        }

        #region IConsumerOfPresenter Members

        public IAuthServerEntity Entity
        {
            get { return _item; }
            set 
            {
                // Assigning the same instance again is ignored, so rebinding the same entity does
                // not call Refresh a second time.
                if (object.ReferenceEquals(_item, value))
                {
                    return;
                }
                else
                {
                    _item = value;
                    _model.Item = value;
                    _model.Refresh();
                }
            }
        }

        public object View
        {
            get { return _view; }
        }

        #endregion

        #region IAbstractPresenter<IAuthServerEntity> Members

        public object Header
        {
            get { return Properties.Resources.ConsumerOfPresenterTitle; }
        }

        #endregion

        /// <summary>
        /// This reads through to the model on every access, so it reflects whatever the last
        /// Refresh produced.
        /// </summary>
        public IList<ITreeViewItemPM> RootItems
        {
            get { return _model.RootItems; }
        }
    }
}
