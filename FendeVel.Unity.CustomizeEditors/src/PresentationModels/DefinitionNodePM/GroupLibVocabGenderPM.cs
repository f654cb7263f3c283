/*
 * Edits a vocabulary gender group library node as a list of category–gender pairs.
 * InitPropertyItems turns each node assignment into a pair of display infos, resolved through the
 * node's category and gender dictionaries. Edits to the list come back through
 * OnItemsCollectionChanged, which rewrites all assignments on the node. ValidateChanges reports
 * every category or gender code that is missing from those dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using System.Collections.Specialized;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class GroupLibVocabGenderPM : GroupNodePMBase<GroupLibVocabGender>
    {
        #region Declarations

        private PropertyCategoryGenderItem propertyCategoryGenderItem;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupLibVocabGenderPM"/> class.
        /// </summary>
        /// <param name="container"></param>
        public GroupLibVocabGenderPM(IUnityContainer container)
            : base(container)
        {
        }
        #endregion

        #region Overrided Methods

        /// <summary>
        /// Initializes the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();
            AbbrevDescDictionary allCategories = node.AllCategories();
            AbbrevDescDictionary allGenders = node.AllGenders();
            //Get all categoies and genders
            IList<KeyValuePair<AbbrevDescInfo, AbbrevDescInfo>> items = new List<KeyValuePair<AbbrevDescInfo, AbbrevDescInfo>>();
            // One pair is built per assignment, in the node's order. Codes found in a dictionary
            // carry its abbreviation, description and long format.
            foreach (CategoryValue assginment in node.GetAssignments())
            {
                AbbrevDesc categoryAbbrevDesc = allCategories.GetAbbreviation(assginment.Category);
                AbbrevDescInfo categoryInfo = null;

                if (categoryAbbrevDesc != null)
                {
                    categoryInfo = new AbbrevDescInfo(categoryAbbrevDesc.Abbreviation,
                        categoryAbbrevDesc.Description, categoryAbbrevDesc.LongFormat);
                }
                else
                {
                    // An unknown code is kept as the abbreviation with empty description and long
                    // format, so it still shows and can be reported by validation.
                    categoryInfo = new AbbrevDescInfo(assginment.Category, "", "");
                }

                AbbrevDescInfo genderInfo = null;
                AbbrevDesc genderAbbrevDesc = allGenders.GetAbbreviation(assginment.Value);
                if (genderAbbrevDesc != null)
                {
                    genderInfo = new AbbrevDescInfo(genderAbbrevDesc.Abbreviation,
                        genderAbbrevDesc.Description, genderAbbrevDesc.LongFormat);
                }
                else
                {
                    genderInfo = new AbbrevDescInfo(assginment.Value, "", "");
                }
                items.Add(new KeyValuePair<AbbrevDescInfo, AbbrevDescInfo>(categoryInfo, genderInfo));
            }

            propertyCategoryGenderItem = new PropertyCategoryGenderItem(
                Properties.Resources.DefinitionNodeTokenGenderCategoryGenderLabel,
                items,
                PropertyItemFactory.GetAbbrevDescInfoListFromPP(allCategories),
                PropertyItemFactory.GetAbbrevDescInfoListFromPP(allGenders),
                OnItemsCollectionChanged
                );

            // No handler or property name is passed, because edits reach the node only through the
            // OnItemsCollectionChanged callback given to the item.
            AddPropertyItemWithHandler(propertyCategoryGenderItem, null, null);
        }

        #endregion

        #region Validation

        /// <summary>
        /// Validates the changes.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateChanges()
        {
            if (!base.ValidateChanges())
            {
                return false;
            }

            bool isValid = true;
            string error = CheckCategoriesAndGender(ref isValid);

            if (!isValid)
            {
                ValidationErrorMSG = MissingInformation = error;
            }
            return isValid;
        }

        /// <summary>
        /// Collects each missing category and gender once, in first-seen order, and sets isValid to
        /// false if any is missing. Returns an empty string when all codes resolve.
        /// </summary>
        private string CheckCategoriesAndGender(ref bool isValid)
        {
            string error = string.Empty;
            isValid = true;
            IList<string> categoies = new List<string>();
            IList<string> genders = new List<string>();

            AbbrevDescDictionary allCategories = node.AllCategories();
            AbbrevDescDictionary allGenders = node.AllGenders();

            foreach (CategoryValue assginment in node.GetAssignments())
            {
                //Find Category in QKB
                if (allCategories.GetAbbreviation(assginment.Category) == null)
                {
                    isValid = false;
                    if (!categoies.Contains(assginment.Category))
                    {
                        categoies.Add(assginment.Category);
                    }
                }

                if (allGenders.GetAbbreviation(assginment.Value) == null)
                {
                    isValid = false;
                    if (!genders.Contains(assginment.Value))
                    {
                        genders.Add(assginment.Value);
                    }
                }
            }

            if (categoies.Count > 0)
            {
                error = string.Format("Invalid categories: '{0}'.", string.Join("' ,'", categoies.ToArray()));
            }
            if (genders.Count > 0)
            {
                // Example: missing categories X and Y and gender Z give "Invalid categories: 'X'
                // ,'Y'. Invalid genders: 'Z'." The leading space is added only when a category
                // part exists.
                error += string.Format("{0}Invalid genders: '{1}'.", string.IsNullOrEmpty(error) ? "" : " ", string.Join("' ,'", genders.ToArray()));
            }
            return error;
        }
        #endregion

        #region Private Methods

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Remove trigger an update only when they carry items, while Replace always
            // does. Move and Reset actions leave the node unchanged.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    UpdateItems();
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null && e.OldItems.Count > 0)
                {
                    UpdateItems();
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                UpdateItems();
            }
        }

        private void UpdateItems()
        {
            // Rebuilds the whole assignment list from the item's current pairs using their
            // abbreviations, then replaces the node's assignments in one call.
            List<CategoryValue> newVlaues = new List<CategoryValue>();
            foreach (KeyValuePair<AbbrevDescInfo, AbbrevDescInfo> item in
                propertyCategoryGenderItem.Items)
            {
                CategoryValue value = new CategoryValue(item.Key.Abbreviation,
                    item.Value.Abbreviation);
                newVlaues.Add(value);
            }
            node.SetAssignments(newVlaues);
        }
        #endregion

    }
}
