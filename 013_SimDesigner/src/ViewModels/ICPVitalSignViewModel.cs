/*
 * Shows the ICP sign with unit and set-type formatting. A NaN value falls back to NaN_Or_Expr. Any
 * other value is rounded to the range's decimals, converted to cmH2O when that unit is chosen in
 * settings, and given a prefix according to the set type.
 */
using System;
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class ICPVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public ICPVitalSignViewModel(SingleValueResponses signs) : base("ICP", AllResponsesEnum.ICP, signs) { }

        public override string ValueText
        {
            get
            {
                if (double.IsNaN(PrimaryResponse.DoubleValue))
                {
                    return PrimaryResponse.NaN_Or_Expr;
                }
                else
                {
                    double value = Math.Round(PrimaryResponse.DoubleValue, PrimaryResponse.Range.Decimals);
                    // The conversion takes the raw stored value plus whether the set type is
                    // SET_ABSOLUTE, and the cmH2O result is shown as a whole number.
                    if (Globals.SettingsManager.Settings.ICPUnit == ICPUnitEnum.cmH2O)
                    {
                        value = Tools.ICP_mmHg_To_cmH2O(PrimaryResponse.DoubleValue, PrimaryResponse.SetType == SetTypeEnum.SET_ABSOLUTE);
                        value = Math.Round(value, 0);
                    }
                    // Fixed and Multiply show the stored value without the cmH2O conversion; for
                    // example, a Multiply of 1.25 with 2 decimals reads "/1.25".
                    if (PrimaryResponse.SetType == SetTypeEnum.Fixed)
                    {
                        value = Math.Round(PrimaryResponse.DoubleValue, PrimaryResponse.Range.Decimals);
                        return string.Format("*{0}", value);
                    }
                    else if (PrimaryResponse.SetType == SetTypeEnum.Multiply)
                    {
                        value = Math.Round(PrimaryResponse.DoubleValue, PrimaryResponse.Range.Decimals);
                        return string.Format("/{0}", value);
                    }
                    else if (PrimaryResponse.SetType == SetTypeEnum.SET_ADD)
                    {
                        // Add keeps the sign of the stored value: a stored 3 reads "+3".
                        if (value >= 0) { return string.Format("+{0}", value); }
                        else { return string.Format("-{0}", -value); }
                    }
                    else if (PrimaryResponse.SetType == SetTypeEnum.Remove)
                    {
                        // Remove is formatted like Add, so a stored -4 reads "-4".
                        if (value >= 0) { return string.Format("+{0}", value); }
                        else { return string.Format("-{0}", -value); }
                    }
                    else { return string.Format("{0}", value); }
                }
            }
        }

        public override VitalSignBaseViewModel Clone()
        {
            return new ICPVitalSignViewModel(this.Signs.Clone());
        }
    }

}
