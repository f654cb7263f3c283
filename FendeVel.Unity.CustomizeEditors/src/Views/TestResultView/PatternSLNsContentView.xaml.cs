/*
 * Lays out several solution views side by side in SLNGrid. Each SolutionPM gets its own ISLNView
 * from the container, placed in an Auto-width column. Every solution after the first is preceded
 * by a 5-pixel column holding a GridSplitter for resizing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    /// <summary>
    /// Interaction logic for PatternSLNsContentView.xaml
    /// </summary>
    public partial class PatternSLNsContentView : UserControl, IPatternContentView
    {
        private IUnityContainer container;
        public PatternSLNsContentView(IUnityContainer container)
        {
            InitializeComponent();

            this.container = container;
        }

        #region IPatternContentView Members

        public object Model
        {
            set
            {
                PatternSLNsContent content = value as PatternSLNsContent;
                foreach (SolutionPM pm in content.SLNPMs)
                {
                    // Solution i sits in column 2i, and each later one has a splitter column at
                    // 2i-1. With indices 0, 1 and 2 the columns run sln, splitter, sln, splitter,
                    // sln (0 to 4). Definitions are appended in loop order, so this lines up only
                    // when SLNPMs come ordered by Index from 0 with no gaps.
                    if (pm.Index != 0)
                    {
                        this.SLNGrid.ColumnDefinitions.Add(new ColumnDefinition()
                            {
                                Width = new GridLength(5.0     , GridUnitType.Pixel)
                            });

                        GridSplitter gridSplitter = new GridSplitter()
                        {
                            HorizontalAlignment = HorizontalAlignment.Center,
                            VerticalAlignment = VerticalAlignment.Stretch
                        };

                        gridSplitter.SetValue(Grid.ColumnProperty, pm.Index * 2 - 1);
                
                        this.SLNGrid.Children.Add(gridSplitter);
                    }
                    this.SLNGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    // The resolved view gets the SolutionPM as its Model and must be a UserControl
                    // to be placed in the grid.
                    ISLNView slnView = container.Resolve<ISLNView>();
                    slnView.Model = pm;
                    (slnView as UserControl).SetValue(Grid.ColumnProperty, pm.Index * 2);
                    this.SLNGrid.Children.Add(slnView as UserControl);
                }
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion
    }
}
