/*
 * Holds the CTG library choices as bindable state: four selected patterns, a combined flag, and
 * the baseline and contraction value models, which the constructor builds once. Each setter stores
 * its value and raises NotifyPropertyChanged even when the value is unchanged. Nothing here checks
 * the selections against IsCombined or clears them, so readers must pick the relevant ones
 * themselves.
 */
using System.Collections.ObjectModel;

namespace CtgGUI.Ctg
{
    /// <summary>
    /// The patterns chosen in the CTG library, either one combined pattern or one pattern per
    /// channel (FHR, baseline variability, UA), with the baseline and contraction values that go
    /// with separate patterns.
    /// </summary>
    public class CtgLibraryViewModel : CtgBase_VM
    {
        private bool _isCombined;
        private CtgLibraryPattern _selectedCombinedPreset;
        private CtgLibraryPattern _selectedFhrPreset;
        private CtgLibraryPattern _selectedBvPreset;
        private CtgLibraryPattern _selectedUaPreset;

        public CtgLibraryViewModel()
        {
            // The names and first numbers match the keys and defaults that
            // CtgPreviewData.CreateData reads, such as FhrBaseline 140.
            FhrBaseline = new CtgInt_VM("FhrBaseline", 140, 60, 200);
            // Exposed as UaTonus but named "UaBaseline", the key that CtgPreviewData adds into
            // every UA sample (default 10 there too).
            UaTonus = new CtgDouble_VM("UaBaseline", 10, 0, 100);
            // The order is fixed: offset, interval (s), duration (s), height.
            UaParams = new ObservableCollection<CtgBase_VM>
            {
                new CtgDouble_VM("UaOffset", 0, -20, 20),
                new CtgInt_VM("UaInterval", 180, 60, 600),
                new CtgInt_VM("UaDuration", 60, 20, 180),
                new CtgDouble_VM("UaHeight", 50, 0, 100),
            };
        }

        public CtgInt_VM FhrBaseline { get; }

        public CtgDouble_VM UaTonus { get; }

        /// <summary>
        /// Only the reference is read-only; the collection itself can still change. Its items mix
        /// CtgDouble_VM and CtgInt_VM, so readers must test each item's type or rely on the fixed
        /// order.
        /// </summary>
        public ObservableCollection<CtgBase_VM> UaParams { get; }

        public bool IsCombined
        {
            get { return _isCombined; }
            set { _isCombined = value; NotifyPropertyChanged(() => IsCombined); }
        }

        public CtgLibraryPattern SelectedCombinedPreset
        {
            get { return _selectedCombinedPreset; }
            set { _selectedCombinedPreset = value; NotifyPropertyChanged(() => SelectedCombinedPreset); }
        }

        public CtgLibraryPattern SelectedFhrPreset
        {
            get { return _selectedFhrPreset; }
            set { _selectedFhrPreset = value; NotifyPropertyChanged(() => SelectedFhrPreset); }
        }

        public CtgLibraryPattern SelectedBvPreset
        {
            get { return _selectedBvPreset; }
            set { _selectedBvPreset = value; NotifyPropertyChanged(() => SelectedBvPreset); }
        }

        public CtgLibraryPattern SelectedUaPreset
        {
            get { return _selectedUaPreset; }
            set { _selectedUaPreset = value; NotifyPropertyChanged(() => SelectedUaPreset); }
        }
    }
}
