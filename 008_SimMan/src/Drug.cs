/*
 * Each drug keeps a list of concentrations, one per admin info entry, with the constructor's
 * default concentration added first. addConcentration links every concentration back to its drug.
 * Lookups by RF_ID scan that list in insertion order and return the first match. Route pictures
 * are gathered in list order without repeats. Alias and drug names are packed into one "Alias
 * [Drug]" string and split apart again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrugLib;
using SapsCommonResources;
namespace SimMan {
	public class Drug {
		private List<string> aliasNames = new List<string>(); // List of aliase names for this drug. ie. NorEpinephrine is an alias name for Norepinephrine, so aliasNames will contain NorEpinephrine
		private string name;
		/// <summary>
		/// Holds Concentration objects; index 0 is the default concentration, since the constructor
		/// adds it before any other.
		/// </summary>
		private ArrayList concentrations = new ArrayList();
		private Concentration defaultConcentration;
		private DrugEnum id;
		private DrugCategory category;
		
		public Drug(DrugEnum drugId_, string name_, Concentration defaultConcentration_, DrugCategory category_) {
			id = drugId_;
			name = name_;
			defaultConcentration = defaultConcentration_;
			addConcentration(defaultConcentration_);
			category = category_;
		}

		public void addConcentration(Concentration concentration) {
			// The back-link matters because Concentration.normalizeUnit calls drug.getId() to look
			// up grams per mol.
			concentration.setDrug(this);
			concentrations.Add(concentration);
		}

		public string getName() {
			return name;
		}

		public string getTranslatedName() {
			return Translator.drugNameTranslate(name);
		}

		public List<string>  AliasNames {
			get {
				return aliasNames;
			}
			set {
				aliasNames = value;
			}
		}

		public DrugEnum getId() {
			return id;
		}
		
		public FocusPictureType getDefaultRoutePicture() {
			if ( concentrations.Count > 0 )
				return ((Concentration)concentrations[0]).getRoutePicture();
			return FocusPictureType.INVALID;
		}

		public Concentration getDefaultConcentration() {
			return defaultConcentration;
		}

		public ArrayList getRoutePictures() {
			ArrayList list = new ArrayList();
			// Used only as a set of pictures already added, so list keeps first-seen order:
			// pictures SYRINGE, VIAL, SYRINGE give [SYRINGE, VIAL].
			Hashtable exists = new Hashtable();
			foreach ( Concentration con in concentrations ) {
				if ( !exists.ContainsKey(con.getRoutePicture()) ) {
					list.Add(con.getRoutePicture());
					exists.Add(con.getRoutePicture(), null);
				}
			}
			return list;
		}

		public DrugCategory getCategory() {
			return category;
		}

		/// <summary>
		/// Returns the live list, so callers that add or remove entries change this drug's lookups.
		/// </summary>
		public System.Collections.ArrayList getConcentrations() {
			return concentrations;
		}

		public bool hasRF_ID(string RF_ID_) {
			foreach ( Concentration concentration in getConcentrations() ) {
				if ( (concentration).getRF_ID().Equals(RF_ID_) ) {
					return true;
				}
			}
			return false;
		}

		public Concentration getConcentrationFromRF_ID(string RF_ID_) {
			foreach ( Concentration concentration in getConcentrations() ) {
				if ( (concentration).getRF_ID().Equals(RF_ID_) ) {
					return concentration;
				}
			}
			return null;
		}

		/// <summary>
		/// Combines alias name and drug name as 'alias name'+' '+'drug name in square parentheses', e.g. "Nor-Epinephrine [Norepinephrine]"
		/// </summary>
		public static string PackAliasAndDrugName(string drugName, string aliasName) {
			// Square brackets in the alias become parentheses, so that the first '[' that
			// UnpackAliasAndDrugName finds is the one before the drug name.
			return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(aliasName).Replace('[','(').Replace(']', ')') + " [" + drugName + "]";
		}

		public static void UnpackAliasAndDrugName(string drugAliasName, out string drugName, out string aliasName) {
			// "Nor-Epinephrine [Norepinephrine]" gives startIdx 16, so drugName is
			// "Norepinephrine" and aliasName is Substring(0, 15), which drops the separating
			// space.
			int startIdx = drugAliasName.IndexOf('[');
			int stopIdx = drugAliasName.IndexOf(']');
			// Without '[' the whole string is taken as the drug name and the alias is empty.
			if ( startIdx < 0 )  {
				drugName = drugAliasName;
				aliasName = "";
			}
			else {
				drugName = drugAliasName.Substring(startIdx+1, stopIdx-startIdx-1);
				aliasName = drugAliasName.Substring(0, startIdx-1);
			}
		}

		override public string ToString() {
			return getTranslatedName();
		}
	}
}
