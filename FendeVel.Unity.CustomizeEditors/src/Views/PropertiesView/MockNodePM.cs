/*
 * Builds a fixed, in-memory node for the properties pane that holds one sample of many property
 * item kinds, and records edits to a text log. The constructor creates each item and passes it to
 * LoadPropertyItem, which appends it to the list exposed by PropertyItems and subscribes
 * item_PropertyChanged to it. A collection listener on the categories item feeds the same log.
 * Both handlers append to Console and then raise a change notification for Console, so a bound
 * view can show the log. A category item is paired with a timer whose Elapsed handler runs on a
 * timer thread and posts its change through the dispatcher captured when that item was built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Timers;
using System.Threading;
using System.Windows.Threading;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.PropertyFuzzinessCategory;

namespace FendeVel.Unity.CustomizeEditors.Views.PropertiesView
{
    public class MockNodePM : INodePropertyPM
    {
        /// <summary>
        /// Dispatcher of the thread that ran populateChangableListSelectionItem;
        /// OnCategoryTimerElapsed uses it to run its update on that thread.
        /// </summary>
        private Dispatcher uiDispatcher;
        private IList<IPropertyItem> items;
        /// <summary>
        /// Created together with categoryItem in populateChangableListSelectionItem; the Elapsed
        /// handler reads categoryItem, so both are set in the same call.
        /// </summary>
        private System.Timers.Timer categoryTimer;
        private PropertyCategoryItem categoryItem;

        public MockNodePM()
        {
            // Items appear in the order the LoadPropertyItem calls below run, so reordering these
            // lines reorders PropertyItems.
            items = new List<IPropertyItem>();            
            IList<KeyValuePair<string, string>> actions = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("key 1", "value 1"),
                new KeyValuePair<string, string>("key 2", "value 2"),
                new KeyValuePair<string, string>("key 3", "value 3"),
                new KeyValuePair<string, string>("key 4", "value 4")
            };

            // The actions item receives the pairs and, as its second list, only their values,
            // "value 1" to "value 4".
            LoadPropertyItem(new PropertyActionsItem("Mock Actions", actions, actions.Select(action => action.Value).ToList(), null));            
            LoadPropertyItem(new PropertyApplyTypeItem(true,"", "", ""));            
            LoadPropertyItem(new PropertyBooleanItem("Boolean Label", true));
            // Kept in a local so its Items collection can be hooked before loading; collection
            // changes there reach MockNodePM_CollectionChanged as well as the usual property
            // listener.
            PropertyCategoriesItem property = new PropertyCategoriesItem(null, populateCategoryList(), null);
            property.Items.CollectionChanged += MockNodePM_CollectionChanged;
            LoadPropertyItem(property);
            // populateCategoryList runs once per argument, so each item and each argument gets its
            // own list of the same four entries.
            LoadPropertyItem(new PropertyCategoryGenderItem("Mock Category Gender", null, populateCategoryList(), populateCategoryList(), null));            
            LoadPropertyItem(new PropertyCategoryMultiSelectionItem(populateCategoryList(), null));
            LoadPropertyItem(new PropertyCategoryTokenItem("Mock Category Token", null, populateCategoryList(), new List<string>() { "Token 1", "Token 2" }, null));            
            // A second string selection item is built here only to take its four strings; it is
            // never loaded.
            LoadPropertyItem(new PropertyConditionsItem("Conditions", null, populateStringListSelectionItem().Items, populateCategoryList(), null));            
            LoadPropertyItem(new PropertyDoubleItem("Double Label:", 20.0));            
            LoadPropertyItem(new PropertyIntegerItem("Integer Label:", 20));            
            LoadPropertyItem(new PropertyIntLimitedItem("Mock Int Limited",true,2));            
            LoadPropertyItem(populateEntityListSelectionItem());            
            LoadPropertyItem(populateChangableListSelectionItem());
            LoadPropertyItem(populateStringListSelectionItem());            
            LoadPropertyItem(new PropertyOptimizationParamItem(new ParameterOptimization()));
            // Loading the group at this point places it between the optimization item and the
            // sensitivity range item in PropertyItems.
            LoadGroupProperty();            
            LoadPropertyItem(new PropertySensitivityRangeItem(null, 50, 80));            
            // Three text items share one label and differ only in the two flags, which gives one
            // read-only variant and two editable variants.
            LoadPropertyItem(new PropertyTextItem("Text Label:", "ReadOnly Text", true, false));            
            LoadPropertyItem(new PropertyTextItem("Text Label:", "Editable Return Text", false, true));            
            LoadPropertyItem(new PropertyTextItem("Text Label:", "Editable Text", false, false));            
            LoadPropertyItem(new PropertyTokenCombinationRulesItem(true,true));
            LoadPropertyItem(new PropertyTokenConfigItem("Mock Token Config", new List<KeyValuePair<string, bool>>()
            { 
                new KeyValuePair<string,bool>("Mock Token 1",true),
                new KeyValuePair<string,bool>("Mock Token 2",true),
                new KeyValuePair<string,bool>("Mock Token 3",true)
            }, null));            
            LoadPropertyItem(new PropertyTokenSeparatorItem("Mock Token Separator", new List<KeyValuePair<string, SeparatorInfoInfo>>() 
            { 
                new KeyValuePair<string,SeparatorInfoInfo>("MockToken 1",new SeparatorInfoInfo("Mock Separator 1", true)), 
                new KeyValuePair<string,SeparatorInfoInfo>("MockToken 2",new SeparatorInfoInfo("Mock Separator 2", false)),
                new KeyValuePair<string,SeparatorInfoInfo>("MockToken 3",new SeparatorInfoInfo("Mock Separator 3", true))
            }, 32, null));
            LoadPropertyItem(new PropertyValueDescriptionListItem("Value Description", null,0, 16, 32,null, "Mock values must be unique.", "Mock", "Apply the mock change?"));
            LoadPropertyItem(new PropertyVaultFileItem("Vault File List Label:", null,"Scheme"));

            // The log starts with a fixed heading; both handlers only append to it.
            Console = "Log";
        }

        /// <summary>
        /// Records a change to the categories item's collection as the event args' text plus the
        /// first new item, then notifies bindings of Console.
        /// </summary>
        void MockNodePM_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Console += "\n";
            Console += e.ToString() + " : " + e.NewItems[0].ToString();
            FirePropertyChanged("Console");
        }

        /// <summary>
        /// Builds one container holding two named groups, each with its own items, and loads it as
        /// a single entry; only the container goes through LoadPropertyItem, so only it gets
        /// item_PropertyChanged directly.
        /// </summary>
        private void LoadGroupProperty()
        {
            PropertyItemGroups groups = new PropertyItemGroups("Mock Group Item", new List<IPropertyItemGroup>
            {
                new PropertyItemGroup("Mock Solution", new List<IPropertyItem>()
                { 
                   new PropertyTokenMappingNoSLNTokenCategoryMaxWordsItem(new List<NoSolutionMapping>(),populateCategoryList(),""),
                   new PropertySensitivityRangeItem(null, 50, 80)
                }),
                new PropertyItemGroup("Mock No Solution", new List<IPropertyItem>()
                { 
                    new PropertyTokenMappingSLNTokenCategorysItem(new List<SolutionMapping>(),populateCategoryList())
                })
            });
            LoadPropertyItem(groups);
        }

        /// <summary>
        /// Returns a new selection item over four fixed strings on every call; the constructor
        /// calls it twice, once to load it and once just for its Items.
        /// </summary>
        private IPropertyStringListSelectionItem populateStringListSelectionItem()
        {
            IList<string> items = new List<string>();
            items.Add("STRING 0");
            items.Add("STRING 1");
            items.Add("STRING 2");
            items.Add("STRING 3");
            return new PropertyStringListSelectionItem("String List Selection:", 1, items);
        }

        private IPropertyItem populateEntityListSelectionItem()
        {
            IList<IEntity> items = new List<IEntity>();
            items.Add(new MockEntity("Entity 0", "MockType"));
            items.Add(new MockEntity("Entity 1", "MockType"));
            items.Add(new MockEntity("Entity 2", "MockType"));
            items.Add(new MockEntity("Entity 3", "MockType"));

            return new PropertyEntityListSelectionItem("Entity List Selection:", "Open Entity Label", 1, items);
        }
        public IEnumerable<IPropertyItem> PropertyItems
        {
            get { return items; }
        }

        public string Name
        {
            get { return "Mock name"; }
        }

        /// <summary>
        /// The setter is private and an auto-property raises no notification, so every change is
        /// followed by an explicit FirePropertyChanged("Console").
        /// </summary>
        public string Console { get; private set; }


        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises PropertyChanged with the given name only when at least one handler is attached;
        /// with no listener it does nothing.
        /// </summary>
        protected void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Single registration point: each item is added to the exposed list and watched for
        /// property changes, so the log covers every loaded item.
        /// </summary>
        private void LoadPropertyItem(IPropertyItem item)
        {
            items.Add(item);
            item.PropertyChanged += item_PropertyChanged;
        }

        /// <summary>
        /// Logs a change by using reflection to find the property named in the event on the
        /// sender's runtime type, then reading its current value. For example, a change on an
        /// integer item appends the item's text, the property name and the new value.
        /// </summary>
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender != null)
            {
                // This name is dropped before the reflection lookup, which needs a name matching a
                // real property of the sender.
                if(e.PropertyName.Equals("INNER_PROPERTY_CHANGED"))
                    return;

                var p = sender.GetType().GetProperty(e.PropertyName);
                var v = p.GetValue(sender, null);
                Console += sender.ToString() + " : " + e.PropertyName + " Changed : " + v.ToString();
                Console += "\n";                 
                FirePropertyChanged("Console");
            }
        }

        #region private PropertyCategoryItem populateChangableListSelectionItem() 
        /// <summary>
        /// Also captures the current thread's dispatcher and creates the timer that later changes
        /// this item's selection, so it must be called on the thread that owns the view.
        /// </summary>
        private PropertyCategoryItem populateChangableListSelectionItem()
        {
            IList<AbbrevDescInfo> items = populateCategoryList();
            uiDispatcher = Dispatcher.CurrentDispatcher;
            categoryItem = new PropertyCategoryItem("Category Lis Selction:", 1, items);
            // The interval is in milliseconds: 5000 gives five seconds between Elapsed events.
            categoryTimer = new System.Timers.Timer(5000);
            categoryTimer.Elapsed += OnCategoryTimerElapsed;
            return categoryItem;
        }

        /// <summary>
        /// Static and stateless; returns a new list with entries A0 to A3 on every call, so no two
        /// callers share a list.
        /// </summary>
        private static IList<AbbrevDescInfo> populateCategoryList()
        {
            List<AbbrevDescInfo> retVal = new List<AbbrevDescInfo>();

            retVal.Add(new AbbrevDescInfo("A0", "AbbrevDescInfo0", "A0-AbbrevDescInfo0"));
            retVal.Add(new AbbrevDescInfo("A1", "AbbrevDescInfo1", "A1-AbbrevDescInfo0"));
            retVal.Add(new AbbrevDescInfo("A2", "AbbrevDescInfo2", "A2-AbbrevDescInfo0"));
            retVal.Add(new AbbrevDescInfo("A3", "AbbrevDescInfo3", "A3-AbbrevDescInfo0"));
            return retVal;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so the
        /// selection change is posted to uiDispatcher instead of being set directly.
        /// </summary>
        private void OnCategoryTimerElapsed(object sender, ElapsedEventArgs e)
        {
            List<AbbrevDescInfo> items = new List<AbbrevDescInfo>();
            items.AddRange(categoryItem.Items);
            items.AddRange(categoryItem.Items);
            uiDispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(
                    delegate()
                    {
                        // Runs on the dispatcher's thread, where bound controls can safely observe
                        // the new selection.
                        categoryItem.SelectedIndex = 2;
                    }));
        }

        #endregion

        /// <summary>
        /// Returning false makes PropertiesPresenter.IsEditable true whenever this node is
        /// selected.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        #region IPropertyItem


        public IPropertyTextItem Note
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Together with the empty ValidationErrorMSG, this means the presenter never reports a
        /// validation error for this node.
        /// </summary>
        public bool ValidateChanges()
        {
            return true;
        }

        public string ValidationErrorMSG
        {
            get { return string.Empty; }
        }
        #endregion
        #region IDefinitionNodePM

        public void Recover()
        {
            throw new NotImplementedException();
        }

        public string Type
        {
            get { return "MockNodePM"; }
        }

        public string ID
        {
            get { return "MockNodePM"; }
        }

        public void Hibernate()
        {
            throw new NotImplementedException();
        }

        public IList<IQKBEntity> GetOpenableEntities()
        {
            throw new NotImplementedException();
        }

        public IQKBDefinition Definition
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsRecovering
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsDisabledByPreviousNode
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        /// <summary>
        /// Minimal fuzziness item. The base receives the IPropertyFuzzinessItem type, the three
        /// preset values return a new default Fuzziness on every read, and only CustomValue keeps
        /// state between calls.
        /// </summary>
        private class MockPropertyFuzzinessItem : PropertyItemBase, IPropertyFuzzinessItem
        {
            private Fuzziness custom = new Fuzziness();

            public MockPropertyFuzzinessItem() 
                : base(typeof(IPropertyFuzzinessItem))
            {

            }
            public int SelectedIndex { get; set; }

            public Fuzziness HighValue
            {
                get { return new Fuzziness(); }
            }

            public Fuzziness MediumValue
            {
                get { return new Fuzziness(); }
            }

            public Fuzziness LowValue
            {
                get { return new Fuzziness(); }
            }

            public Fuzziness CustomValue
            {
                get { return custom; }
                set { custom = value; }
            }

            public void FireCustomValue()
            {
            }

            public bool IsExistPhoneticsLib
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public bool IsSuggestionCaseSensitive
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }
        }
    }
}
