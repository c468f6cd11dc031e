/*
 * Lazily creates a single shared UI object and exposes it both statically and through an instance
 * property.
 */
using System.Linq.Expressions;

namespace ObbeNor
{
	class GlobalsProvider
	{
		public UI UI
		{
			get
			{
				return Globals.UI;
			}
		}
	}

	static class Globals
	{
		static UI ui = null;
		public static UI UI
		{
			get
			{
				if (ui == null)
				{
					ui = new UI();
				}
				return ui;
			}
		}
	}
}
