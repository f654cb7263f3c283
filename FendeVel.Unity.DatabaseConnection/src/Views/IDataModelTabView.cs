/*
 * A selectable data-model tab for one table. Refresh redraws it, showing only key columns and all
 * related tables as the flags choose. It also prints, saves at a given zoom, and zooms in, out or
 * back to the default.
 */
using System.Windows;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Views
{
	public interface IDataModelTabView : ISelectionProvider
	{
		ITable Model { get; set; }
		object Commands { set; }
		void Refresh(bool onlyShowKey, bool showAllRelatedTables);
		void PrintView();
		void SaveAs(double zoomValue);
		void ZoomReset();
		void ZoomIn(int val);
		void ZoomOut(int val);
		event DependencyPropertyChangedEventHandler IsVisibleChanged;
	}
}
