/*
 * Behaviours that run at the end of a command's own work: each is registered for a command type
 * and runs for every command of that type or a type derived from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miratia.WISCE.UI
{
    public static class BehaviourProvider
    {
        private static readonly List<KeyValuePair<Type, Action<UICommandBase>>> behaviours = new List<KeyValuePair<Type, Action<UICommandBase>>>();

        public static void Register<T>(Action<T> behaviour) where T : UICommandBase
        {
            lock (behaviours)
                behaviours.Add(new KeyValuePair<Type, Action<UICommandBase>>(typeof(T), command => behaviour((T)command)));
        }

        public static void ExecuteAll(UICommandBase command)
        {
            KeyValuePair<Type, Action<UICommandBase>>[] matching;
            lock (behaviours)
                matching = behaviours.Where(x => x.Key.IsInstanceOfType(command)).ToArray();
            foreach (KeyValuePair<Type, Action<UICommandBase>> behaviour in matching)
                behaviour.Value(command);
        }
    }
}
