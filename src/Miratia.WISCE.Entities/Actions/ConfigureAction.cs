/*
 * Binds a panel and a target node name into an action whose type is the enum's default value and
 * whose Execute returns true.
 */
using Miratia.WISCE.DTOs.Filters;

namespace Miratia.WISCE.Entities.Actions
{
	public class ConfigureAction : IAction
	{
		AppEntity App;
		PanelEntity View;
		string TargetNode;

		public ConfigureAction(PanelEntity panel, string targetName)
		{
			View = panel;
			TargetNode = targetName;
		}

		public DTOs.Diagramming.ActionType ActionType
		{
			get { return default(DTOs.Diagramming.ActionType); }
		}

		public string TargetName
		{
			get { return TargetNode; }
		}


		public bool Execute()
		{
			return true;
		}
	}
}
