/*
 * Stores actions in a dictionary keyed by the pair of action type and target name, and finds them
 * by that pair. The key tuple compares by value, so a key rebuilt from the same pair finds the
 * stored action.
 */
using System;
using System.Collections.Generic;

using Miratia.WISCE.DTOs.Diagramming;

namespace Miratia.WISCE.Entities.Actions
{
	/// <summary>
	/// An action manager keeps the registered actions by action type and target name
	/// </summary>
	public class ActionManager
	{
		AppEntity App;
		Dictionary<Tuple<ActionType, string>, IAction> Actions;

		public ActionManager(AppEntity app)
		{
			App = app;
			Actions = new Dictionary<Tuple<ActionType, string>, IAction>();
		}

		public void RegisterAction(IAction action)
		{
			// Add throws if an action with the same type and target is already registered. A null
			// action gives a null key, which the dictionary also rejects.
			Actions.Add(GetKey(action), action);
		}

		public void UnregisterAction(IAction action)
		{
			Actions.Remove(GetKey(action));
		}

		public IAction FindAction(ActionType actionType, string targetName)
		{
			Tuple<ActionType, string> key = GetKey(actionType, targetName);

			if (Actions.ContainsKey(key))
				return Actions[key];

			return null;
		}

		public Tuple<ActionType, string> GetKey(IAction action)
		{
			if (action == null)
				return null;

			return new Tuple<ActionType,string>(action.ActionType, action.TargetName);
		}

		public Tuple<ActionType, string> GetKey(ActionType actionType, string target)
		{
			return new Tuple<ActionType,string>(actionType, target);
		}
	}
}
