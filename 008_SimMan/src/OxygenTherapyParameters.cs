/*
 * Maps each OxygenTherapy value to a fixed parameter name string and back, and classifies each
 * therapy as an event or a boolean parameter. The constructor fills the shared map, and every
 * lookup reads from it. getParameterName looks up by key. getOxygenTherapyByParameterName scans
 * the values linearly and falls back to MaskBag when no name matches. getParameterType treats only
 * MaskNoMask as an event.
 */
using System;
using System.Collections.Generic;
using SimMan;

namespace SimMan
{
    public class OxygenTherapyParameters
    {
        public Dictionary<OxygenTherapy, string> oxygenTherapyParameterMap
            = new Dictionary<OxygenTherapy, string>();
        public OxygenTherapyParameters()
        {
            // Dictionary.Add throws on a repeated key, so each OxygenTherapy value may appear only
            // once in this list.
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskMouth_to_mouth, "Mouth to mouth/main");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskPocketmask, "Pocket mask/main");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskBag, "BVM mask");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskSimple, "Oxygen mask");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskVenturi24, "Oxygen mask with 24% Venturi");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskVenturi28, "Oxygen mask with 28% Venturi");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskVenturi36, "Oxygen mask with 36% Venturi");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskVenturi40, "Oxygen mask with 40% Venturi");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskVenturi60, "Oxygen mask with 60% Venturi");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskPartialRebreathing, "Oxygen mask with a Partial Rebreather");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.Mask_w_reservoir, "Oxygen mask with reservoir (100% O2)");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.Mask_w_nebulizer, "Oxygen mask with nebulizer");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskCPAP, "Oxygen mask CPAP");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskBiPAP, "Oxygen mask BiPAP");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskNasal, "Nasal oxygen");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskVentilator, "Respirator");
            this.oxygenTherapyParameterMap.Add(OxygenTherapy.MaskNoMask, "Remove oxygen mask");
        }
        public string getParameterName(OxygenTherapy tube)
        {
            string parameterName = "";
            // When the key is missing, TryGetValue overwrites the out variable with null, so an
            // unmapped therapy yields null rather than the empty string it was initialised to.
            oxygenTherapyParameterMap.TryGetValue(tube, out parameterName);
            return parameterName;
        }
        public GenericVariableEvent.Type getParameterType(OxygenTherapy therapy)
        {
            // Removing the mask is reported as a one-off event, while every other therapy is a
            // boolean on/off parameter.
            if (therapy == OxygenTherapy.MaskNoMask)
            {
                return GenericVariableEvent.Type.EVENT;
            }
            else return GenericVariableEvent.Type.BOOL;
        }
        public OxygenTherapy getOxygenTherapyByParameterName(string name)
        {
            foreach (KeyValuePair<OxygenTherapy, string> entry in oxygenTherapyParameterMap)
            {
                // The comparison is ordinal and case-sensitive against the exact strings added in
                // the constructor, so "bvm mask" does not match "BVM mask".
                if (entry.Value == name)
                    return entry.Key;
            }

            // Any unmatched name, including null, falls back to MaskBag, so callers cannot tell a
            // real "BVM mask" from a failed lookup.
            return OxygenTherapy.MaskBag;
        }
    }
}
