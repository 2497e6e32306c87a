/*
 * Presents a scenario handler response as a start or stop action on a named handler. The wrapped
 * HandlerType stores the state as ON or OFF, and this view model mirrors it in a NewStateEnum
 * field set in the constructor and kept in step by the NewState setter.
 */
using System.Collections.Generic;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class HandlerResponse: ResponseBase
    {
        public Zalrevel.ScenarioFileLib.HandlerType Handler
        {
            get { return handler; }
        }

        public string UniqueId => handler.Name;

        public HandlerResponse(Zalrevel.ScenarioFileLib.HandlerType handler, DeleteResponseDelegate delete, BrowseResponseDelegate browse)
            : base(handler, delete, browse)
        {  
            this.handler = handler;

            // OFF maps to Stop and every other stored value to Start.
            newState = handler.NewState == OnOffEnum.OFF ? NewStateEnum.Stop : NewStateEnum.Start;
        }

        public override bool EqualsResponse(IResponseType other)
        {
            return other == handler;
        }

        public override string ValueText
        {
            get { return handler.Name; }
        }

        public override string DisplayName
        {
            get
            {
                // Built from the translated state name, a space and the lowercased handler text,
                // so it reads differently for Start and Stop.
                return Localization.TranslateEnum(NewState) + " " + SimDesigner.Resources.Application.Text_Handler.ToLower();
            }
        }

        public string Name
        {
            get { return handler.Name; }
            set
            {
                if (handler.Name == value)
                    return;
                handler.Name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public NewStateEnum NewState
        {
            get { return newState; }
            set
            {
                if (newState == value)
                    return;
                newState = value;
                // Stop writes OFF and Start writes ON, matching the mapping used in the
                // constructor.
                if (newState == NewStateEnum.Stop)
                    handler.NewState = OnOffEnum.OFF;
                else
                    handler.NewState = OnOffEnum.ON;
                NotifyOfPropertyChange(() => NewState);
                // IsNewStateStart is derived from NewState, so it must be announced here for
                // bindings to refresh.
                NotifyOfPropertyChange(() => IsNewStateStart);
            }
        }

        public bool IsNewStateStart
        {
            get { return NewState == NewStateEnum.Start; }
        }

        public List<NewStateEnum> NewStateItems
        {
            get { return Tools.GetNames<NewStateEnum>(); }
        }

        private HandlerType handler;
        private NewStateEnum newState;
    }
}
