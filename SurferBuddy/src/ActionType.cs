/*
 * Holds one action entry: a display name, the Type that implements it, a default flag and the
 * group types it belongs to, all as plain read-write properties.
 */
using SurferBuddy.Enums;
using System;
using System.Collections.Generic;

namespace SurferBuddy
{
    public class ActionType
    {
        private string _ActionName;
        private Type _Action;
        private bool _IsDefaultAction;
        /// <summary>
        /// Starts empty so callers can add group types without a null check; the getter returns
        /// this same list, and the setter may swap in any list, including null.
        /// </summary>
        private List<GroupTypes> _ActionsGroupTypes = new List<GroupTypes>() { };

        public ActionType(string parActionName, Type parAction, bool parIsDefaultAction)
        {
            _ActionName = parActionName;
            _Action = parAction;
            _IsDefaultAction = parIsDefaultAction;
        }

        public string ActionName
        {
            get { return _ActionName; }
            set { _ActionName = value; }
        }
        public Type Action
        {
            get { return _Action; }
            set { _Action = value; }
        }
        public bool IsDefaultAction
        {
            get { return _IsDefaultAction; }
            set { _IsDefaultAction = value; }
        }
        public List<GroupTypes> ActionsGroupTypes
        {
            get { return _ActionsGroupTypes; }
            set { _ActionsGroupTypes = value; }
        }
    }
}
