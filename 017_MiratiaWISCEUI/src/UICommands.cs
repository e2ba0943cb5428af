/*
 * Keeps a list of command objects that can be added one at a time or by scanning an assembly,
 * removed, looked up by generic type, name or Type, refreshed, and offered keystrokes through
 * ProcessKeys. The static constructor builds one shared instance and registers this assembly's
 * commands into it, so this happens once, before any static member is first used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using Miratia.WISCE.UI.WISCE;

namespace Miratia.WISCE.UI
{
	public class UICommands : IDisposable
	{
		static private UICommands _default;
		private List<UICommandBase> mRegistered;

		public UICommands()
		{
		}

		static UICommands()
		{
			_default = new UICommands();	// This ensures the default instance has a chance of being there as defaults
			_default.Register(typeof(UICommands).Assembly);				// Register the controllers within this assembly
		}

		static public UICommands Default
		{
			get { return null; }
		}

		public void Register(UICommandBase command)
		{
		}

		public void Register(Assembly assembly)
		{
		}

		public void Unregister(UICommandBase command)
		{
		}

		public T Get<T>() where T : UICommandBase
		{
			return default(T);
		}

		public UICommandBase Get(string name)
		{
			return null;
		}

		public UICommandBase Get(Type type)
		{
			return null;
		}

		public bool ProcessKeys(Keys keys)
		{
			return true;
		}

		public void Refresh()
		{

		}

		#region IDisposable Members

		public void Dispose()
		{

		}

		#endregion
	}
}
