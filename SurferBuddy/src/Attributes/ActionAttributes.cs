using System;

namespace SurferBuddy.Attributes{
    /// <summary>
    /// Action classes and methods. AllowMultiple lets one method carry several actions, each with its own name,
    /// default flag and group types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method,AllowMultiple=true)]
	public class ActionAttributes:Attribute{
		public ActionAttributes() { }
		
		private string _ActionName;

		public string ActionName
		{
			get { return _ActionName; }
			set { _ActionName = value; }
		}
		private bool _IsDefaultAction;

		public bool IsDefaultAction
		{
			get { return _IsDefaultAction; }
			set { _IsDefaultAction = value; }
		}
		private SurferBuddy.Enums.GroupTypes[] _ActionsGroupTypes;

		public SurferBuddy.Enums.GroupTypes[] ActionsGroupTypes
		{
			get { return _ActionsGroupTypes; }
			set { _ActionsGroupTypes = value; }
		}

	}
}
