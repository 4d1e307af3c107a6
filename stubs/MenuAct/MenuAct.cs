// Stand-in for com.briririo.assets.scripts.MenuAct: one entry of the main menu's back stack, whose
// MenuPop event undoes what the entry opened.
using System;

namespace com.briririo.assets.scripts
{
	public class MenuAct
	{
		public event Action MenuPop;

		/// <summary>Raises MenuPop.</summary>
		public void PopMenu() => MenuPop?.Invoke();
	}
}
