/*
 * Builds the dialog's working lists from clones of the caller's manikins, so toggling selections
 * in the dialog leaves the caller's objects as they were. The feature-set manikin is always the
 * first entry, forced to selected and locked against change. OtherManikins is kept as a separate
 * list, and OtherManikinsSelected reports whether any entry in it is ticked.
 */
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{
    public class AdditionalManikinsDialogViewModel : DialogViewModelBase
    {
        private AdditionalManikin featureSet;
        private List<AdditionalManikin> otherManikins;
        private List<AdditionalManikin> manikins;
        private PatientTypeEnum patientType;

        /// <summary>
        /// _featureSet, _manikins and _othermanikins are dereferenced directly (Clone, ForEach), so
        /// none of them may be null.
        /// </summary>
        public AdditionalManikinsDialogViewModel(AdditionalManikin _featureSet, List<AdditionalManikin> _manikins, PatientTypeEnum patientType, List<AdditionalManikin> _othermanikins)
        {
            manikins = new List<AdditionalManikin>();
            otherManikins = new List<AdditionalManikin>();
            featureSet = _featureSet.Clone();
            featureSet.IsSelected = true;
            featureSet.IsChangeable = false;
            manikins.Add(featureSet);

            // An entry with the same manikin as the feature set is skipped so it is not listed
            // twice; for example, feature set X with a passed list of X and Y gives the list [X
            // locked and selected, Y].
            _manikins.ForEach(a =>
            {
                if (a.Manikin != featureSet.Manikin)
                    manikins.Add(a.Clone());
            });
            _othermanikins.ForEach(a =>
            {
                otherManikins.Add(a.Clone());
            });

            this.patientType = patientType;
        }

        public List<AdditionalManikin> OtherManikins
        {
            get { return otherManikins; }
        }
        /// <summary>
        /// Stops at the first selected entry; an empty list gives false.
        /// </summary>
        public bool OtherManikinsSelected
        {
            get
            {
                bool selected = false;
                foreach (var manikin in otherManikins)
                {
                    if (manikin.IsSelected)
                    {
                        selected = true;
                        break;
                    }
                }
                return selected;
            }
        }
        public List<AdditionalManikin> Manikins
        {
            get { return manikins; }
        }
        public PatientTypeEnum PatientType
        {
            get { return patientType; }
        }
        /// <summary>
        /// Comes from the feature-set clone, which the constructor fixed and locked.
        /// </summary>
        public ManikinNameEnum Manikin
        {
            get { return featureSet.Manikin; }
        }
    }
}
