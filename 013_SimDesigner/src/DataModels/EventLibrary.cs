/*
 * Builds the designer's event libraries and keeps them in memory. Standard events are parsed from
 * an embedded XML resource, and custom events are read from and saved to CustomEvents.xml in
 * storage. Drug events are generated from the drug list, and special events from the
 * SpecialEventId enumeration. ReloadEvents loads all four; ReloadCustomEvents then merges them
 * into AllEvents, rebuilds the sorted flat lists and the id lookup, rebuilds the autodetected view
 * from the ids that UpdateManikinInformation marked valid, and publishes the library. The drug
 * admin helpers fill admins from a drug's concentrations and also produce the RFID tag mappings
 * written to XML, while static helpers edit the custom library through Globals.EventLibrary.
 */
using Zalrevel.ScenarioFileLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Caliburn.Micro;
using DrugLib;
using LiquidTechnologies.Runtime;
using SimDesigner.ApplicationEvents;
using SimDesigner.ViewModels;
using UnifiedTranslation;
using UnifiedTools_CS;
using static Zalrevel.DrugFileLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// Loads the Event Library from storage and offers up an
    /// observable view, allowing the GUI to bind directly.
    /// </summary>
    public class EventLibrary
    {
        #region Private fields

        /// <summary>Parsed Standard Event Library file</summary>
        ScenarioFile eventLibraryFileStandardEvents;

        /// <summary>Parsed Custom Event Library file</summary>
        ScenarioFile customScenarioFile = new ScenarioFile();

        /// <summary>True if the Custom Events have been loaded</summary>
        private bool customEventsLoaded;

        /// <summary>If custom library is cleaned, return true</summary>
        private bool libraryHasBeenCleaned;

        /// <summary>The current value of patient weight</summary>
        private UnitValue patientWeight;

        /// <summary>The view items that are available</summary>
        private Dictionary<string, ViewItem> viewItems;

        /// <summary>The custom scenario file</summary>
        public ScenarioFile CustomScenarioFile
        {
            // Assignments through the protected setter have no effect, so this keeps returning the
            // instance created with the field, which LoadCustomEvents fills in place.
            get => this.customScenarioFile;
            protected set { }
        }

        /// <summary>The Standard Event Library</summary>
        public List<AnyViewItemType> StandardEventTypeList { get; private set; }

        /// <summary>The Custom Event Library</summary>
        public List<AnyViewItemType> CustomEventTypeList { get; private set; }

        /// <summary>The Drug Event Library</summary>
        public List<AnyViewItemType> DrugEventTypeList { get; private set; }

        /// <summary>The Special Event Library</summary>
        public List<AnyViewItemType> SpecialEventTypeList { get; private set; }

        /// <summary>The All Event Library</summary>
        public List<AnyViewItemType> AllEventTypeList { get; private set; }

        /// <summary>
        /// Stores all of the event views in one view.
        /// </summary>
        public ScenarioFile ScenarioFileAllEvents = new ScenarioFile();

        /// <summary>
        /// Stores all of the event views in one view.
        /// </summary>
        public Zalrevel.ScenarioFileLib.EventViewsType AllEvents = new Zalrevel.ScenarioFileLib.EventViewsType();

        /// <summary>The Standard Events</summary>
        public EventViewType StandardEvents { get; protected set; }

        /// <summary>The Custom Events</summary>
        public EventViewType CustomEvents { get; protected set; }

        /// <summary>The Drug Events</summary>
        public EventViewType DrugEvents { get; protected set; }

        /// <summary>The Special Events</summary>
        public EventViewType SpecialEvents { get; protected set; }

        /// <summary>The Autodetected Events</summary>
        public EventViewType AutodetectedEvents { get; protected set; }

        /// <summary>
        /// One kilogram, set as the patient weight while a conversion factor is computed so that
        /// the factor stays per kilogram; the real weight is put back afterwards when one is known.
        /// </summary>
        private UnitValue oneKg = new UnitValue(1d, new Unit(new UnitElement(UnitEnum.kg, UnitPrefixEnum.kilo, 1)));
        #endregion

        #region Public properties
        /// <summary>Gets a value indicating whether the Custom Events have been loaded</summary>
        public bool CustomEventsLoaded
        {
            // Plain read of the flag that LoadCustomEvents sets after it has processed the custom
            // view, or clears when that processing threw.
            get => this.customEventsLoaded;

            // Writes only when the value changes; nothing is raised or notified on change.
            private set
            {
                if (this.customEventsLoaded != value)
                {
                    this.customEventsLoaded = value;
                }
            }
        }

        /// <summary>
        /// List of valid autodetected events, not including events that don't match the selected manikin
        /// </summary>
        public List<string> ValidAutodetectedEvents = new List<string>();

        /// <summary>
        /// True when the last LoadCustomEvents changed the custom view by merging same-named
        /// categories or renaming duplicate ids, the same condition that made it write the file
        /// back.
        /// </summary>
        public bool LibraryHasBeenCleaned
        {
            get { return this.libraryHasBeenCleaned; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EventLibrary"/> class.
        /// </summary>
        public EventLibrary(Globals instance)
        {
            // The whole initial load runs between PushIgnore and PopIgnore on the scenario undo
            // manager, so the objects built by ReloadEvents fall inside that ignore scope.
            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PushIgnore();

            ReloadEvents();

            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PopIgnore();
        }
        #endregion

        #region Loading methods
        /// <summary>
        /// Creates the Special Event Library.
        /// </summary>
        private void LoadSpecialEvents()
        {
            // The special library is a single category with an empty display name.
            CategoryType Category = new CategoryType();
            Category.DisplayName = Localization.CreateDefaultTranslatableStringType("");

            // Each SpecialEventId name becomes one DoubleEvent whose id is the special-event
            // prefix followed by the enum name.
            foreach (SpecialEventId eventId in Tools.GetNames<SpecialEventId>())
            {
                AnyViewItemType viewItem = new AnyViewItemType();
                viewItem.DoubleEvent = new DoubleEventType();
                viewItem.DoubleEvent.Id = IdPrefix.ZalrevelEventSpecial + eventId.ToString();
                Category.AddCorrectViewItem(viewItem);
            }

            EventViewType view = DataModelHelpers.CreateEventView("");
            view.Categories = new CategoriesType();
            view.Categories.CategoryCol.Add(Category);

            this.SpecialEvents = view;
        }

        /// <summary>
        /// Creates the Drug Event Library from the drug list.
        /// </summary>
        private void LoadDrugEvents()
        {
            // Drug view: one category per drug-list category, titled with the dictionary value and
            // filled with the drugs looked up by the dictionary key.
            EventViewType view = DataModelHelpers.CreateEventView("");
            view.Categories = new CategoriesType();

            foreach (var category in DrugList.get().getCategoryNames())
            {
                CategoryType Category = new CategoryType();
                Category.DisplayName = Localization.CreateDefaultTranslatableStringType(category.Value);
                view.Categories.CategoryCol.Add(Category);

                // Every drug gets an admin event; InitializeDrugAdmins fills its DrugAdminCol with
                // one admin per usable route.
                foreach (var drug in DrugList.get().getDrugsByCategory(category.Key))
                {
                    AnyViewItemType viewItem = new AnyViewItemType();
                    viewItem.DrugEvent = new DrugEventType();
                    viewItem.DrugEvent.Id = IdPrefix.ZalrevelDrug + drug.getId().ToString();
                    InitializeDrugAdmins(viewItem.DrugEvent);
                    Category.AddCorrectViewItem(viewItem);

                    // stop drug infusion event for bolus routes
                    if (drug.getAdminRoutes().Contains(AdminTypeEnum.BOLUS) ||
                        drug.getAdminRoutes().Contains(AdminTypeEnum.UDEF_RT))
                    {
                        // Second entry for bolus-capable drugs, using the infusion-stop prefix;
                        // InitializeDrugAdmins recognises that prefix and keeps only BOLUS or
                        // UDEF_RT stop admins for it.
                        viewItem = new AnyViewItemType();
                        viewItem.DrugEvent = new DrugEventType();
                        viewItem.DrugEvent.Id = IdPrefix.ZalrevelInfusionStopDrug + drug.getId().ToString();
                        InitializeDrugAdmins(viewItem.DrugEvent);
                        Category.AddCorrectViewItem(viewItem);
                    }
                }
            }

            this.DrugEvents = view;
        }

        /// <summary>
        /// Writes one tag mapping for every drug and distinct usable route to
        /// ZalrevelRFIDDrugMappings.xml in the custom-events folder; pairs for which
        /// CreateSpecificRFIDMapping returns null are left out.
        /// </summary>
        public void CreateRFIDMappings()
        {
            var rfidMappings = new RFIDMappings();
            // The scenario's patient weight is stored in the field as well as set globally,
            // because CreateSpecificRFIDMapping restores the global weight from that field after
            // its 1 kg computation.
            if (Globals.HasShell)
            {
                patientWeight = Globals.Shell.GetScenario().GetPatientWeight();
                DrugAdminInfo.setPatientWeight(patientWeight);
            }

            foreach (var drug in DrugList.get().getDrugs().ToList())
            {
                // Distinct means a route listed twice for a drug still produces only one mapping;
                // negative route values are dropped before mapping.
                foreach (var route in drug.getAdminRoutes().Distinct().Where(r => r >= 0).ToList())
                {
                    var rfid = CreateSpecificRFIDMapping(drug, route);
                    if (rfid != null)
                    {
                        rfidMappings.RFIDMappingCol.Add(rfid);
                    }
                }
            }

            // The mappings are serialized without type attributes, unindented, as UTF-8 with LF
            // line ends.
            SerializationContext context = new SerializationContext();
            context.WriteTypeAttribute = false;
            Storage.WriteFile("ZalrevelRFIDDrugMappings.xml", rfidMappings.ToXmlStream(true, Formatting.None, System.Text.Encoding.UTF8, EOLType.LF, context), RootFolder.CustomEvents);
        }

        /// <summary>
        /// Outer keys are prefixed drug ids, inner keys route names and values the concentration to
        /// store. For example an entry mapping a drug id to {"BOLUS": 2.5} yields one bolus mapping
        /// whose concentration value is 2.5, written to ScenarioRFIDMappings.xml in the given
        /// folder.
        /// </summary>
        public void CreateScenarioRFIDMappings(Dictionary<string, Dictionary<string, double>> drugConcentrationList, RootFolder rootFolder)
        {
            var rfidMappings = new RFIDMappings();
            if (Globals.HasShell)
            {
                patientWeight = Globals.Shell.GetScenario().GetPatientWeight();
                DrugAdminInfo.setPatientWeight(patientWeight);
            }

            foreach (var drugId in drugConcentrationList.Keys)
            {
                // The id prefix is removed before the drug lookup, and ids the drug list doesn't
                // resolve are skipped.
                var drug = DrugList.get().getDrugFromDrugEnumString(IdPrefix.RemovePrefix(drugId));
                if (drug != null)
                {
                    foreach (var routeName in drugConcentrationList[drugId].Keys)
                    {
                        // FirstOrDefault on an enum yields the enum's default value when nothing
                        // matches, so the name is compared again to skip route names this drug
                        // doesn't offer.
                        var route = drug.getAdminRoutes().FirstOrDefault(r => r.ToString() == routeName);
                        if (route.ToString() == routeName)
                        {
                            var rfid = CreateSpecificRFIDMapping(drug, route);
                            if (rfid != null)
                            {
                                // CreateSpecificRFIDMapping adds exactly one admin, so index 0 is
                                // that admin; its library concentration is replaced by the
                                // scenario's value.
                                rfid.InRangeEvent.DrugEvent.DrugAdminCol[0].Concentration.ConcentrationValue = drugConcentrationList[drugId][routeName];
                                rfidMappings.RFIDMappingCol.Add(rfid);
                            }
                        }
                    }
                }
            }

            SerializationContext context = new SerializationContext();
            context.WriteTypeAttribute = false;
            Storage.WriteFile("ScenarioRFIDMappings.xml", rfidMappings.ToXmlStream(true, Formatting.None, System.Text.Encoding.UTF8, EOLType.LF, context), rootFolder);
        }

        /// <summary>
        /// Returns null when no concentration is found, when the route is one of the dosage-free
        /// routes, or when the concentration has no RF tag; otherwise the mapping carries the tag,
        /// an in-range drug event with a single admin, the allowed antennas and, for BOLUS or
        /// UDEF_RT, an out-of-range stop event.
        /// </summary>
        public RFIDMappingType CreateSpecificRFIDMapping(Drug drug, AdminTypeEnum route)
        {
            DrugAdminType admin = new DrugAdminType();
            // A negative route gets an empty route id, which is then parsed back when the
            // concentration is looked up.
            if (route < 0)
                admin.RouteEnumId = "";
            else
                admin.RouteEnumId = Zalrevel.DrugFileLib.Enumerations.AdminTypeEnumToString(route);
            // Only the route of the drug's default concentration is shown and preselected.
            admin.IncludeInView = admin.PreselectInView = (drug.getDefaultConcentration().getRoute() == route);

            // The concentration is matched by route first, with the drug's default concentration
            // as the fallback; when both are missing no mapping is made.
            Concentration conc = drug.getConcentrations().FirstOrDefault(co => co.getRoute() == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnumFromString(admin.RouteEnumId));
            if (conc == null)
            {
                conc = drug.getDefaultConcentration();
                if (conc == null)
                    return null;
            }

            //IndexDuration (RFID RoFl CO2) und its Endpoints do not have Dosages
            if (route == AdminTypeEnum.RFID || route == AdminTypeEnum.ROFL_GAS ||
                route == AdminTypeEnum.IndexDuration || route == AdminTypeEnum.IndexDuration_RT)
            {
                // Routes of this group carry no dosage, so they get no mapping.
                return null;
            }

            // A mapping is keyed by its tag, so a concentration with an empty RF_ID produces none.
            if (conc.getRF_ID().Length == 0)
            {
                return null;
            }

            AnyViewItemType viewItem = new AnyViewItemType();
            viewItem.DrugEvent = new DrugEventType();
            viewItem.DrugEvent.Id = IdPrefix.ZalrevelDrug + drug.getId().ToString();

            // The admin's route is already set at this point, so IsInfusion reflects the route
            // when the sliders and dose are set up.
            InitializeDrugSliders(ref admin, conc);
            admin.Concentration = InitializeDrugConcentration(conc);
            admin.DoseOrRate = InitializeDoseOrRate(conc, admin.IsInfusion());
            // The factor is computed with a 1 kg patient; the scenario weight is restored only if
            // a Create...RFIDMappings call stored one in the field.
            DrugAdminInfo.setPatientWeight(this.oneKg);
            admin.DoseOrRate.ConversionFactorToISO = InitializeDrugConversionFactor(admin, conc);
            if (patientWeight != null)
            {
                DrugAdminInfo.setPatientWeight(patientWeight);
            }

            viewItem.DrugEvent.DrugAdminCol.Add(admin);

            // The in-range dialog closes after 5 seconds and the out-of-range one at once unless a
            // stop event is added below. The flow meter is used only for nasal cannula,
            // non-rebreather or the RT cannula route, and only with a concentration above zero.
            var rfidMapping = new RFIDMappingType
            {
                Tag = conc.getRF_ID(),
                InRangeEvent = viewItem,
                InRangeDialogTimeoutSeconds = 5,
                OutOfRangeDialogTimeoutSeconds = 0,
                UseFlowMeter = (route == AdminTypeEnum.NASAL_CANNULA || route == AdminTypeEnum.NON_REBREATH_MASK ||
                                route == AdminTypeEnum.NASAL_CANNULA_RT) &&
                               admin.Concentration.ConcentrationValue > 0
            };

            // External antenna for the oxygen and bolus routes listed first, internal antenna for
            // inhaler, capnometry and bag-valve-mask routes; any other route leaves the antenna
            // list empty.
            var validAntennas = new ValidAntennasType();

            if (route == AdminTypeEnum.NASAL_CANNULA || route == AdminTypeEnum.NON_REBREATH_MASK ||
                route == AdminTypeEnum.NASAL_CANNULA_RT || route == AdminTypeEnum.UDEF_RT || route == AdminTypeEnum.BOLUS || route == AdminTypeEnum.INHALATION_LOCATION)
            {
                // Nasal cannula and NRM: External antenna or endotrachal tube
                validAntennas.ValidAntennaCol.Add(AntennaEnum.EXTERNAL);
            }
            // Bronchospasms
            else if (route == AdminTypeEnum.MDI_TIMER || route == AdminTypeEnum.MDI_manual || route == AdminTypeEnum.INHALATION_MANUAL || route == AdminTypeEnum.INHALATION_TIMER ||
                     route == AdminTypeEnum.EndTidal_Capnometry_Detector || route == AdminTypeEnum.BAG_VALVE_MASK)
            {
                validAntennas.ValidAntennaCol.Add(AntennaEnum.INTERNAL);
            }

            rfidMapping.ValidAntennas = validAntennas;

            //If this is a drug infusion, add an entry to stop the infusion
            if (route == AdminTypeEnum.BOLUS || route == AdminTypeEnum.UDEF_RT)
            {
                // The stop event id is the drug prefix, then "Stop.", then the drug id, and it
                // holds one admin on the same route flagged as a stop.
                AnyViewItemType viewItemStop = new AnyViewItemType();
                viewItemStop.DrugEvent = new DrugEventType();
                viewItemStop.DrugEvent.Id = IdPrefix.ZalrevelDrug + "Stop." + drug.getId().ToString();

                //only stop admin is possible
                DrugAdminType adminStop = new DrugAdminType();
                adminStop.RouteEnumId = admin.RouteEnumId;
                adminStop.IncludeInView = true;
                adminStop.PreselectInView = true;
                adminStop.StopAdmin = true;
                viewItemStop.DrugEvent.DrugAdminCol.Add(adminStop);

                rfidMapping.OutOfRangeEvent = viewItemStop;
                // After the tag leaves range the stop dialog waits 5 seconds, and re-registration
                // happens automatically within 60 seconds.
                rfidMapping.ReregisterAutomaticallyWithinSec = 60;
                rfidMapping.OutOfRangeDialogTimeoutSeconds = 5;
            }

            return rfidMapping;
        }

        /// <summary>
        /// Fills DrugAdminCol with one admin per distinct non-negative route of the drug found by
        /// the event id. Routes that already have an admin with the same route id are left
        /// untouched, so repeated calls don't add duplicates. A null event or an id that resolves
        /// to no drug leaves the event unchanged.
        /// </summary>
        public static void InitializeDrugAdmins(DrugEventType drugEvent)
        {
            if (drugEvent != null)
            {
                // The scenario weight is remembered so it can be restored after each admin's 1 kg
                // factor computation.
                UnitValue currWeight = null;
                if (Globals.HasShell)
                {
                    currWeight = Globals.Shell.GetScenario().GetPatientWeight();
                    DrugAdminInfo.setPatientWeight(currWeight);
                }

                UnitValue oneKg = new UnitValue(1d, new Unit(new UnitElement(UnitEnum.kg, UnitPrefixEnum.kilo, 1)));

                Drug theDrug = ConditionFacade.FindDrug(drugEvent.Id);
                if (theDrug != null)
                {
                    var DistinctRoutes = theDrug.getAdminRoutes().Distinct().Where(r => r >= 0).ToList(); //RFID, ROFL_GAS are no Admins
                    
                    foreach (var route in DistinctRoutes)
                    {
                        // An existing admin for this route is kept as is and nothing is rebuilt
                        // for it.
                        DrugAdminType admin = drugEvent.DrugAdminCol.AsEnumerable().FirstOrDefault(da => da.RouteEnumId == AdminTypeEnumToString(route));
                        if (admin == null)
                        {
                            admin = new DrugAdminType();
                            if (route < 0)
                                admin.RouteEnumId = "";
                            else
                                admin.RouteEnumId = AdminTypeEnumToString(route);
                            // Only the default-concentration route starts visible and preselected;
                            // the stop-event branch below overrides this.
                            admin.IncludeInView = admin.PreselectInView =
                                                  theDrug.getDefaultConcentration().getRoute() == route;
                            
                            //stop Drug Infusion only in route Bolus (or UDEF_RT)
                            if (IdPrefix.IsDrugInfusionStopEvent(drugEvent.Id))
                            {
                                // Infusion-stop events keep only the BOLUS and UDEF_RT routes, and
                                // those admins are forced visible and marked as stops.
                                if (route != AdminTypeEnum.BOLUS && route != AdminTypeEnum.UDEF_RT)
                                    continue;   // skip adding other admins

                                admin.IncludeInView = admin.PreselectInView = true;
                                admin.StopAdmin = true;
                            }

                            // Same lookup as for RFID mappings: route-specific concentration
                            // first, default concentration second, and the admin is skipped when
                            // neither exists.
                            Concentration conc = theDrug.getConcentrations().FirstOrDefault(co => co.getRoute() == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnumFromString(admin.RouteEnumId));
                            if (conc == null)
                            {
                                conc = theDrug.getDefaultConcentration();
                                if (conc == null)
                                    continue;   // skip adding this admin
                            }

                            // The order matters: DoseOrRate must exist before the display name and
                            // the conversion factor, because both read its DefaultValue.
                            InitializeDrugSliders(ref admin, conc);
                            admin.Concentration = InitializeDrugConcentration(conc);
                            admin.DoseOrRate = InitializeDoseOrRate(conc, admin.IsInfusion());
                            // The display name combines the translated event name, translated
                            // route and default dose, with no fixed decimal count.
                            admin.VSIITmpDisplayName = InitializeDrugVitalSimData(admin,
                                                                                  Localization
                                                                                      .TranslateEventId(
                                                                                          drugEvent.Id),
                                                                                  Localization
                                                                                      .TranslateDrugRoute(route
                                                                                                          .ToString()));
                            // The factor is taken at 1 kg and the global weight is then set back
                            // to the scenario weight if one was read.
                            DrugAdminInfo.setPatientWeight(oneKg);
                            admin.DoseOrRate.ConversionFactorToISO = InitializeDrugConversionFactor(admin, conc);
                            if (currWeight != null)
                            {
                                DrugAdminInfo.setPatientWeight(currWeight);
                            }

                            // The admin goes to its route's position in DistinctRoutes. For routes
                            // [A, B, C] with B skipped, A goes in at 0, then C has index 2 while
                            // the list holds one admin, so it is appended.
                            var ix = DistinctRoutes.IndexOf(route);
                            if (ix > drugEvent.DrugAdminCol.Count)
                                drugEvent.DrugAdminCol.Add(admin);
                            else
                                drugEvent.DrugAdminCol.Insert(ix, admin);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the VSII display name for one drug and route with a chosen number of decimals, in
        /// the same format InitializeDrugAdmins uses.
        /// </summary>
        public static string InitializeVSIITmpDisplayName(Drug drug, DrugAdminType admin, AdminTypeEnum route, int? decimals)
        {
            // save display name for VSII
            return InitializeDrugVitalSimData(admin,
                                              Localization
                                                  .TranslateEventId(IdPrefix.ZalrevelDrug + drug.getId().ToString()),
                                              Localization
                                                  .TranslateDrugRoute(route.ToString()),
                                                  decimals);
        }

        private static void InitializeDrugSliders(ref DrugAdminType admin, Concentration conc)
        {
            // The adjustable sliders are set from the concentration's flags. Weight-relative with
            // dividend adjusting gives [DOSE, CONCENTRATION, STRENGTH]; not weight-relative with
            // divisor adjusting gives [STRENGTH, CONCENTRATION].
            var drugSlidersOrder = new List<DoseAdjustEnum>();

            // Concentration
            if (conc.getDefaultValueIsRelativeWeight())
            {
                if (conc.getDefaultAdjustDividend())
                {
                    // use DIVIDEND
                    drugSlidersOrder.Add(DoseAdjustEnum.DOSE);
                }
                else
                {
                    // use DIVISOR
                    drugSlidersOrder.Add(DoseAdjustEnum.RATE);
                }

                admin.ShowPatientWeight = true;
            }

            //Now add the core sliders
            if (conc.getDefaultAdjustDividend())
            {
                //DIVIDEND, DIVISOR
                drugSlidersOrder.Add(DoseAdjustEnum.CONCENTRATION);
                drugSlidersOrder.Add(DoseAdjustEnum.STRENGTH);
            }
            else
            {
                //DIVISOR, DIVIDEND
                drugSlidersOrder.Add(DoseAdjustEnum.STRENGTH);
                drugSlidersOrder.Add(DoseAdjustEnum.CONCENTRATION);
            }

            if (drugSlidersOrder.Count > 0)
            {
                // An infusion admin may adjust only the first slider in the order, so DOSE in the
                // weight-relative dividend case; other admins get every slider in order.
                if (admin.IsInfusion())
                {
                    //For infusions, shows the first slider [A]
                    admin.AllowAdjustingCol.Add(drugSlidersOrder.First());
                }
                else
                {
                    //For indexed drugs show both sliders in the View
                    foreach (var slider in drugSlidersOrder)
                    {
                        admin.AllowAdjustingCol.Add(slider);
                    }
                }
            }
        }

        /// <summary>
        /// Copies value and units from the concentration; an empty divisor unit is replaced by the
        /// localized dose word so the unit text is never blank.
        /// </summary>
        public static DrugConcentrationType InitializeDrugConcentration(Concentration conc)
        {
            DrugConcentrationType DrugConcentration = new DrugConcentrationType();

            DrugConcentration.ConcentrationValue = conc.getValue();
            DrugConcentration.DividendUnit = conc.getConcentrationUnitDividend();
            DrugConcentration.DivisorUnit = conc.getConcentrationUnitDivisor();
            // IsNullOrEmpty means both null and "" fall back to the dose word.
            if (string.IsNullOrEmpty(DrugConcentration.DivisorUnit))
            {
                DrugConcentration.DivisorUnit = Resources.Application.DrugEventAppearanceViewModel_dose;
            }
            
            return DrugConcentration;
        }

        /// <summary>
        /// Takes the dose settings from the concentration; the rate time unit is filled in only for
        /// infusions.
        /// </summary>
        private static DrugDoseOrRateType InitializeDoseOrRate(Concentration conc, bool isInfusion)
        {
            DrugDoseOrRateType Dose = new DrugDoseOrRateType();

            Dose.DefaultValue = conc.getDefaultDose();
            Dose.DisplayDecimals = conc.getDoseDecimals();
            // The minimum is taken from the dose increment, not from a separate minimum value.
            Dose.MinValue = conc.getDoseIncrement();
            Dose.MaxValue = conc.getMaxDose();
            Dose.IsRelativePatientWeight = conc.getDefaultValueIsRelativeWeight();
            if (isInfusion)
                Dose.InfusionRateUnit = conc.getRateTimeUnitName();

            return Dose;
        }

        // ISO 80601-2-69: SHALL use the same Dosage Drug Name [Drug Name], [Dosage], [unit] for instructor, learner, and CNS
        //ex "Adenosine, Bolus, 6 mg" use Localization.TranslateDrugRoute(route.ToString()
        private static string InitializeDrugVitalSimData(DrugAdminType admin, string drugName, string routeName, int? decimals = default(int?))
        {
            // save display name for VSII
            string VSIITmpDisplayName = string.Format("{0}, {1}", drugName, routeName);

            // Stop admins get no dosage info
            if (admin.IsValidStopAdmin && admin.StopAdmin)
            {
                // Stop admins show only drug and route, with no dose.
                return VSIITmpDisplayName;
            }
            else
            {
                // With decimals, the format has that many optional digits; for example decimals 2
                // gives ", {0:0.##}", so a default of 6.5 prints ", 6.5" and 6 prints ", 6".
                if (decimals.HasValue)
                {
                    string dosageFormat = ", {0:0.";
                    dosageFormat = dosageFormat.PadRight(dosageFormat.Length + decimals.Value, '#');
                    dosageFormat += "}";
                    VSIITmpDisplayName += string.Format(dosageFormat, admin.DoseOrRate.DefaultValue);
                }
                else
                {
                    VSIITmpDisplayName += string.Format(", {0}", admin.DoseOrRate.DefaultValue);
                }

                // The dividend unit follows the dose, then "/kg" when the dose is weight-relative
                // and "/" plus the rate unit for infusions; a 6 mg bolus of drug X reads "X,
                // Bolus, 6 mg".
                VSIITmpDisplayName += " " + admin.Concentration.DividendUnit;
                if (admin.DoseOrRate.IsValidIsRelativePatientWeight && admin.DoseOrRate.IsRelativePatientWeight)
                    VSIITmpDisplayName += "/kg";

                if (admin.IsInfusion())
                    VSIITmpDisplayName += string.Format("/{0}", admin.DoseOrRate.InfusionRateUnit);
            }

            return VSIITmpDisplayName;
        }

        // For drug infusions, use relative patient weight for scaling the concentration
        private static double InitializeDrugConversionFactor(DrugAdminType admin, Concentration conc)
        {
            // The default dose is expressed in the rate unit for infusions or the dose unit
            // otherwise, then converted to grams per kilogram per second.
            var conversion = new UnitValue(admin.DoseOrRate.DefaultValue, conc.getUnitFromString(admin.IsInfusion() ? conc.getRateUnit().toString() : conc.getDoseUnitName()));
            conversion = conc.convertToGramPerKgPerSecond(conversion);

            // The factor is converted over original, so multiplying any value in the drug's unit
            // by it gives grams per kilogram per second at the weight set by the caller.
            return conversion.value / admin.DoseOrRate.DefaultValue;
        }

        /// <summary>
        /// Loads the Standard Event Library from the baked in resource.
        /// </summary>
        private void LoadStandardEvents()
        {
            // A fresh ScenarioFile is parsed on every reload, so earlier in-memory edits to the
            // standard library are discarded.
            this.eventLibraryFileStandardEvents = new ScenarioFile();

            // The resource name is the assembly's default namespace plus the folder path to the
            // XML file.
            var xml = LoadFromEmbeddedResource("SimDesigner.Resources.Scenario.ZalrevelStandardEventLibrary.xml");
            this.eventLibraryFileStandardEvents.FromXml(xml);

            // Only the first event view is used; AddUnsetEvents returns a rebuilt copy, which is
            // written back into the file object below.
            this.StandardEvents = AddUnsetEvents(this.eventLibraryFileStandardEvents.EventViews.EventViewCol[0]);

            // A composite event with no sub-item marked IncludeInView is switched to simple
            // display.
            DataModelHelpers.EnumerateEvents(this.StandardEvents, DataModelHelpers.FindArg.View)
                            .Where(e => e.IsComposite())
                            .Apply(compositeEvent =>
                            {
                                if (!compositeEvent.CompositeViewItem.ViewItems.ViewItemCol.Any(v => v.IsValidIncludeInView && v.IncludeInView))
                                {
                                    compositeEvent.CompositeViewItem.ShowAsSimple = true;
                                }
                            });

            if (this.StandardEvents != null)
            {
                this.eventLibraryFileStandardEvents.EventViews.EventViewCol[0] = this.StandardEvents;
            }
            else
            {
                this.eventLibraryFileStandardEvents.EventViews = null;
            }
        }

        /// <summary>
        /// Loads the Custom Event Library from storage and performs selective
        /// localizations on it.
        /// </summary>
        private void LoadCustomEvents()
        {
            // doSave records whether duplicate merging or renaming changed the custom view; if so
            // the file is written back and LibraryHasBeenCleaned is set.
            bool doSave = false;

            // The stream is passed by reference, so Storage may hand back a different stream; a
            // non-zero return leaves the file object as it was.
            Stream memStream = new MemoryStream();
            if (Storage.ReadFile("CustomEvents.xml", ref memStream, RootFolder.CustomEvents) == 0)
            {
                // A parse failure is swallowed, leaving the custom file with whatever it held
                // before.
                try
                {
                    try
                    {
                        this.CustomScenarioFile.FromXmlStream(memStream);
                    }
                    finally
                    {
                        memStream.Close();
                    }
                }
                catch (Exception)
                {
                }
            }

            // Any exception here, for example when no event view was loaded, sets
            // CustomEventsLoaded to false and leaves CustomEvents as it was.
            try
            {
                // Comparing the serialized view before and after the merge and rename steps is
                // what decides whether a save is needed.
                string xmlBefore = this.CustomScenarioFile.EventViews.EventViewCol[0].ToXml();
                this.CustomScenarioFile.EventViews.EventViewCol[0] = ConsolidateDuplicateCategories(this.CustomScenarioFile.EventViews.EventViewCol[0]);
                this.CustomScenarioFile.EventViews.EventViewCol[0] = RenameDuplicateCustomEvents(this.CustomScenarioFile.EventViews.EventViewCol[0]);
                string xmlAfter = this.CustomScenarioFile.EventViews.EventViewCol[0].ToXml();
                doSave = xmlBefore != xmlAfter;

                if (this.CustomScenarioFile != null && this.CustomScenarioFile.EventViews != null)
                {
                    this.CustomEvents = this.CustomScenarioFile.EventViews.EventViewCol[0];
                }

                this.CustomEventsLoaded = true;
            }
            catch
            {
                this.CustomEventsLoaded = false;
            }

            // The cleaned view is saved at once so the next load reads the merged and renamed
            // version.
            if (doSave)
            {
                Storage.SaveCustomEvents(this.customScenarioFile);
            }

            // With nothing loaded, an empty view is created and attached as the file's first view
            // so later code can index view 0.
            if (this.CustomEvents == null)
            {
                this.CustomEvents = DataModelHelpers.CreateEventView("");
                if (this.customScenarioFile.EventViews == null)
                {
                    this.customScenarioFile.EventViews = new EventViewsType();
                }
                this.CustomScenarioFile.EventViews.EventViewCol.Add(this.CustomEvents);
            }

            // AddUnsetEvents reads ViewItemsCol[0] of every category, so each category must have
            // at least one view-items list.
            this.CustomEvents = AddUnsetEvents(this.CustomScenarioFile.EventViews.EventViewCol[0]);
            
            if (this.CustomEvents != null)
            {
                // CustomEvents now is the file's first view, so edits made through CustomEvents
                // change what gets saved.
                this.CustomScenarioFile.EventViews.EventViewCol[0] = this.CustomEvents;
            }
            else
            {
                this.CustomScenarioFile.EventViews = null;
            }

            // Set from doSave, so it reports only the last load.
            this.libraryHasBeenCleaned = doSave;
        }

        private void LoadEventCapabilities()
        {
        }
        #endregion

        #region Life cycle methods
        /// <summary>
        /// Collects the ids of all items in AllEvents that are sensor-compatible with the current
        /// manikin or with any supported manikin, each id once, and then rebuilds the autodetected
        /// view from them.
        /// </summary>
        public void UpdateManikinInformation(Zalrevel.ManikinCapabilitiesLib.Enumerations.PlatformNameEnum platform, Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum manikin,
                                             List<Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum> supportedManikins)
        {
            // The list is rebuilt from scratch on every manikin change.
            ValidAutodetectedEvents.Clear();
            foreach (var eventViewType in AllEvents.EventViewCol)
            {
                foreach (var category in eventViewType.Categories.CategoryCol)
                {
                    foreach (var viewItems in category.ViewItemsCol)
                    {
                        foreach (var viewItem in viewItems.ViewItemCol)
                        {
                            string id = viewItem.EventId();
                            if (SimDesignerManikinCapabilitiesModel.@get()
                                                                   .IsEventSensorCompatible(id, platform,
                                                                                            manikin))
                            {
                                // Once an id is in the list the supported-manikin loop is not
                                // needed, so the next item starts.
                                if (ValidAutodetectedEvents.Contains(id))
                                    continue;

                                ValidAutodetectedEvents.Add(id);
                            }

                            // Supported manikins are checked only until one of them matches.
                            foreach (var manikin_ in supportedManikins)
                            {
                                if (ValidAutodetectedEvents.Contains(id))
                                    break;

                                if (SimDesignerManikinCapabilitiesModel.@get()
                                                                       .IsEventSensorCompatible(id, platform,
                                                                                                manikin_))
                                {
                                    ValidAutodetectedEvents.Add(id);
                                }
                            }
                        }
                    }
                }
            }

            this.UpdateAutodetectedEvents();
        }

        /// <summary>
        /// Works on a clone of the view. The first pass registers every id with the flag true, and
        /// the second pass adds again with false; a positive result marks an item to rename.
        /// </summary>
        private EventViewType RenameDuplicateCustomEvents(EventViewType eventViewType)
        {
            if (eventViewType.Categories == null)
            {
                return eventViewType;
            }

            CustomList customList = new CustomList();

            EventViewType result = (EventViewType)eventViewType.Clone();

            foreach (var category in result.Categories.CategoryCol)
            {
                foreach (var viewItem in category.CorrectViewItems())
                {
                    customList.Add(viewItem.EventId(), true); // don't change but collect
                }
            }

            foreach (var category in result.Categories.CategoryCol)
            {
                foreach (var viewItem in category.CorrectViewItems())
                {
                    // dub is the starting counter for the new name.
                    int dub = customList.Add(viewItem.EventId(), false); // change and collect in list
                    if (dub > 0)
                    {
                        var idPrefix = IdPrefix.CustomEvent;
                        // The custom prefix is removed with Replace, which removes every
                        // occurrence in the id, not only the leading one.
                        var oldId = (viewItem.InnerObject() as IViewItemType).Id.Replace(idPrefix, "");

                        string id = oldId;
                        uint i = (uint)dub;
                        bool unique = false;
                        while (!unique)
                        {
                            // The counter is passed to EventLibraryTools.CopyName and raised until
                            // the prefixed result is not found by customList.Exist; the item then
                            // takes that id.
                            id = EventLibraryTools.CopyName(oldId, i);
                            if (customList.Exist(idPrefix + id))
                            {
                                i++;
                                continue;
                            }

                            unique = true;
                        }

                        (viewItem.InnerObject() as IViewItemType).Id = idPrefix + id;
                    }
                }
            }

            return result;
        }

        // Merges categories that share the same display name into one category,
        // skipping view items whose event id is already present in the merged category.
        private EventViewType ConsolidateDuplicateCategories(EventViewType eventViewType)
        {
            if (eventViewType.Categories == null)
            {
                return eventViewType;
            }

            // The result is a new view holding only categories; other settings of the input view
            // are not copied into it.
            EventViewType result = new EventViewType();
            result.Categories = new CategoriesType();

            var nonDupCategories = eventViewType.Categories.CategoryCol.Select(g => g).ToList();
            var mergedCategories = new List<CategoryType>();

            // Grouping by display name gives one group per distinct name. For categories "A", "B",
            // "A" the counts are 3 and 2, so "A" is merged.
            int nonDupCategoriesCount = eventViewType.Categories.CategoryCol.Count;
            int distictCategoriesCount =
                eventViewType.Categories.CategoryCol.GroupBy(x => x.DisplayName.PrimitiveValue).Distinct()
                                            .Count();
            if (nonDupCategoriesCount != distictCategoriesCount)
            {
                // These are the names shared by more than one category.
                var duplicateCategoryStrings = eventViewType.Categories.CategoryCol
                                                            .GroupBy(x => x.DisplayName.PrimitiveValue).Where(
                                                                g => g.Count() > 1).Select(
                                                                g => g.Key).Distinct().ToList();
                var duplicateCategories =
                    eventViewType.Categories.CategoryCol.Where(g => duplicateCategoryStrings.Contains(g.DisplayName.PrimitiveValue))
                                                .Select(g => g).ToList();

                // Duplicate-named categories leave the keep list and are added after it in merged
                // form, so "A", "B", "A" becomes "B" then the merged "A".
                nonDupCategories = nonDupCategories.Except(duplicateCategories.Select(x => x)).ToList();

                foreach (var categoryName in duplicateCategoryStrings)
                {
                    var categories =
                        eventViewType.Categories.CategoryCol.Select(
                            x => x).Where(y => y.DisplayName.PrimitiveValue == categoryName);

                    foreach (CategoryType categoryType in categories)
                    {
                        bool modified = false;

                            // find existing new merged category
                        CategoryType mergedCategory = null;
                        // The first category with a name is cloned with its items cleared and
                        // becomes the merged one, keeping that category's other settings; later
                        // categories with the same name reuse it.
                        var mergeCategories =
                            mergedCategories.Select(x => x).Where(
                                y => y.DisplayName.PrimitiveValue == categoryType.DisplayName.PrimitiveValue);
                        if (mergeCategories != null && mergeCategories.Count() == 1)
                        {
                            mergedCategory = mergeCategories.First();
                            modified = false;
                        }
                        else // no existing merge category exists, so add one
                        {
                            mergedCategory = (CategoryType)categoryType.Clone();
                            mergedCategory.ClearCorrectViewItems();
                            mergedCategory.ClearRelatedViewItems();
                            modified = true;
                        }

                        // merge all non-duplicates into the merged category!
                        foreach (var viewItemTypeInCategory in categoryType.CorrectViewItems())
                        {
                            bool dup = false;
                            // An item is skipped when the merged category already holds an item
                            // with the same EventId.
                            foreach (var viewItemTypeInMergedCategory in mergedCategory.CorrectViewItems())
                            {
                                dup = false;
                                if (viewItemTypeInMergedCategory.EventId() == viewItemTypeInCategory.EventId())
                                {
                                    dup = true;
                                    break;
                                }
                            }

                            if (!dup)
                            {
                                mergedCategory.AddCorrectViewItem(viewItemTypeInCategory);
                            }
                        }

                        if ((modified))
                        {

                            mergedCategories.Add(mergedCategory);
                        }
                    }
                }
            }

            // Categories without duplicates keep their order and come first.
            foreach (var c in nonDupCategories)
            {
                result.Categories.CategoryCol.Add(c);
            }

            foreach (var mc in mergedCategories)
            {
                result.Categories.CategoryCol.Add(mc);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the flat lists and replaces AllEvents' content with a single view: the union of
        /// standard, custom, drug and special events in that order.
        /// </summary>
        private void UpdateAllEvents()
        {
            this.UpdateAnyViewItemLists();

            if (this.AllEvents.EventViewCol == null)
            {
                this.AllEvents.EventViewCol.Add(DataModelHelpers.CreateEventView(""));
            }
            else
            {
                this.AllEvents.EventViewCol.Clear();
            }

            // Library_Union is applied pairwise, so the union grows one library at a time.
            EventViewType allEvents = DataModelHelpers.Library_Union(this.StandardEvents, this.CustomEvents);
            allEvents = DataModelHelpers.Library_Union(allEvents, this.DrugEvents);
            allEvents = DataModelHelpers.Library_Union(allEvents, this.SpecialEvents);
            this.AllEvents.EventViewCol.Add(allEvents);
        }

        /// <summary>
        /// Rebuilds the per-library lists, each sorted by name ignoring case, and the combined
        /// list, also sorted by name.
        /// </summary>
        private void UpdateAnyViewItemLists()
        {
            this.StandardEventTypeList = this.GetEventTypeList(this.StandardEvents);
            this.CustomEventTypeList = this.GetEventTypeList(this.CustomEvents);
            this.DrugEventTypeList = this.GetEventTypeList(this.DrugEvents);
            this.SpecialEventTypeList = this.GetEventTypeList(this.SpecialEvents);
            
            this.AllEventTypeList = new List<AnyViewItemType>();

            this.AllEventTypeList.AddRange(this.StandardEventTypeList);
            this.AllEventTypeList.AddRange(this.CustomEventTypeList);
            this.AllEventTypeList.AddRange(this.DrugEventTypeList);
            this.AllEventTypeList.AddRange(this.SpecialEventTypeList);
            // Ordinal case-insensitive sorting means "abc" and "ABC" compare equal and keep their
            // relative order.
            this.AllEventTypeList = this.AllEventTypeList.OrderBy(v => v.Name(), StringComparer.OrdinalIgnoreCase).ToList();

            // Keyed by event id; when two libraries hold the same id, the one whose name sorts
            // first is the one the indexer returns.
            this.viewItems = new Dictionary<string, ViewItem>();
            foreach (AnyViewItemType avit in this.AllEventTypeList)
            {
                // If the name+id already exists in the dictionary, skip it rather than cause a crash.
                ViewItem vi = new ViewItem(avit);
                string key = vi.AnyViewItem.EventId();
                if (!this.viewItems.ContainsKey(key))
                {
                    this.viewItems.Add(key, vi);
                }
            }
        }

        private void DebugOut(string txt)
        {
        }

        /// <summary>
        /// Reads the whole resource as text. An unknown name makes GetManifestResourceStream return
        /// null, and the StreamReader constructor then throws.
        /// </summary>
        private string LoadFromEmbeddedResource(string resourcePath)
        {
            var currentAssembly = Assembly.GetExecutingAssembly();

            var stream1 = currentAssembly.GetManifestResourceStream(resourcePath);

            var resultReader1 = new StreamReader(stream1);

            var xml = resultReader1.ReadToEnd();

            resultReader1.Close();

            return xml;
        }

        /// <summary>
        /// A null view or a view without categories gives an empty list; otherwise all correct view
        /// items, sorted by name ignoring case.
        /// </summary>
        private List<AnyViewItemType> GetEventTypeList(EventViewType eventView)
        {
            List<AnyViewItemType> typeList = new List<AnyViewItemType>();
            if (eventView != null && eventView.Categories != null)
            {
                foreach (var category in eventView.Categories.CategoryCol)
                {
                    typeList.AddRange(category.CorrectViewItems());
                }
            }

            return typeList.OrderBy(v => v.Name(), StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Maps a group to its view; a group not listed returns null.
        /// </summary>
        private EventViewType GetEventViewType(EventGroup eventGroup)
        {
            switch (eventGroup)
            {
                case EventGroup.Standard:
                    return this.StandardEvents;

                case EventGroup.Drug:
                    return this.DrugEvents;

                case EventGroup.Custom:
                    return this.CustomEvents;

                case EventGroup.Special:
                    return this.SpecialEvents;

                case EventGroup.Autodetected:
                    return this.AutodetectedEvents;
            }

            return null;
        }

        /// <summary>
        /// Adds a clone of the event to the named custom category, creating the category if it
        /// doesn't exist, then saves the custom file and reloads the custom library.
        /// </summary>
        internal void AddNewCustomEvent(string defaultCategoryName, AnyViewItemType eventRef)
        {
                // Nothing happens when the category name is null or empty, or when the event is
                // null.
                if (!string.IsNullOrEmpty(defaultCategoryName) && eventRef != null)
                {
                    // An event whose id already exists in the custom library is not added again.
                    if (DataModelHelpers.Library_FindEvent(this.CustomEvents, eventRef.EventId(), DataModelHelpers.FindArg.All) == null)
                    {
                        Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PushIgnore();
                        try
                        {
                            // The category is looked up with a current-culture comparison and, if
                            // new, is attached only after the event has been added to it.
                            var category = this.CustomEvents.FindCategory(defaultCategoryName, StringComparison.CurrentCulture);
                            bool categoryAdded = false;
                            if (category == null)
                            {
                                category = DataModelHelpers.CreateCategory(defaultCategoryName);
                                categoryAdded = true;
                            }
                            // The library stores a clone so that later changes to the caller's
                            // object don't reach it.
                            category.AddEvent(eventRef.Clone() as AnyViewItemType, DataModelHelpers.FindArg.View);
                            if (categoryAdded)
                                this.CustomEvents.AddCategory(category);

                            // The write is followed by a full custom reload, which rebuilds
                            // AllEvents and the autodetected view.
                            Storage.SaveCustomEvents(this.customScenarioFile);
                            CustomEventAdded = true;
                            ReloadCustomEvents();
                        }
                        finally
                        {
                            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PopIgnore();
                        }
                    }

                    // The change event is published whenever name and event are given, even if the
                    // id was already present and nothing was added.
                    Globals.EventAggregator.PublishAsync(new EventLibraryChangedEvent(), f => f());
                }
        }

        /// <summary>
        /// Case-insensitive name match across the combined list, so UpdateAllEvents must have run
        /// first.
        /// </summary>
        internal bool EventExists(string eventName)
        {
            foreach (var ev in AllEventTypeList)
            {
                //case insensitive compare
                if (ev.Name().ToLowerInvariant() == eventName.ToLowerInvariant())
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Compares lowercased display names of the categories in the union view.
        /// </summary>
        internal bool CategoryExists(string categoryName)
        {
            var categoryList = GetCategoryList();
            foreach (var ev in categoryList)
            {
                //case insensitive compare
                if (ev.DisplayName.PrimitiveValue.ToLowerInvariant() == categoryName.ToLowerInvariant())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds a view in which every item with an unset event appears in both states, once
        /// with ShowMainEvent as stored and once with it flipped. Each category keeps only its
        /// first view-items list, retitled with the localized correct-treatment title.
        /// </summary>
        private EventViewType AddUnsetEvents(EventViewType events)
        {
            if (events.Categories == null)
            {
                return events;
            }

            EventViewType results = DataModelHelpers.CreateEventView("");
            results.Categories = new CategoriesType();

            foreach (var cat in events.Categories.CategoryCol)
            {
                //need clean CategoryType
                CategoryType cat_clone = new CategoryType();
                // A category without a display name gets the correct-treatment title.
                if (cat.DisplayName != null)
                {
                    cat_clone.DisplayName = (TranslatableStringType)cat.DisplayName.Clone();
                }
                else
                {
                    cat_clone.DisplayName = Localization.CreateDefaultTranslatableStringType(Resources.Application.WindowTitle_CorrectTreatment);
                }

                ViewItemsType viewItemsSub = new ViewItemsType();
                viewItemsSub.DisplayName = Localization.CreateDefaultTranslatableStringType(Resources.Application.WindowTitle_CorrectTreatment);

                //gather added/removed events
                Dictionary<string, AnyViewItemType> removed = new Dictionary<string, AnyViewItemType>();
                // added holds the ids of items taken from storage, and removed the flipped copies
                // generated for them.
                Dictionary<string, AnyViewItemType> added = new Dictionary<string, AnyViewItemType>();

                foreach (var ev in cat.ViewItemsCol[0].ViewItemCol)
                {
                    //Clean Custom Events from Removed Events
                    if (ev.UnsetEvent() != null)
                    {
                        // A stored item replaces a generated copy with the same id. Stored shown S
                        // and hidden H give: S added and H' generated, then H replaces H', and the
                        // copy of H matches S and is skipped, leaving S and H.
                        if (removed.ContainsKey(ev.EventId()))
                        {
                            viewItemsSub.ViewItemCol.Remove(removed[ev.EventId()]);
                            removed.Remove(ev.EventId());
                        }
                        
                        if (!added.ContainsKey(ev.EventId()))
                        {
                            viewItemsSub.ViewItemCol.Add(ev);
                            added[ev.EventId()] = ev;
                        }

                        // The flipped copy is added only if its EventId isn't among the stored
                        // items already added.
                        AnyViewItemType ev2 = (AnyViewItemType)ev.Clone();
                        ev2.UnsetEvent().ShowMainEvent = !(ev.UnsetEvent().ShowMainEvent);

                        if (!added.ContainsKey(ev2.EventId()))
                        {
                            viewItemsSub.ViewItemCol.Add(ev2);
                            removed[ev2.EventId()] = ev2;
                        }
                    }
                    else
                    {
                        //add AnyViewItem
                        viewItemsSub.ViewItemCol.Add(ev);
                    }
                }

                //add ViewItems
                cat_clone.ViewItemsCol.Add(viewItemsSub);
                
                //add category
                results.Categories.CategoryCol.Add(cat_clone);
            }

            return results;
        }

        /// <summary>
        /// Initializes the various libraries
        /// </summary>
        public void ReloadEvents()
        {
            // Standard, drug and special events load before the custom ones because
            // ReloadCustomEvents builds the union from all four.
            this.LoadEventCapabilities();
            this.LoadStandardEvents();
            this.LoadDrugEvents();
            this.LoadSpecialEvents();
            this.ReloadCustomEvents();
        }

        /// <summary>
        /// Reloads only the custom library, then rebuilds the union, the lists and the autodetected
        /// view from the current contents of the other three.
        /// </summary>
        public void ReloadCustomEvents()
        {
            this.LoadCustomEvents();

            this.UpdateAllEvents();
            this.UpdateAutodetectedEvents();

            this.ScenarioFileAllEvents.EventViews = this.AllEvents;

            // Subscribers receive this EventLibrary instance itself as the message.
            Globals.EventAggregator.PublishAsync(this, f => f());
        }

        /// <summary>
        /// Copies into AutodetectedEvents every item of the union view whose id is in
        /// ValidAutodetectedEvents, grouped by category display name.
        /// </summary>
        private void UpdateAutodetectedEvents()
        {
            EventViewType autodetectedEvents = this.AllEvents.EventViewCol[0];
            if (autodetectedEvents == null || autodetectedEvents.Categories == null)
            {
                return;
            }

            // The same view object is reused and only its categories are cleared, so anything
            // holding the reference sees the new content.
            if (this.AutodetectedEvents == null)
            {
                this.AutodetectedEvents = DataModelHelpers.CreateEventView("");
                this.AutodetectedEvents.Categories = new CategoriesType();
            }
            else
            {
                this.AutodetectedEvents.Categories.CategoryCol.Clear();
            }

            foreach (var category in autodetectedEvents.Categories.CategoryCol)
            {
                foreach (var viewItem in category.CorrectViewItems())
                {
                    bool validAndAutodetected = false;

                    // A composite matches when any of its inner ids is valid, which is found by
                    // searching its XML text.
                    if (viewItem.IsComposite())
                    {
                        // The search looks for the text Id=" followed by the valid id, so it
                        // matches any Id that starts with that id.
                        string viewItemDump = viewItem.ToXml();

                        foreach (var evt in ValidAutodetectedEvents)
                        {
                            validAndAutodetected = viewItemDump.Contains("Id=\"" + evt); //faster, probably not same cultureinfo, but should be ok
                            if (validAndAutodetected)
                                break;
                        }
                    }
                    else
                    {
                        validAndAutodetected = ValidAutodetectedEvents.Contains(viewItem.EventId());
                    }

                    if (validAndAutodetected)
                    {
                        //Find Category
                        CategoryType cat = null;
                        // Same-named categories coming from different libraries end up in one
                        // autodetected category.
                        foreach (var category2 in this.AutodetectedEvents.Categories.CategoryCol)
                        {
                            if (category2.DisplayName.PrimitiveValue == category.DisplayName.PrimitiveValue)
                            {
                                cat = category2;
                                break;
                            }
                        }

                        //Create Category if needed
                        if (cat == null)
                        {
                            cat = (CategoryType)category.Clone();
                            cat.ClearCorrectViewItems();

                            this.AutodetectedEvents.Categories.CategoryCol.Add(cat);
                        }
                        
                        // Unset items are added in the shown state in any case, and in the hidden
                        // state only when that state's own id is valid.
                        if (viewItem.HasUnsetEvent())
                        {
                            AnyViewItemType viewItemAdded = (AnyViewItemType)viewItem.Clone();
                            viewItemAdded.UnsetEvent().ShowMainEvent = true;
                            cat.AddCorrectViewItem(viewItemAdded);

                            AnyViewItemType viewItemRemoved = (AnyViewItemType)viewItem.Clone();
                            viewItemRemoved.UnsetEvent().ShowMainEvent = false;
                            if (ValidAutodetectedEvents.Contains(viewItemRemoved.EventId()))
                                cat.AddCorrectViewItem(viewItemRemoved);
                        }
                        else
                        {
                            cat.AddCorrectViewItem((AnyViewItemType)viewItem.Clone());
                        }
                    }
                }
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Gets a view item matching the specified id.
        /// </summary>
        /// <value>The id of the viewitem to return.</value>
        /// <returns>A matching VIewItem.</returns>
        public ViewItem this[string viewItemId]
        {
            // Unknown ids return null; found items are cloned first, so the registration settings
            // never change the stored item.
            get
            {
                ViewItem result;

                if (this.viewItems.TryGetValue(viewItemId, out result))
                {
                    result = result.Clone();

                    this.SetRegistrationBehavior(result);

                    return result;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Starts from the item's own single and checkable settings. Any setting other than
        /// LibraryDefault overrides them: Single or HideThis makes the item show once, and HideThis
        /// or StrikeThrough makes it checkable. StrikeThrough therefore gives show false and
        /// checkable true.
        /// </summary>
        private void SetRegistrationBehavior(ViewItem result)
        {
            var show = result.IsSingle;
            var checkable = result.IsCheckable;
            if (Globals.SettingsManager.Settings.EventRegistrationBehavior != ShowEventOccurrencesEnum.LibraryDefault)
            {
                show = Globals.SettingsManager.Settings.EventRegistrationBehavior ==
                       ShowEventOccurrencesEnum.Single ||
                       Globals.SettingsManager.Settings.EventRegistrationBehavior ==
                       ShowEventOccurrencesEnum.HideThis;
                checkable = (Globals.SettingsManager.Settings.EventRegistrationBehavior ==
                             ShowEventOccurrencesEnum.HideThis) ||
                            (Globals.SettingsManager.Settings.EventRegistrationBehavior ==
                             ShowEventOccurrencesEnum.StrikeThrough);
            }

            // Checkable is only ever set to true here; a false value leaves whatever the item
            // already holds.
            if (result.CompositeEvent != null)
            {
                if (result.CompositeEvent.InstructorProperties == null)
                    result.CompositeEvent.InstructorProperties = new InstructorPropertiesType();

                result.CompositeEvent.InstructorProperties.ShowOnceInView = show;
                if (checkable)
                    result.CompositeEvent.InstructorProperties.Checkable = checkable;

                // The settings are applied to the composite and to each of its sub-items.
                foreach (var viewItem in result.CompositeEvent.ViewItems.ViewItemCol)
                {
                    viewItem.InstructorProperties(true).ShowOnceInView = show;
                    if (checkable)
                        viewItem.InstructorProperties(false).Checkable = checkable;
                }
            }
            else if (result.ValueEvent != null)
            {
                // For unset value events, the properties go on the unset event rather than on the
                // value event.
                if (result.AnyViewItem.IsUnsetEvent())
                {
                    if (result.ValueEvent.UnsetEvent.InstructorProperties == null)
                        result.ValueEvent.UnsetEvent.InstructorProperties = new InstructorPropertiesType();

                    result.ValueEvent.UnsetEvent.InstructorProperties.ShowOnceInView = show;
                    if (checkable)
                        result.ValueEvent.UnsetEvent.InstructorProperties.Checkable = checkable;
                }
                else
                {
                    IViewItemType valueEvent = result.ValueEvent;
                    if (valueEvent.InstructorProperties == null)
                        valueEvent.InstructorProperties = new InstructorPropertiesType();

                    valueEvent.InstructorProperties.ShowOnceInView = show;
                    if (checkable)
                        valueEvent.InstructorProperties.Checkable = checkable;
                }
            }
            else if (result.Event != null)
            {
                IViewItemType eventItem = result.Event;
                if (eventItem.InstructorProperties == null)
                    eventItem.InstructorProperties = new InstructorPropertiesType();

                eventItem.InstructorProperties.ShowOnceInView = show;
                if (checkable)
                    eventItem.InstructorProperties.Checkable = checkable;
            }
        }

        /// <summary>
        /// Removes an event item from one category and adds it to another.
        /// </summary>
        /// <param name="item">The item to move.</param>
        /// <param name="toCategory">The category to move the event item to.</param>
        public void MoveEvent(EventGroup eventGroup, AnyViewItemType item, string toCategory)
        {
            // Removes the item from its current category in the group's view and adds it to the
            // target category, which is created if missing. A category left empty is deleted.
            EventViewType eventView = this.GetEventViewType(eventGroup);

            CategoryType category = eventView.FindCategoryForItem(item, DataModelHelpers.FindArg.View);
            if (category != null)
            {
                if (category.DeleteEvent(item, DataModelHelpers.FindArg.View))
                {
                    if (category.IsEmpty())
                    {
                        eventView.DeleteCategory(category);
                    }

                    CategoryType newCategory = eventView.FindCategory(toCategory, StringComparison.CurrentCulture);
                    if (newCategory == null)
                    {
                        newCategory = DataModelHelpers.CreateCategory(toCategory);
                        eventView.AddCategory(newCategory);
                    }

                    newCategory.AddCorrectViewItem(item);

                    // Only the union and lists are rebuilt; nothing is saved and the autodetected
                    // view is not refreshed here.
                    this.UpdateAllEvents();
                }
            }
        }

        #region Clean
        /// <summary>
        /// Remove any unused catagories from the library. This is done by looping through
        /// the catagories checking to see if any of them contain any events.
        /// </summary>
        public void RemoveUnusedCategories()
        {
            this.DebugOut("Enter: RemoveUnusedCategories");

            // Each library is checked separately; the union view isn't rebuilt here.
            this.RemoveUnusedCategory(this.StandardEvents);
            this.RemoveUnusedCategory(this.DrugEvents);
            this.RemoveUnusedCategory(this.CustomEvents);
            this.RemoveUnusedCategory(this.SpecialEvents);

            this.DebugOut("Exit:  RemoveUnusedCategories");
        }

        /// <summary>
        /// Removes every category for which IsEmpty is true from the given view; a view without
        /// categories is left as is.
        /// </summary>
        public void RemoveUnusedCategory(EventViewType eventLib)
        {
            this.DebugOut("Enter: RemoveUnusedCategory");
            if (eventLib.Categories == null)
            {
                return;
            }

            // Walking backwards keeps RemoveAt from shifting the indexes still to be visited.
            for (int i = eventLib.Categories.CategoryCol.Count - 1; i >= 0; i--)
            {
                if (eventLib.Categories.CategoryCol[i].IsEmpty())
                {
                    this.DebugOut(string.Format("    Removing category: {0}", eventLib.Categories.CategoryCol[i].DisplayName.PrimitiveValue));
                    eventLib.Categories.CategoryCol.RemoveAt(i);
                }
            }

            this.DebugOut("Exit:  RemoveUnusedCategory");
        }
        #endregion

        /// <summary>
        /// Get all categories in consolidated library.
        /// </summary>
        /// <returns>The categories ordered by display name.</returns>
        public IEnumerable<CategoryType> GetCategoryList()
        {
            // Categories of the union view, sorted by display name.
            return this.AllEvents.EventViewCol[0].Categories.CategoryCol.OrderBy(
                p => p.DisplayName.PrimitiveValue).Distinct();
        }

        /// <summary>
        /// Maps each event id in the union view to the first category holding it; later categories
        /// with the same id are ignored.
        /// </summary>
        public Dictionary<string, CategoryType> GetEventIdToCategoryMap()
        {
            var mapper = new Dictionary<string, CategoryType>();
            foreach (var category in this.AllEvents.EventViewCol[0].Categories.CategoryCol)
            {
                foreach (var viewItem in category.CorrectViewItems())
                {
                    string id = viewItem.EventId();
                    if (mapper.ContainsKey(id))
                    {
                        this.DebugOut("ViewItem was already added to map " + id + " -- " +
                                      category.DisplayName.PrimitiveValue);
                    }
                    else
                    {
                        mapper.Add(id, category);
                    }
                }
            }

            return mapper;
        }

        /// <summary>
        /// The stored clone is forced to the shown state of its unset event; AddUnsetEvents
        /// generates the hidden counterpart again on load.
        /// </summary>
        private static AnyViewItemType FixedClone(AnyViewItemType orig)
        {
            AnyViewItemType clone = (AnyViewItemType)orig.Clone();
            if (clone.IsUnsetEvent())
            {
                clone.UnsetEvent().ShowMainEvent = true;
            }
            return clone;
        }

        /// <summary>
        /// Adds a copy of the view item to the named category of the custom event library,
        /// creating the category if needed.
        /// </summary>
        /// <returns>False if a duplicate was found and not added, otherwise true.</returns>
        public static bool AddEvent(string categoryName, AnyViewItemType viewItem, bool checkForDublicateButDontOverwrite = false)
        {
            // Works on the global library's custom view and creates its category collection if it
            // doesn't have one.
            if (Globals.EventLibrary.CustomEvents.Categories == null)
            {
                Globals.EventLibrary.CustomEvents.Categories = new CategoriesType();
            }

            CategoriesType categories = Globals.EventLibrary.CustomEvents.Categories;
            CategoryType category = null;
            // Category names are compared ignoring case in the current culture; the first match is
            // used.
            for (int i = 0; i < categories.CategoryCol.Count; i++)
            {
                if (categories.CategoryCol[i].DisplayName.PrimitiveValue.Equals(categoryName, StringComparison.CurrentCultureIgnoreCase))
                {
                    category = categories.CategoryCol[i];
                    break;
                }
            }

            if (category == null)
            {
                category = new CategoryType { DisplayName = Localization.CreateDefaultTranslatableStringType(categoryName) };
                categories.CategoryCol.Add(category);
            }

            // With the check enabled, an item whose EventId is already in the category is refused
            // with false; without it the item is added even if one already exists.
            if (checkForDublicateButDontOverwrite)
            {
                if (category.CorrectViewItems().Any(v => v.EventId() == viewItem.EventId()))
                {
                    return false;
                }
            }

            // Only the in-memory custom view changes; saving is left to SaveCustomEvents.
            category.AddCorrectViewItem(FixedClone(viewItem));
            return true;
        }

        /// <summary>
        /// Deletes all view items with the same primary event id from the named category
        /// of the custom event library and removes categories that became empty.
        /// </summary>
        /// <returns>True if the category was found.</returns>
        public static bool DeleteEvent(string categoryName, AnyViewItemType viewItem)
        {
            // Returns false when the custom view or its categories are missing, otherwise whether
            // any category with that name exists.
            EventViewType customEvents = Globals.EventLibrary.CustomEvents;
            if (customEvents == null)
            {
                return false;
            }

            CategoriesType categories = customEvents.Categories;
            if (categories == null)
            {
                return false;
            }

            // Items are matched by primary event id, lowercased invariantly, so both unset states
            // of one event are removed together.
            string primaryId = viewItem.PrimaryEventId().ToLowerInvariant();
            bool categoryFound = false;
            List<CategoryType> emptyCategories = new List<CategoryType>();
            foreach (var category in categories.CategoryCol)
            {
                // Every category with the name is processed, not only the first.
                if (category.DisplayName.PrimitiveValue.ToLowerInvariant() != categoryName.ToLowerInvariant())
                {
                    continue;
                }

                categoryFound = true;
                // Matches are collected into a list before deleting so the category isn't changed
                // while it is being enumerated.
                var toBeDeleted = category.CorrectViewItems().Where(v => v.PrimaryEventId().ToLowerInvariant() == primaryId).ToList();
                foreach (var ev in toBeDeleted)
                {
                    category.DeleteCorrectViewItem(ev);
                }

                if (category.IsEmpty())
                {
                    emptyCategories.Add(category);
                }
            }

            foreach (var category in emptyCategories)
            {
                categories.CategoryCol.Remove(category);
            }

            // A custom view left with no categories gets null Categories.
            if (categories.CategoryCol.Count == 0)
            {
                customEvents.Categories = null;
            }

            return categoryFound;
        }

        /// <summary>
        /// Saves this.customScenarioFile to the CustomEvents.xml file.
        /// </summary>
        public static void SaveCustomEvents()
        {
            // The cleanup runs on a clone, so the live custom file keeps its generated hidden
            // counterparts.
            ScenarioFile tempClone = (ScenarioFile) Globals.EventLibrary.CustomScenarioFile.Clone();
            CleanupCustomEvents(tempClone);
            Storage.SaveCustomEvents(tempClone);
            // The reload reads the saved file back and rebuilds everything from it.
            Globals.EventLibrary.ReloadCustomEvents();
        }

        /// <summary>
        /// Removes hidden-state unset items, which AddUnsetEvents regenerates, and drops categories
        /// that are or become empty. A category holding S and hidden H keeps only S; one holding
        /// only hidden H is removed. A view left with no categories gets null Categories.
        /// </summary>
        private static void CleanupCustomEvents(ScenarioFile customScenarioFile)
        {
            if (customScenarioFile == null || customScenarioFile.EventViews == null)
            {
                return;
            }

            foreach (var evv in customScenarioFile.EventViews.EventViewCol)
            {
                if (evv.Categories != null)
                {
                    List<CategoryType> emptyCategories = new List<CategoryType>();
                    foreach (var cat in evv.Categories.CategoryCol)
                    {
                        if (cat.IsEmpty())
                        {
                            emptyCategories.Add(cat);
                        }
                        else
                        {
                            List<AnyViewItemType> notToBeCloned = new List<AnyViewItemType>();
                            foreach (var ev in cat.CorrectViewItems())
                            {
                                var unsetev = ev.UnsetEvent();
                                // Only items whose unset event is hidden are deleted; shown ones
                                // and items without an unset event stay.
                                if (unsetev != null && unsetev.ShowMainEvent == false)
                                {
                                    notToBeCloned.Add(ev);
                                }
                            }

                            foreach (var ev in notToBeCloned)
                            {
                                cat.DeleteCorrectViewItem(ev);
                            }

                            if (cat.IsEmpty())
                            {
                                emptyCategories.Add(cat);
                            }
                        }
                    }

                    // Empty categories are removed after the loop so the collection isn't changed
                    // during enumeration.
                    foreach (var ev in emptyCategories)
                    {
                        evv.Categories.CategoryCol.Remove(ev);
                    }

                    if (evv.Categories.CategoryCol.Count == 0)
                    {
                        evv.Categories = null;
                    }
                }
            }
        }

        /// <summary>
        /// Set to true by AddNewCustomEvent; nothing here sets it back to false.
        /// </summary>
        public bool CustomEventAdded { get; set; }

        /// <summary>
        /// Find Event (AnyViewItemType) in autodetected event library by EventId
        /// </summary>
        /// <param name="eventId">The event id to look for.</param>
        /// <returns></returns>
        internal AnyViewItemType GetCategoryItemFromAutodetectedEventsByID(string eventId)
        {
            // Returns the first item, by category order, whose event id matches ignoring case, or
            // null when the autodetected view is missing or has no categories.
            if (this.AutodetectedEvents != null && this.AutodetectedEvents.Categories != null)
            {
                // just find first
                foreach (var cat in this.AutodetectedEvents.Categories.CategoryCol)
                {
                    var itemmatch = cat.CorrectViewItems().Select(x => x).Where(x => x.EventId().ToLowerInvariant() == eventId.ToLowerInvariant());
                    if (itemmatch.Count() > 0)
                    {
                        return itemmatch.FirstOrDefault();
                    }

                }
            }

            return null;
        }

        /// <summary>
        /// Find Event (AnyViewItemType) in consolidated library
        /// Uses EventId or Name
        /// </summary>
        /// <param name="eventName"></param>
        /// <returns></returns>
        public AnyViewItemType FindExistingEvent(string eventName)
        {
            // The name is resolved to an id first; when that gives nothing, the input itself is
            // tried as an id.
            string existingId = DataModelHelpers.FindExistingEventId(eventName);
            if (string.IsNullOrEmpty(existingId))
            {
                // if first search returns nothing, someone might have
                // supplied us with an Id + name mix. So rerun name lookup
                // against the id key.
                existingId = eventName;
            }

            // An empty input returns null; otherwise the combined list is searched by id ignoring
            // case and the first match is returned.
            if (!string.IsNullOrEmpty(existingId))
            {
                // We have to look in the consolidated library
                return this.AllEventTypeList.FirstOrDefault(x => x.EventId().ToLowerInvariant() == existingId.ToLowerInvariant());
            }

            return null;
        }
        #endregion
    }
}
