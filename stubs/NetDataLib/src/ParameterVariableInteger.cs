// Stand-in for NetDataLib of the simulator's parameter-server client: the integer variable that
// the simulator streams (e.g. its clock in centiseconds).
using NetParamLibCS;

namespace NetDataLib
{
    public class ParameterVariableInteger : ParameterDocValue<int>
    {
        public ParameterVariableInteger(string name, int value)
            : base(name, ParameterType.Variable, value)
        {
        }
    }
}
