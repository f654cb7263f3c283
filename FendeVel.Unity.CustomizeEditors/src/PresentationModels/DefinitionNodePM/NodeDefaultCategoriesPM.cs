using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using System.Collections.Specialized;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  /// <summary>
  /// Edits the list of default categories with their likelihoods and checks that each one exists in
  /// the definition's categories.
  /// </summary>
  public class NodeDefaultCategoriesPM : NodePMBase<BFPP.DefNodeDefaultCategories>
  {
    #region :: Private Members ::
    IPropertyCategoriesItem propertyCatsItem;
    #endregion

    #region :: Constructors ::
    public NodeDefaultCategoriesPM(IUnityContainer container)
      : base(container)
    {
    }
    #endregion

    #region :: Functions for init property items ::
    protected override void InitPropertyItems()
    {
      //
      // Get all categories on Definition level.
      //
      BFPP.AbbrevDescDictionary allCats = node.AllCategories();
      List<BFPP.CategoryLikelihood> sources = node.GetList();

      //
      // Transform the PP data into presentation model
      //
      IList<CategoryLikelihood> filteredCatsLhd = 
        new List<CategoryLikelihood>();    // output
      foreach (var source in sources)
      {
          string abbrev = source.GetCategory();
          BFPP.AbbrevDesc abbrevDesc = allCats.GetAbbreviation(abbrev);
          // A category missing from the definition list is still shown, with its abbreviation used
          // as description and long format. IsValid then reports it.
          AbbrevDescInfo abbrevInfo = abbrevDesc == null ? new AbbrevDescInfo(abbrev, abbrev, abbrev) :
              new AbbrevDescInfo(abbrevDesc.Abbreviation, abbrevDesc.Description, abbrevDesc.LongFormat);
          filteredCatsLhd.Add(new CategoryLikelihood(
              abbrevInfo,
              (int)source.GetLikelihood()));
      }

      propertyCatsItem = new PropertyCategoriesItem(
          filteredCatsLhd,
          PropertyItemFactory.GetAbbrevDescInfoListFromPP(allCats),
          OnItemsCollectionChanged);

      // No property-change handler is given; changes to the list reach the node through
      // OnItemsCollectionChanged instead.
      AddPropertyItemWithHandler(propertyCatsItem, null, null);
    }

    #endregion

    #region :: Override function of valdiation and properties ::

    /// <summary>
    /// Determine whether the PM can be saved or not, on UDM xml level.
    /// </summary>
    /// <returns></returns>
    public override bool ValidateChanges()
    {
      // Saving also needs the categories item to exist, so a model whose items were never built
      // fails.
      bool valid = false;

      if (base.ValidateChanges() && propertyCatsItem != null)
      {
        valid = true;
      }

      return valid;
    }

    /// <summary>
    /// Determine whether the PM can be saved or not, on UDM-in-memory level.
    /// </summary>
    /// <returns></returns>
    public override bool IsValid
    {
      get
      {
        bool valid = false;
        
        //
        // Default rule group node base and Object Data level validations.
        //
        string validMSG = string.Empty;
        // Checks the node itself first; the category lookup runs only when that passes.
        valid = BFPPNode.GetValid(ref validMSG);
        MissingInformation = ValidationErrorMSG = validMSG;

        if (valid)
        {
          //
          // To check if all categories in Def are existing in Definition's categories.
          //
          BFPP.AbbrevDescDictionary allCats = node.AllCategories();
          foreach (var catRef in node.GetList())
          {
              string catName = catRef.GetCategory();
              // Every unknown category is visited, and the message names the last one found.
              if (allCats.GetAbbreviation(catName) == null)
              {
                  valid = false;
                  MissingInformation = ValidationErrorMSG =
                      string.Format(
                      Properties.Resources.DefinitionEditorInvalidMsgForCategory,
                      catName);
              }
          }
        }
        return valid;
      }
    }
    #endregion

    #region :: display in property desc. ::
    /// <summary>
    /// To do something after the properties changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Changes reach the node only while ValidateChanges passes. Move and Reset actions are not
      // written back.
      if (ValidateChanges())
      {
        //
        // Rewrite the items when new items are added.
        //
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
          if (e.NewItems != null)
          {
            UpdateItems();
          }
        }
        //
        // Rewrite the items when items are removed.
        //
        else if (e.Action == NotifyCollectionChangedAction.Remove)
        {
          if (e.OldItems != null && e.OldItems.Count > 0)
          {
            UpdateItems();
          }
        }
        //
        // Rewrite the items when an item is replaced.
        //
        else if (e.Action == NotifyCollectionChangedAction.Replace)
        {
          UpdateItems();
        }
      }
    }
    #endregion

    #region :: Undo-Redo ::
    /// <summary>
    /// Totally overwrite the items in DEF level.
    /// </summary>
    private void UpdateItems()
    {
      // Replaces the whole list: every entry on the node is removed, then each item is added back
      // in the editor's order. Editing one row therefore rewrites all rows.
      foreach (BFPP.CategoryLikelihood catlhd in node.GetList())
      {
        node.Remove(catlhd);
      }

      foreach (CategoryLikelihood item in propertyCatsItem.Items)
      {
        // The likelihood is kept as an int in the editor and cast back to BFPP.Likelihood here.
        node.Add(0).Set(item.Category.Abbreviation, (BFPP.Likelihood)item.Likelihood);
      }
    }
    #endregion
  }
}
