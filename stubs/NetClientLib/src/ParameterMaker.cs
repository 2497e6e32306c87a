// Stand-in for NetClientLib, the client of the simulator's parameter server. The server is
// outside; this stand-in is an in-process server: a host declares the parameters it serves with
// ServeParameter, and createServerMirrorParameter hands every client list the same mirror, so a
// value set on it reaches all listeners.
using System;
using System.Collections.Generic;
using NetDataLib;
using NetParamLibCS;

namespace NetClientLib
{
    public class ParameterMaker
    {
        private static readonly ParameterMaker instance = new ParameterMaker();

        private readonly Dictionary<string, ParameterDoc> served = new Dictionary<string, ParameterDoc>();

        public static ParameterMaker sGet()
        {
            return instance;
        }

        /// <summary>
        /// Declares a parameter of the server; an integer variable becomes a
        /// <see cref="ParameterVariableInteger"/>. Declaring it again replaces it.
        /// </summary>
        public ParameterDocValue<T> ServeParameter<T>(string name, ParameterType type, T value)
        {
            ParameterDocValue<T> parameter = type == ParameterType.Variable && typeof(T) == typeof(int)
                ? (ParameterDocValue<T>)(object)new ParameterVariableInteger(name, (int)(object)value)
                : new ParameterDocValue<T>(name, type, value);
            lock (served) served[name] = parameter;
            return parameter;
        }

        /// <summary>
        /// The mirror of a served parameter in the client's list, or null when the server has no
        /// parameter of that name and kind.
        /// </summary>
        public ParameterDoc createServerMirrorParameter(string listName, string name, ParameterType type)
        {
            lock (served)
            {
                return served.TryGetValue(name, out var parameter) && parameter.Type == type ? parameter : null;
            }
        }
    }
}
