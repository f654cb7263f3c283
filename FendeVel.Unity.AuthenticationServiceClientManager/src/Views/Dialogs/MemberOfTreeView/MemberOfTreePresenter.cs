/*
 * Shows the tree of groups that an authentication-server entity belongs to. The constructor makes
 * this presenter the view's model. Setting Entity passes the entity to the MemberOfTreeViewPM and
 * refreshes it, and the view reads that model's root items through RootItems.
 */
using System.Collections.Generic;
using FendeVel.Unity.AuthenticationServiceClientManager.Properties;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MemberOfTreeView
{
    public class MemberOfTreePresenter : IMemberOfTreePresenter
    {
        private IMemberOfTreeView _view = null;
        private MemberOfTreeViewPM _model = null;

        private IAuthServerEntity _entity = null;
        
        public MemberOfTreePresenter(IMemberOfTreeView view, MemberOfTreeViewPM model)
        {
            _view = view;
            _model = model;

            _view.Model = this;
        }

        public IAuthServerEntity Entity
        {
            get { return _entity; }
            set 
            {
                // This is a reference comparison on the interface, so assigning the same entity
                // again skips the refresh and leaves the tree as it is.
                if (_entity == value)
                {
                    return;
                }

                _entity = value;
                _model.Item = value;
                _model.Refresh();
            }
        }


        #region IPresenter & Base Implementations

        public object View
        {
            get { return _view; }
        }

        public object Header
        {
            get { return Resources.MemberOfTreePresenterTitle; }
        }
        #endregion



        public IList<ITreeViewItemPM> RootItems
        {
            get { return _model.RootItems; }
        }
    }
}
