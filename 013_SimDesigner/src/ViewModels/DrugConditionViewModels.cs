/*
 * View models for drug conditions in a condition column. DrugConditionViewModel wraps an
 * AnyConditionType that holds a drug amount, drug infusion or event count condition, and offers
 * the routes the drug lists. Changing the route between an infusion route (IV, IO) and any other
 * route replaces the wrapped condition with the other kind, copying over the fields the two kinds
 * share. The concentration properties read and write the amount condition's concentration, and
 * GetAnyCondition pushes it into the scenario. DrugInfusionConditionViewModel adds a starts, stops
 * or lasts-for choice, which is written back into WhenStarted and MustBeTrueFor_Seconds only when
 * GetAnyCondition is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimDesigner.ViewModels {
	public class DrugConditionViewModel : SimpleConditionViewModel {
		public DrugConditionViewModel(ConditionColumn container, Zalrevel.ScenarioFileLib.AnyConditionType anyCondition)
				: base(container, anyCondition) {
			// Runs after the base constructor, so AnyCondition is already set.
			Init();
		}

		public override Zalrevel.ScenarioFileLib.AnyConditionType GetAnyCondition() {
			if (HasConcentration) {
				SimDesigner.Globals.Shell.GetScenario().SetDrugConcentration(
					IdToTest, RouteEnumId.ToString(), ConcentrationValue);
			}
			return base.GetAnyCondition();
		}

		//--------------------------------------------------------------------------------------------

		private void Init() {
			// Any of the three kinds is accepted. An event count condition has no DrugCondition,
			// so its route stays ANY_ROUTE.
			if (AnyCondition.EventCountCondition == null &&
					AnyCondition.DrugAmountCondition == null &&
					AnyCondition.DrugInfusionCondition == null) {
				throw new Exception("DrugConditionViewModel called with non valid AnyConditionType");
			}

			// Must come before the RouteItems check below, because routeItems is null until this
			// runs.
			UpdateRouteEnumItems();

			if (DrugCondition == null || !DrugCondition.IsValidRouteEnumId) {
				routeEnumId = Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.ANY_ROUTE;
			}
			else {
				// A stored route that the drug does not list is still added, so the picker can
				// show it. A string that does not parse falls back to ANY_ROUTE.
				if (Enum.TryParse<Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum>(DrugCondition.RouteEnumId, out routeEnumId)) {
					if (!RouteItems.Contains(routeEnumId)) {
						routeItems.Add(routeEnumId);
					}
				}
				else {
					routeEnumId = Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.ANY_ROUTE;
				}
			}
		}

		private void UpdateRouteEnumItems() {
			var drug = SimDesigner.DataModels.ConditionFacade.FindDrug(IdToTest);
			if (drug != null) {
				// Distinct drops repeated routes. An unknown drug offers only ANY_ROUTE.
				routeItems = new List<Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum>(drug.getAdminRoutes().Distinct());
			}
			else {
				routeItems = new List<Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum>() {
					Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.ANY_ROUTE
				};
			}
		}

		//--------------------------------------------------------------------------------------------

		public override string ConditionTypeName {
			get {
				return DrugCondition == null ?
						Localization.Translate("ConditionName_DrugCondition") : base.ConditionTypeName;
			}
		}

		public Zalrevel.ScenarioFileLib.IDrugConditionType DrugCondition {
			get {
				// Infusion is checked first, so if both parts are set the infusion condition is
				// the one returned.
				if (AnyCondition.DrugInfusionCondition != null) { 
				   return AnyCondition.DrugInfusionCondition;
				}
				if (AnyCondition.DrugAmountCondition != null) { 
				   return AnyCondition.DrugAmountCondition;
				}
				return null;
			}
		}

		public bool IsAnyRoute {
			get {
				return routeEnumId == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.ANY_ROUTE;
			}
		}

		private bool IsInfusion {
			get {
				// Only IV and IO count as infusion routes; every other route uses an amount
				// condition.
				return
					routeEnumId == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.IV ||
					routeEnumId == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.IO;
			}
		}

		public Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum RouteEnumId {
			get {
				return routeEnumId;
			}
			// Three cases. Moving to IV or IO while no infusion condition exists builds one.
			// Moving away from them while no amount condition exists builds one. Otherwise the
			// route string is rewritten in place.
			set {
				routeEnumId = value;
				// Reloads the list from the drug, replacing the whole list, including any stored
				// route that Init added.
				UpdateRouteEnumItems();

				if (IsInfusion && AnyCondition.DrugInfusionCondition == null) {
					// The shared fields are read from what GetAnyCondition returns. Because the
					// method is virtual, overrides run first and may write the concentration or
					// the infusion flags.
					var simpleCondition = GetAnyCondition().GetBaseInterface<Zalrevel.ScenarioFileLib.ISimpleConditionType>();
					var anyCondition = new Zalrevel.ScenarioFileLib.AnyConditionType() {
						DrugInfusionCondition = new Zalrevel.ScenarioFileLib.DrugInfusionConditionType() {
							Description = simpleCondition.Description,
							IdToTest = simpleCondition.IdToTest,
							NextExecutionElementStorageId = Container.NextId,
							TrueWhen = simpleCondition.TrueWhen,
							Timeout_Seconds = simpleCondition.Timeout_Seconds,
							TypeOfTimeout = simpleCondition.TypeOfTimeout,
							WhenStarted = true
						}
					};

					if (routeEnumId == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.ANY_ROUTE) {
						anyCondition.DrugInfusionCondition.RouteEnumId = "";
						anyCondition.DrugInfusionCondition.IsValidRouteEnumId = false;
					}
					else {
						anyCondition.DrugInfusionCondition.RouteEnumId =
							Zalrevel.DrugFileLib.Enumerations.AdminTypeEnumToString(routeEnumId);
					}

					Replace(anyCondition);
				}
				else if (!IsInfusion && AnyCondition.DrugAmountCondition == null) {
					var simpleCondition = GetAnyCondition().GetBaseInterface<Zalrevel.ScenarioFileLib.ISimpleConditionType>();
					var amountCondition = new Zalrevel.ScenarioFileLib.DrugAmountConditionType() {
						Description = simpleCondition.Description,
						IdToTest = simpleCondition.IdToTest,
						NextExecutionElementStorageId = Container.NextId,
						TrueWhen = simpleCondition.TrueWhen,
						Timeout_Seconds = simpleCondition.Timeout_Seconds,
						TypeOfTimeout = simpleCondition.TypeOfTimeout
					};

					// ANY_ROUTE is stored as an empty string with the valid flag cleared, and Init
					// reads that back as ANY_ROUTE.
					if (routeEnumId == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.ANY_ROUTE) {
						amountCondition.RouteEnumId = "";
						amountCondition.IsValidRouteEnumId = false;
					}
					else {
						amountCondition.RouteEnumId =
							Zalrevel.DrugFileLib.Enumerations.AdminTypeEnumToString(routeEnumId);
					}

					// The new amount accepts any value, and no Concentration is set, so
					// HasConcentration becomes false afterwards.
					amountCondition.Amount = new Zalrevel.ScenarioFileLib.DrugAmountType() {
						TestOperator = Zalrevel.ScenarioFileLib.Enumerations.ConditionOperatorEnum.IsAnyValue,
						DoubleValue = Double.NaN
					};

					Replace(new Zalrevel.ScenarioFileLib.AnyConditionType() {
						DrugAmountCondition = amountCondition
					});
				}
				else {
					if (routeEnumId == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.ANY_ROUTE) {
						DrugCondition.RouteEnumId = "";
						DrugCondition.IsValidRouteEnumId = false;
					}
					else {
						DrugCondition.RouteEnumId =
							Zalrevel.DrugFileLib.Enumerations.AdminTypeEnumToString(routeEnumId);
					}
					NotifyOfPropertyChange(() => RouteEnumId);
					NotifyOfPropertyChange(() => IsAnyRoute);
				}

				//refresh concentration stuff
				NotifyOfPropertyChange(() => HasConcentration);
				// Raised in every case, because a swap can add or remove the amount condition that
				// these values read.
				NotifyOfPropertyChange(() => ConcentrationValue);
				NotifyOfPropertyChange(() => ConcentrationValueMax);
				NotifyOfPropertyChange(() => ConcentrationValueIncrement);
				NotifyOfPropertyChange(() => ConcentrationValueDecimalPlaces);
				NotifyOfPropertyChange(() => ConcentrationValueFormatString);
				NotifyOfPropertyChange(() => ConcentrationUnitString);

				// Choosing a specific route resets the nth-time setting; ANY_ROUTE leaves it as it
				// is.
				if (routeEnumId != Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.ANY_ROUTE &&
				   IsNthTime) {
					  ResetNthTime();
				}
			}
		}

		public List<Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum> RouteItems {
			get {
				return routeItems;
			}
		}

		//--------------------------------------------------------------------------------------------

		public bool HasConcentration {
			get {
				return AnyCondition.DrugAmountCondition != null &&
						 AnyCondition.DrugAmountCondition.Concentration != null;
			}
		}

		public double ConcentrationValue {
			get {
				return HasConcentration == false ? 0 : AnyCondition.DrugAmountCondition.Concentration.ConcentrationValue;
			}
			set {
				if (!HasConcentration) {
					return;
				}

				// Negative concentration values will get ignored, so consider them as 0
				// if a 0 or null, set the new value
				// if the value is different than the existing, update it and refresh
				// if the value is the same as existing, do nothing (i.e. ignore)
				if (value > 0 && value != AnyCondition.DrugAmountCondition.Concentration.ConcentrationValue) {
					// Reached only for a positive value that differs from the stored one. For
					// example, 0 or −1 is ignored, and 2.5 over 2.5 changes nothing.
					AnyCondition.DrugAmountCondition.Concentration.ConcentrationValue = value;
					NotifyOfPropertyChange(() => ConcentrationValue);
					NotifyOfPropertyChange(() => ConcentrationValueMax);
				}
			}
		}

		public double ConcentrationValueMax {
			get {
				// Scales with the current value, for example 2.5 gives 2500, which is why both are
				// notified together.
				return ConcentrationValue * 1000;
			}
		}

		public double ConcentrationValueIncrement {
			get {
				return
					DrugHelper.getDefaultIncrement(ConcentrationValue);
			}
		}

		public int ConcentrationValueDecimalPlaces {
			get {
				return
					DrugHelper.getDefaultDecimalPlaces(ConcentrationValue);
			}
		}

		public string ConcentrationValueFormatString {
			get {
				// .NET fixed-point format with the computed number of decimals: 2 places gives
				// "F2", which shows 2.5 as "2.50".
				return "F" + ConcentrationValueDecimalPlaces;
			}
		}

		public string ConcentrationUnitString {
			get {
				// The unit is built as dividend unit, a slash, then divisor unit, and is null when
				// there is no concentration.
				return HasConcentration == false ? null :
						 AnyCondition.DrugAmountCondition.Concentration.DividendUnit + "/" +
						 AnyCondition.DrugAmountCondition.Concentration.DivisorUnit;
			}
		}

		//--------------------------------------------------------------------------------------------

		private List<Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum> routeItems;
		private Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum routeEnumId = Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.ANY_ROUTE;
	}

	//================================================================================================

	public class DrugInfusionConditionViewModel : DrugConditionViewModel {
		public DrugInfusionConditionViewModel(ConditionColumn container, Zalrevel.ScenarioFileLib.AnyConditionType anyCondition)
				: base(container, anyCondition) {
			// The base constructor accepts three condition kinds, but this class needs the
			// infusion kind.
			condition = AnyCondition.DrugInfusionCondition;

			if (condition == null) {
				throw new Exception("DrugInfusionConditionViewModel called with invalid argument (must be of type DrugInfusionConditionType");
			}

			// A positive duration means lasts-for and forces WhenStarted on. Otherwise WhenStarted
			// chooses between Starts and Stops.
			if (condition.MustBeTrueFor_Seconds > 0) {
				condition.WhenStarted = true;
				infusionChoice = InfusionChoiceEnum.LastsForXSeconds;
			}
			else {
				infusionChoice = condition.WhenStarted ? InfusionChoiceEnum.Starts : InfusionChoiceEnum.Stops;
			}

			// The stored route is matched to the list by enum name and set through the RouteEnumId
			// setter rather than the field, so the setter's route rewrite and notifications run.
			if (condition.IsValidRouteEnumId && condition.RouteEnumId != "") {
				foreach (var route in RouteItems) {
					if (route.ToString() == condition.RouteEnumId) {
						RouteEnumId = route;
						break;
					}
				}
			}
		}

		public override string FullDescription {
			get {
				string str = Localization.TranslateDrugRoute(RouteEnumId.ToString()) + " ";
				if (InfusionChoice == InfusionChoiceEnum.LastsForXSeconds) {
					str += string.Format(Resources.Application.ConditionViewModel_lastsFor_1, MustBeTrueFor_Seconds);
				}
				else {
					str += Localization.TranslateEnum<InfusionChoiceEnum>(InfusionChoice, false).ToLower();

					if (InfusionChoice == InfusionChoiceEnum.Stops) {
						// For Stops, the route text and the choice are replaced by the single
						// translated stop description.
						str = Localization.TranslateDrug("Drug_StopInfusionDescription");
					}
				}
				string str2 = base.FullDescription;
				// The base description, when present, is appended after "; ".
				return string.IsNullOrEmpty(str2) ? str : str + "; " + str2;
			}
		}

		public override Zalrevel.ScenarioFileLib.AnyConditionType GetAnyCondition() {
			// The reverse of the constructor's mapping. Starts and Stops clear the duration,
			// because a positive duration would be read back as lasts-for.
			if (infusionChoice == InfusionChoiceEnum.LastsForXSeconds) {
				condition.WhenStarted = true;
			}
			else {
				condition.WhenStarted = infusionChoice == InfusionChoiceEnum.Starts;

				// These are related, so make them behave accordingly
				condition.MustBeTrueFor_Seconds = 0;
			}

			return base.GetAnyCondition();
		}

		//--------------------------------------------------------------------------------------------

		public InfusionChoiceEnum InfusionChoice {
			get {
				return infusionChoice;
			}
			set {
				// The equality check avoids raising notifications when nothing changed.
				if (infusionChoice == value) {
					return;
				}

				infusionChoice = value;

				NotifyOfPropertyChange(() => InfusionChoice);
				NotifyOfPropertyChange(() => IsLastsForXSeconds);
			}
		}

		public List<InfusionChoiceEnum> InfusionChoiceItems {
			get {
				return Tools.GetNames<InfusionChoiceEnum>();
			}
		}

		public bool IsLastsForXSeconds {
			get {
				return infusionChoice == InfusionChoiceEnum.LastsForXSeconds;
			}
		}

		public uint MustBeTrueFor_Seconds {
			get {
				return condition.MustBeTrueFor_Seconds;
			}
			set {
				// Writes are ignored unless the choice is lasts-for, so Starts and Stops keep the
				// duration the constructor read.
				if (!IsLastsForXSeconds) {
					return;
				}
				condition.MustBeTrueFor_Seconds = value;
				NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
			}
		}

		public bool IsInfusionStopEvent {
			get {
				// Stop events are shown greyed out at 0.5 opacity and are not hit-testable,
				// through the two properties below.
				return SimDesigner.DataModels.IdPrefix.IsDrugInfusionStopEvent(condition.IdToTest);
			}
		}

		public bool InfusionStopHitTest {
			get {
				return !IsInfusionStopEvent;
			}
		}

		public double InfusionStopOpacity {
			get {
				return IsInfusionStopEvent ? 0.5 : 1.0;
			}
		}

		//--------------------------------------------------------------------------------------------

		private Zalrevel.ScenarioFileLib.DrugInfusionConditionType condition;
		private InfusionChoiceEnum infusionChoice;
	}
}
