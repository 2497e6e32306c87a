/*
 * Holds one manikin choice plus its selection and changeability flags for data binding. Each
 * setter raises a change notification only when the value really changes. ToString supplies the
 * localized manikin name wherever the object is shown as text. Clone copies all three values into
 * a new, independent instance.
 */
using Caliburn.Micro;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class AdditionalManikin : PropertyChangedBase
    {
        private bool isChangeable = true;
        private ManikinNameEnum manikin;
        private bool isSelected;

        public override string ToString()
        {
            return Localization.TranslateEnum(Manikin);
        }

        public ManikinNameEnum Manikin
        {
            get { return manikin; }
            set
            {
                if (manikin == value)
                    return;
                manikin = value;
                NotifyOfPropertyChange(() => Manikin);
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                    return;
                isSelected = value;

                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public bool IsChangeable
        {
            get { return isChangeable; }
            set
            {
                if (isChangeable == value)
                    return;
                isChangeable = value;

                NotifyOfPropertyChange(() => IsChangeable);
            }
        }

        /// <summary>
        /// The initializer runs the setters, so a copy whose IsChangeable is false ends up false
        /// even though the new object starts out as true.
        /// </summary>
        public AdditionalManikin Clone()
        {
            return new AdditionalManikin
            {
                IsSelected = IsSelected,
                IsChangeable = IsChangeable,
                Manikin = Manikin,
            };
        }
    }
}
