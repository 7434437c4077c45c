/*
 * Declares a focus-change handler taking a Unity Object and whether it now has focus.
 */
using UnityEngine;

namespace Briletro
{
	public interface ILegacyUIFocusChangeListener
	{
		void OnFocusChange(Object element, bool hasFocus);
	}
}
