/*
 * Represents a scenario event that fires on the states of head tilt and jaw thrust, combined by
 * AND or OR. getAttributes saves the three settings as a three-letter string, and UnPackAttributes
 * reads them back. The same settings drive the condition expression from getAssociatedCode, the
 * display label from getIdentification and the condition tree from writeToUnifiedFormat. Labels
 * use one wording in scenario mode and another outside it.
 */
using System;
using Zalrevel.ScenarioFileLib;
using SAPSMenuItemsLib;

namespace SimMan
{
    public class HeadTilt_ChinLift_Event_Seperate : ScenarioElement
    {
        /// <summary>
        /// Chooses how the two checks are combined. The numeric values 0 and 1 are never written to
        /// the attribute string, which uses letters instead.
        /// </summary>
        private enum LogicEnum { or = 0, and = 1 };
        /// <summary>
        /// True when head tilt must be applied and false when it must be released; jawThrust has
        /// the same meaning for jaw thrust.
        /// </summary>
        private bool headTilt;
        private bool jawThrust;
        private LogicEnum logic;

        /// <summary>
        /// Constructor
        /// </summary>
        public HeadTilt_ChinLift_Event_Seperate()
            : base()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        /// <summary>
        /// Tells whether or not this element is an event or a subplot
        /// </summary>
        /// <returns>True if event type, otherwise False</returns>
        override public bool isEventType()
        {
            // This element is an event type
            return true;
        }

        /// <summary>
        /// Creates the string that gives the destinction for how to proceed or cancel a from this element
        /// </summary>
        public override void setAttributes()
        {
            // The cancel attributes are the same encoded string that is saved, for example "HoJ".
            theCancelAttributes = getAttributes();
        }

        /// <summary>
        /// Decodes the attributes of this spot
        /// </summary>
        /// <param name="attributes">The string to decode</param>
        override public void UnPackAttributes(string attributes)
        {
            // Each setting is found by its uppercase letter anywhere in the string, so order does
            // not matter, and the lowercase placeholders never match: "uAr" gives no head tilt,
            // AND and no jaw thrust. Null or empty input gives both released with OR.
            if (attributes == null)
                attributes = "";
            if (attributes.Contains("H"))
                headTilt = true;
            else
                headTilt = false;
            if (attributes.Contains("A"))
                logic = LogicEnum.and;
            else
                logic = LogicEnum.or;
            if (attributes.Contains("J"))
                jawThrust = true;
            else
                jawThrust = false;
        }

        /// <summary>
        /// Encodes the spot parameters into a string for saving to file
        /// </summary>
        override public string getAttributes()
        {
            // The result is always three characters, one per setting in the order head tilt,
            // logic, jaw thrust, with uppercase for set and lowercase for unset. Head tilt set, OR
            // and jaw thrust unset gives "Hor".
            string attr = "";

            if (headTilt)
                attr += "H";
            else
                attr += "u";

            if (logic == LogicEnum.and)
                attr += "A";
            else
                attr += "o";

            if (jawThrust)
                attr += "J";
            else
                attr += "r";

            return attr;
        }

        /// <summary>
        /// Returns a list of variables, states and signals with values that needs checking in order to see 
        /// if the criteria for execution is met
        /// </summary>
        /// <returns></returns>
        override public string getAssociatedCode()
        {
            // The jaw thrust clause comes first, then the operator, then the head tilt clause.
            // Applied head tilt is tested as $T_Down and released head tilt as $T_Up, while jaw
            // thrust is tested as $ON or $OFF. With head tilt set, AND and jaw thrust unset, the
            // result joins the $OFF clause and the $T_Down clause with &&.
            string code = "";

            if (jawThrust)
                code = "( ($SigNo == $S_JAWTHRUSTPOS) && (${JawThrustPos.JawThrustPos} == $ON) )";
            else
                code = "( ($SigNo == $S_JAWTHRUSTPOS) && (${JawThrustPos.JawThrustPos} == $OFF) )";
            if (logic == LogicEnum.and)
                code = code + " && ";
            else
                code = code + " || ";

            if (headTilt)
                code = code + "( ($SigNo == $S_HEADTILTPOS) && (${HeadTiltPos.HeadTiltPos} == $T_Down) )";
            else
                code = code + "( ($SigNo == $S_HEADTILTPOS) && (${HeadTiltPos.HeadTiltPos} == $T_Up) )";

            return code;
        }

    
        /// <summary>
        /// Creates the identification string
        /// </summary>
        /// <returns></returns>
        override public string getIdentification()
        {
            // In scenario mode a released state is shown as a Released prefix; otherwise each part
            // gets an Activated or Released suffix. With head tilt released, OR and jaw thrust
            // applied, the second style gives "Head Tilt Released Or Jaw thrust Activated" in
            // untranslated form.
            string str = "";
            if (RuntimeModeController.IsScenarioMode())
            {
                if (headTilt)
                    str = str + Params.resTranslate("Head Tilt");
                else
                    str = str + Params.resTranslate("Released") + " " + Params.resTranslate("Head Tilt");
                if (logic == LogicEnum.and)
                    str = str + " " + Params.resTranslate("And");
                else
                    str = str + " " + Params.resTranslate("Or");
                if (jawThrust)
                    str = str + " " + Params.resTranslate("Jaw thrust");
                else
                    str = str + " " + Params.resTranslate("Released") + " " + Params.resTranslate("Jaw thrust");
                return str;
            }
            if (headTilt)
                str = str + Params.resTranslate("Head Tilt") + " " + Params.resTranslate("Activated");
            else
                str = str + Params.resTranslate("Head Tilt")+ " " + Params.resTranslate("Released");
            if (logic == LogicEnum.and)
                str = str + " " + Params.resTranslate("And");
            else
                str = str + " " + Params.resTranslate("Or");
            if (jawThrust)
                str = str + " " + Params.resTranslate("Jaw thrust") + " " + Params.resTranslate("Activated");
            else
                str = str + " " + Params.resTranslate("Jaw thrust") + " " + Params.resTranslate("Released");
            return str;
        }
        /// <summary>
        /// Identification depended on heading and state
        /// </summary>
        /// <returns></returns>
        string getSpecificIdentification(bool headTilt, bool state)
        {
            // The headTilt parameter hides the field and chooses which half is labelled, while
            // state gives its value. The wording follows the same two styles as getIdentification.
            string str = "";
            if (RuntimeModeController.IsScenarioMode())
            {
                if (headTilt)
                {
                    if (state)
                        str = str + Params.resTranslate("Head Tilt");
                    else
                        str = str + Params.resTranslate("Released") + " " + Params.resTranslate("Head Tilt");
                }
                else
                {
                    if (state)
                        str = str + Params.resTranslate("Jaw thrust");
                    else
                        str = str + Params.resTranslate("Released") + " " + Params.resTranslate("Jaw thrust");
                }
                return str;
            }
            if (headTilt)
            {
                if (state)
                    str = str + Params.resTranslate("Head Tilt") + " " + Params.resTranslate("Activated");
                else
                    str = str + Params.resTranslate("Head Tilt") + " " + Params.resTranslate("Released");
            }
            else
            {
                if (state)
                    str = str + Params.resTranslate("Jaw thrust") + " " + Params.resTranslate("Activated");
                else
                    str = str + Params.resTranslate("Jaw thrust") + " " + Params.resTranslate("Released");
            }
            return str;
        }
        public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
        {
            IConditionType cond;
            // Each half becomes a condition built from its tag and label, with the third argument
            // set to the negation of its flag. The out value of these two calls is overwritten
            // below.
            AnyConditionType head = Unified.getConditionFromTag("Head tilt/chin lift", getSpecificIdentification(true, headTilt), !headTilt, out cond);
            AnyConditionType jaw = Unified.getConditionFromTag("Jaw thrust", getSpecificIdentification(false, jawThrust), !jawThrust, out cond);
            // Head tilt is always the left term and jaw thrust the right, under an And or Or node.
            // That node is set on the new wrapper s1, which is added to conditions, and the node
            // itself is returned.
            AnyConditionType s1 = new AnyConditionType();
            if (logic == LogicEnum.and)
            {
                Zalrevel.ScenarioFileLib.AndConditionType and = new AndConditionType();
                s1.AndCondition = and;
                and.LeftTerm = head;
                and.RightTerm = jaw;
                cond = and;
            }
            else
            {
                Zalrevel.ScenarioFileLib.OrConditionType or = new OrConditionType();
                s1.OrCondition = or;
                or.LeftTerm = head;
                or.RightTerm = jaw;
                cond = or;
            }

            conditions.ConditionCol.Add(s1);
            return cond;
        }
    }

}
