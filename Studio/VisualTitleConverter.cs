/*
 * Turns the view shown in a main-window tab into its visual's title, for one-way WPF bindings
 * only, since ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.Studio
{
    /// <summary>
    /// Gives the title of the visual whose view a tab of the main window shows.
    /// </summary>
    public class VisualTitleConverter : IValueConverter
    {
        private readonly IVisualsManager visuals;

        public VisualTitleConverter(IVisualsManager visuals)
        {
            this.visuals = visuals;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Takes the first visual whose View is this very instance, compared by reference
            // rather than Equals; when no visual matches, the title is null.
            IVisualPresenter visual = visuals.Visuals.FirstOrDefault(v => ReferenceEquals(v.View, value));
            return visual == null ? null : visual.Title;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
