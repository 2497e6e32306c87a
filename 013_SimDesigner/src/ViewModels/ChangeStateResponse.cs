/*
 * Response that sends a condition to another state: the chosen state is not stored in this object
 * but in the embedded condition's NextId, and the constructor's frame list only supplies the
 * choices by id. Deleting the response resets NextId to 0 before the base delete runs.
 */
using System;
using System.Collections.Generic;
using Zalrevel.ScenarioFileLib;
using SimDesigner.Resources;

namespace SimDesigner.ViewModels
{
    public class ChangeStateResponse : ResponseBase
    {
        /// <summary>
        /// States by id; duplicate ids in the frame list make Dictionary.Add throw in the
        /// constructor, and a null list leaves no choices.
        /// </summary>
        private Dictionary<uint, State> states = new Dictionary<uint, State>();
        private ConditionViewModel embeddedCondition;
        public ChangeStateResponse(ConditionViewModel embeddedCondition, List<State> Frames, DeleteResponseDelegate delete)
            : base(null, delete, null)
        {
            if (Frames != null)
            {
                foreach (State s in Frames)
                {
                    this.states.Add(s.Id, s);
                }
            }
            this.embeddedCondition = embeddedCondition;
        }

        public override bool CanSetDelay
        {
            get
            {
                return false;
            }
        }

        public override bool EqualsResponse(IResponseType other)
        {
            // Matches any other ChangeStateResponse, whichever state each one targets.
            return other is ChangeStateResponse;
        }

        public override void DeleteResponse()
        {
            embeddedCondition.NextId = 0;
            base.DeleteResponse();
        }

        public override string ValueText
        {
            get
            {
                // An empty string is shown when no state is chosen.
                if (SetState == null)
                {
                    return "";
                }
                return SetState.ToString();
            }
        }

        public override string DisplayName
        {
            get
            {
                return SimDesigner.Resources.Application.ChangeStateResponse_GoToState;
            }
        }

        public override bool IsEditing
        {
            get
            {
                // Always reports editing, and the setter ignores writes, so this response stays in
                // edit mode.
                return true;
            }
            set
            {
            }
        }

        public State SetState
        {
            get
            {
                // Null when NextId is 0 or names no known state.
                if (this.states.ContainsKey(embeddedCondition.NextId))
                {
                    return this.states[embeddedCondition.NextId];
                }
                return null;
            }
            set
            {
                embeddedCondition.NextId = value.Id;
            }
        }

        public ICollection<State> SetStateItems
        {
            get
            {
                return states.Values;
            }
        }

        public class State
        {
            public UInt32 Id;
            public String Name;

            /// <summary>
            /// Returns Name so lists and combo boxes show the state's name.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
