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
			mRegistered = new List<UICommandBase>();
		}

		static UICommands()
		{
			_default = new UICommands();	// This ensures the default instance has a chance of being there as defaults
			_default.Register(typeof(UICommands).Assembly);				// Register the controllers within this assembly
		}

		static public UICommands Default
		{
			get { return _default; }
		}

		public void Register(UICommandBase command)
		{
			if (!mRegistered.Contains(command))
				mRegistered.Add(command);
		}

		/// <summary>
		/// Registers one instance of each concrete command of the assembly that has a parameterless constructor.
		/// </summary>
		public void Register(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (type.IsSubclassOf(typeof(UICommandBase)) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null && Get(type) == null)
					Register((UICommandBase)Activator.CreateInstance(type));
			}
		}

		public void Unregister(UICommandBase command)
		{
			mRegistered.Remove(command);
		}

		public T Get<T>() where T : UICommandBase
		{
			return (T)Get(typeof(T));
		}

		public UICommandBase Get(string name)
		{
			return mRegistered.Find(command => command.Name == name || command.GetType().Name == name);
		}

		public UICommandBase Get(Type type)
		{
			return mRegistered.Find(command => command.GetType() == type);
		}

		/// <summary>
		/// Invokes the executable command whose accelerator is the key; false when none has it.
		/// </summary>
		public bool ProcessKeys(Keys keys)
		{
			UICommandBase command = mRegistered.Find(c => c.Accelerator == keys && c.Accelerator != Keys.None);
			if (command == null)
				return false;
			command.Refresh();
			if (!command.CanExecute)
				return false;
			command.Invoke();
			return true;
		}

		public void Refresh()
		{
			mRegistered.ForEach(command => command.Refresh());
		}

		#region IDisposable Members

		public void Dispose()
		{
			mRegistered.ForEach(command => command.Dispose());
			mRegistered.Clear();
		}

		#endregion
	}
}
