// Stand-in for NetParamLibCS, the parameter types of the simulator's parameter-server client. The
// parameter server is outside; here a parameter is an in-process value whose listeners are told
// of every change.
using System;

namespace NetParamLibCS
{
    /// <summary>Variable parameters are measured by the simulator; control parameters steer it.</summary>
    public enum ParameterType
    {
        Variable,
        Control
    }

    /// <summary>A named parameter of the server.</summary>
    public abstract class ParameterDoc
    {
        private EventHandler valueListeners;

        protected ParameterDoc(string name, ParameterType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }

        public ParameterType Type { get; }

        public void AddValueListener(EventHandler listener)
        {
            valueListeners += listener;
        }

        public void RemoveValueListener(EventHandler listener)
        {
            valueListeners -= listener;
        }

        protected void OnValueChanged()
        {
            valueListeners?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A parameter holding a value of type T; setting a new value notifies the listeners.</summary>
    public class ParameterDocValue<T> : ParameterDoc
    {
        private T value;

        public ParameterDocValue(string name, ParameterType type, T value)
            : base(name, type)
        {
            this.value = value;
        }

        public T paramValue
        {
            get { return value; }
            set
            {
                if (Equals(this.value, value)) return;
                this.value = value;
                OnValueChanged();
            }
        }
    }
}
