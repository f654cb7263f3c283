/*
 * What a view exposes for searching: its items, scrolling to an item, and selection.
 */
using System.Collections;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Services
{
	public interface IFindInView
	{
		IList Items { get; }

		void ScrollIntoView(object item);

		object SelectedItem { get; set; }
	}
}
