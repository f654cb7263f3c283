using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  /// <summary>
  /// Base presentation model for a group node whose definition object is a BFPP.Group; it tracks
  /// child presentation models, collapse state and whether the group may be removed.
  /// </summary>
  public class GroupNodePMBase<T> : NodePMBase<T>, IGroupNodePM
    where T : BFPP.Group
  {
    #region :: Construct ::

    public GroupNodePMBase(IUnityContainer container)
      : base(container)
    {
      // Children starts empty and is filled from outside; ValidateChanges reads it, so an empty
      // list never fails the child check.
      Children = new List<PFD.IPFDNode>();
      IsCollapsed = false;
    }

    #endregion

    #region :: Properties ::

    /// <summary>
    /// The count of children node.
    /// </summary>
    public int NodeCount
    {
      get
      {
        return ((BFPP.Group)node).GetNodes().Count;
      }
    }

    /// <summary>
    /// The last child node name of similar children, for display in node icon.
    /// </summary>
    public string LastChildName
    {
      // Walks down the last child at each level until it reaches a non-group node and uses that
      // title. If a group on the way has no children, the title of that innermost group is used
      // instead.
      get
      {
        BFPP.Group group = (BFPP.Group)node;
        string title = null;
        while (group.GetNodes().Count > 0)
        {
          BFPP.DefNode lastChild = group.GetNodes().Last();
          if (lastChild is BFPP.Group)
          {
            group = lastChild as BFPP.Group;
            continue;
          }
          else
          {
            title = lastChild.GetTitle();
            break;
          }
        }
        return title == null ? group.GetTitle() : title;
      }
    }

    /// <summary>
    /// Determine whether the node is valid or not.
    /// </summary>
    /// <returns></returns>
    public override bool ValidateChanges()
    {
      bool valid = base.ValidateChanges();

      // Invalid children only fail an unused group when the base check already passed and the
      // group is in use; an unused group is never blocked by its children.
      if (valid && IsUsed)
      {
        if (Children.Count(item => !item.IsValid) > 0)
        {
          ValidationErrorMSG = MissingInformation = Properties.Resources.DefinitionGroupNodeForExistInvalidNodeErrorMsg;
          valid = false;
        }
      }

      return valid;
    }

    public IList<PFD.IPFDNode> Children { get; private set; }

    /// <summary>
    /// Whether this group node is used.
    /// </summary>
    public bool IsUsed
    {
      // If reading the flag throws, the error is shown and logged, and the group reports as not
      // used, so ValidateChanges then skips the child check.
      get
      {
        bool used = false;
        try
        {
          used = ((BFPP.Group)node).Used();
        }
        catch (Exception error)
        {
          svcError.PromptException(Properties.Resources.DefinitionEditorErrorTitle, Properties.Resources.DefinitionEditorErrorMsgFailToGetUsedFlag, error, MessageBoxButton.OK);
          log.Error("Failure when get the used flag. " + error);
        }
        return used;
      }
    }

    /// <summary>
    /// Decides when a group node can be removed.
    /// </summary>
    public bool IsCanRemoveNode
    {
      get
      {
        return ((BFPP.Group)node).GetCanRemoveNode();
      }
    }

    /// <summary>
    /// To decide should back to this node, while the last info has been displayed.
    /// </summary>
    public bool IsCollapsed { get; set; }

    #endregion

    #region :: Implement functions of INodePM ::
    /// <summary>
    /// Groups expose no property items of their own.
    /// </summary>
    protected override void InitPropertyItems()
    {

    }
    #endregion
  }
}
