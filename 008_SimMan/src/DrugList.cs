using System;
using System.Collections;
using DrugLib;
using SapsCommonResources;

namespace SimMan {
	/// <summary>
	/// Process-wide drug catalogue, built once from the drug library's admin info entries. Each
	/// Drug gets one Concentration per entry, plus any extra dose option created below.
	/// </summary>
	public class DrugList {

		private static DrugList mInstance;

		/// <summary>
		/// Creates the single instance on the first call. There is no lock, so the first call
		/// should come from one thread.
		/// </summary>
		public static DrugList get() {
			if ( mInstance == null ) {
				mInstance = new DrugList();
			}
			return mInstance;
		}
		
		private ArrayList drugList = new ArrayList();
		private SortedList categoryList = new SortedList(); // _translated_ category Names
		private SortedList routeList = new SortedList(); // _translated_ route names. CategoryList is DrugCategory -> String, RouteList is AdminType -> String

		/// <summary>
		/// Builds the drugs, the translated category names and the translated route names in one
		/// pass. If the service returns null, the catalogue stays empty, with no categories or
		/// routes.
		/// </summary>
		private DrugList() {
			// Initialize Drug Alias info
			DrugAliasList drugAliasList = DrugAliasList.LoadFromDefaultLocation();
			DrugAdminInfo[] druglistOfAdminInfo = DrugListAdminService.sGet().getDrugAdminInfo();
			if ( druglistOfAdminInfo == null ) {
				return;
			}
			foreach ( DrugAdminInfo dInfo in druglistOfAdminInfo ) {
				// Solution entries are never listed. Their category and route appear only if some
				// other entry uses them.
				if ( dInfo.adminType == AdminType.SOLUTIONS ) {
					continue;
				}
				// Keys are enum values, so the SortedList orders categories by enum value, not by
				// translated name.
				if ( !categoryList.ContainsKey(dInfo.categoryId) ) {
					categoryList.Add(dInfo.categoryId, Translator.drugCategoryTranslate(Enum.GetName(typeof(DrugCategory), dInfo.categoryId).ToUpper()));
				}
				if ( !routeList.ContainsKey(dInfo.adminType) ) {
					routeList.Add(dInfo.adminType, Translator.drugAdminTypeTranslate(Enum.GetName(typeof(AdminType), dInfo.adminType)));
				}

				string indexKeyName = dInfo.drugDisplayName;
				// Entries that share a drug id are merged into one Drug. The first entry seen
				// becomes that drug's default concentration.
				Drug d = getDrugFromDrugEnum(dInfo.drugId);
				if ( d == null ) {
					d = new Drug(dInfo.drugId, indexKeyName, new Concentration(dInfo), dInfo.categoryId);
					// Initialize Drug Aliasses
					d.AliasNames = drugAliasList.GetAliases(indexKeyName);
					addDrug(d);
				} else {
					d.addConcentration(new Concentration(dInfo));
				}

				// The Druglib should theoretically SPECIFY that actual volume of doses can be given.
				// However, it's all muddled at the moment, so we fix it up here.
				if ( (dInfo.adminType == AdminType.INTRAVENOUS || dInfo.adminType == AdminType.INHALATION) &&
                    dInfo.displayDecimals == 0 &&
					dInfo.concentrationValue.value == 0.0 &&
					dInfo.maxValue.value != dInfo.defaultValue.value &&
					dInfo.picture != FocusPictureType.SYRINGE_WITH_DROPS ) {
					// Deep copy so the original entry keeps its own default. The added
					// concentration offers the max value as a second selectable dose.
					DrugAdminInfo copyOfDInfo = dInfo.deepCopy();
					copyOfDInfo.defaultValue = copyOfDInfo.maxValue;
					Concentration con = new Concentration(copyOfDInfo);
					d.addConcentration(con);
				}
			}
		}

		/// <summary>
		/// Linear scan over every concentration of every drug, and the first match wins.
		/// getIndexKey initializes each concentration it visits.
		/// </summary>
		public Concentration getConcentration(int indexKey) {
			foreach ( Drug drugg in drugList ) {
				foreach ( Concentration con in drugg.getConcentrations() ) {
					if ( con.getIndexKey() == indexKey ) {
						return con;
					}
				}
			}
			return null;
		}

		public void addDrug(Drug drug) {
			drugList.Add(drug);
		}

		/// <summary>
		/// Sorts the stored list in place and returns it, so changes a caller makes to the returned
		/// list change the catalogue.
		/// </summary>
		public ArrayList getDrugs() {
			IComparer drugSC = new DrugSortingClass();
			drugList.Sort(drugSC);
			return drugList;
		}

		/// <summary>
		/// All English names are checked before any translated name, so an English match wins over
		/// another drug's translated name.
		/// </summary>
		public Drug getDrugFromDrugName(string drugName) { // Expects the real drug name, not the name of an alias
			foreach ( Drug drug in drugList ) {
				if ( drug.getName().Equals(drugName, StringComparison.CurrentCultureIgnoreCase) ) { // Eng. text must exactly match, case insensitive
					return drug; // Eng. text match found
				}
			}
			foreach ( Drug drug in drugList ) {
				if ( drug.getTranslatedName().Equals(drugName, StringComparison.CurrentCultureIgnoreCase) ) { // translated text must exactly match, ignore case
					return drug; // translated text match found
				}
			}

			return null; // Didn't find a match
		}

		public Drug getDrugFromDrugEnumString(string drugEnumName) { // Expects drug enum i.e DrugEnum.MORPHINE or DrugEnum.EPINEPHRINE_EASYTRACH
			DrugEnum drugEnum;
			// Case-insensitive. Enum.TryParse also accepts numeric strings, and those then match
			// by id.
			if ( Enum.TryParse<DrugEnum>(drugEnumName, true, out drugEnum) ) {
				return getDrugFromDrugEnum(drugEnum);
			}
			
			return null; // Didn't find a match or not a drug enum name
		}

		public Drug getDrugFromDrugEnum(DrugEnum drugEnum) { // Expects drug enum
			foreach ( Drug drug in drugList ) {
				if ( drug.getId() == drugEnum ) {
					return drug; // Drug enum match found
				}
			}
			return null;
		}

		public Drug getDrugFromRF_ID(string RF_ID_) {
			foreach ( Drug drug in drugList ) {
				if ( drug.hasRF_ID(RF_ID_) ) {
					return drug;
				}
			}
			return null;
		}

		public Concentration getConcectrationFromRF_ID ( string RF_ID_ ) {
			foreach ( Drug drug in drugList ) {
				Concentration concentration = drug.getConcentrationFromRF_ID(RF_ID_);
				if ( concentration != null ) {
					return concentration;
				}
			}
			return null;
		}

		public ArrayList getDrugsByCategory(DrugCategory category) {
			ArrayList selectedDrugs = new ArrayList();
			foreach ( Drug drug in drugList ) {
				if ( drug.getCategory() == category ) {
					selectedDrugs.Add(drug);
				}
			}

			IComparer drugSC = new DrugSortingClass();
			selectedDrugs.Sort(drugSC);

			return selectedDrugs;
		}

		public ICollection getCategoryNames() {
			return categoryList.Values;
		}

		/// <summary>
		/// The category must be one seen while building the catalogue. Otherwise IndexOfKey gives
		/// -1 and GetByIndex throws.
		/// </summary>
		public string getCategoryName(DrugCategory category) {
			int index = categoryList.IndexOfKey(category);
			return (string)categoryList.GetByIndex(index);
		}

		/// <summary>
		/// Reverse lookup by translated name. An unknown name maps to the DUMMY_END_DRUGCATEGORY
		/// sentinel.
		/// </summary>
		public DrugCategory nameToCategory(string categoryName) {
			int index = categoryList.IndexOfValue(categoryName);
			if ( index < 0 ) {
				return DrugCategory.DUMMY_END_DRUGCATEGORY;
			}
			return (DrugCategory)categoryList.GetKey(index);
		}

		/// <summary>
		/// Same rule as getCategoryName: the route must have appeared in a non-solution entry.
		/// </summary>
		public string getRouteName(AdminType route) {
			int index = routeList.IndexOfKey(route);
			return (string)routeList.GetByIndex(index);
		}

		/// <summary>
		/// Case-sensitive parse. Any failure, including null or an unknown name, yields NOROUTE.
		/// </summary>
		public AdminType enumStringToRoute(string routeEnum) {
			try {
				return (AdminType)Enum.Parse(typeof(AdminType), routeEnum);
			}
			catch ( Exception ) {
				return AdminType.NOROUTE;
			}
		}
	}
}
