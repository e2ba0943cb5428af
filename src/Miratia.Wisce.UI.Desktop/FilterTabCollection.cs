/*
 * A BindingList of tabs, so list edits raise ListChanged.
 */
using System.ComponentModel;

namespace Miratia.Wisce.UI.Desktop
{
	internal class FilterTabCollection : BindingList<FilterTab>
	{
		internal FilterTabCollection()
		{
		}
	}
}
