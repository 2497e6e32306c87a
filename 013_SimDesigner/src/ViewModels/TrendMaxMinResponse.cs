/*
 * Edits one pair of trend limits, a minimum and a maximum, stored as two entries in a shared
 * SingleValueResponses collection. The pair is either fully present or fully absent: setting
 * either value creates both entries with default values, and Remove deletes both. Values are shown
 * in a display unit and stored in a storage unit, using the converters passed in, and the setters
 * keep the minimum no larger than the maximum. Ranges come from the manikin capabilities model for
 * the given platform and manikin.
 */
using System;
using System.Linq;
using System.Windows.Input;

using Caliburn.Micro;

using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
	public class TrendMaxMinResponse : PropertyChangedBase
	{
		#region Fields

		SingleValueResponses responses;
		SingleValueResponseType minResponse;
		SingleValueResponseType maxResponse;
		AllResponsesEnum minEnum;
		AllResponsesEnum maxEnum;
		string id;
		string unitName;
		Tools.UnitConverterDelegate storageToUnit;
		Tools.UnitConverterDelegate unitToStorage;

		#endregion // Fields

		#region Constructors

		public TrendMaxMinResponse(PlatformNameEnum platform, ManikinNameEnum manikinName, string id, SingleValueResponses responses, AllResponsesEnum minEnum, AllResponsesEnum maxEnum, string unitName, Tools.UnitConverterDelegate storageToUnit, Tools.UnitConverterDelegate unitToStorage)
		{
			this.id = id;
			this.responses = responses;
			this.minEnum = minEnum;
			this.maxEnum = maxEnum;
			// Existing responses are picked up here, so a pair that is already in the scenario
			// shows as set.
			this.minResponse = responses.GetResponse(minEnum);
			this.maxResponse = responses.GetResponse(maxEnum);

			var rangeMin = new Range(SimDesignerManikinCapabilitiesModel.get().GetRange( minEnum, platform, manikinName, null ));
			var rangeMax = new Range(SimDesignerManikinCapabilitiesModel.get().GetRange(maxEnum, platform, manikinName,null));
			var range = new Range(-999.0, 999.0, 0, 0) {Increment = 1.0};
			this.unitName = unitName;
			this.storageToUnit = storageToUnit;
			this.unitToStorage = unitToStorage;

			if(storageToUnit != null)
			{
				// Range bounds and defaults are converted to display units, so MinRange and
				// MaxRange, and their Default values, are in display units.
				range = new Range(storageToUnit(range.Min, true), storageToUnit(range.Max, true), storageToUnit(range.Default, true), range.Decimals);
				rangeMin = new Range(storageToUnit(rangeMin.Min, true), storageToUnit(rangeMin.Max, true), storageToUnit(rangeMin.Default, true), rangeMin.Decimals);
				rangeMax = new Range(storageToUnit(rangeMax.Min, true), storageToUnit(rangeMax.Max, true), storageToUnit(rangeMax.Default, true), rangeMax.Decimals);
			}
			MinRange = rangeMin != null ? rangeMin : range;
			MaxRange = rangeMax != null ? rangeMax : range;
		}

		#endregion // Constructors

		#region Properties
		public Range MinRange { get; private set; }
		public Range MaxRange { get; private set; }
		/// <summary>
		/// For example, id "etCO2" with unit name "kPa" gives the translation of
		/// "TrendMaxMin_etCO2" followed by " [kPa]".
		/// </summary>
		public string DisplayName { get { return Localization.Translate("TrendMaxMin_" + id) + (unitName != null ? " [" + unitName + "]" : ""); } }

		/// <summary>
		/// Converts a display-unit value to storage units, or passes it through unchanged when
		/// there is no converter.
		/// </summary>
		double ToStorage(double value)
		{
			return unitToStorage != null ? unitToStorage(value, true) : value;
		}

		#endregion // Properties

		#region Commands
		//
		// RemoveCommand
		//
		void Remove()
		{
			// Both entries leave the shared collection; only IsSet is announced, so bound MinValue
			// and MaxValue refresh only if read again.
			responses.RemoveResponse(minEnum);
			responses.RemoveResponse(maxEnum);
			minResponse = null;
			maxResponse = null;

			NotifyOfPropertyChange( () => IsSet );
		}
		public ICommand RemoveCommand { get { return new DelegateCommand( (a) => { Remove(); } ); } }

		//
		// AddCommand
		//
		void Add()
		{
			// The first assignment creates both entries; with defaults 90 and 100 the minimum ends
			// up 90 and the maximum write then finds 100 already stored and stops early.
			MinValue = MinRange.Default;
			MaxValue = MaxRange.Default;
		}
		public ICommand AddCommand { get { return new DelegateCommand( (a) => { Add(); } ); } }

		#endregion // Commands

		public bool IsSet { get { return minResponse != null && maxResponse != null; } }
		public double MinValue
		{
			get
			{
				if( minResponse == null )
				{
					// An unset pair shows the range default, which is already in display units.
					return MinRange.Default;
				}
				// Stored values are kept as text in the unified format and are converted to
				// display units after parsing.
				double value = Tools.FromUnifiedFormat( minResponse.NewValue );
				if (storageToUnit != null)
				{
					return storageToUnit(value, true);
				}
				return value;
			}
			set
			{
				double setValue = value;
				if (unitToStorage != null)
				{
					setValue = unitToStorage(setValue, true);
				}

				if ( minResponse == null )
				{
					// Creating the minimum also creates the maximum if needed, seeding both with
					// range defaults converted to storage units.
					minResponse = responses.CreateResponse( minEnum );
					minResponse.NewValue = Tools.ToUnifiedFormat( ToStorage(MinRange.Default) );
					if (maxResponse == null)
					{
						maxResponse = responses.CreateResponse(maxEnum);
						maxResponse.NewValue = Tools.ToUnifiedFormat(ToStorage(MaxRange.Default));
					}
				}
				else if (minResponse.NewValue == Tools.ToUnifiedFormat(setValue))
				{
					return;
				}
				if (maxResponse == null)
				{
					maxResponse = responses.CreateResponse(maxEnum);
					maxResponse.NewValue = Tools.ToUnifiedFormat(ToStorage(MaxRange.Default));
				}

				// Clamped to the maximum: with a stored maximum of 100, setting 120 stores 100 as
				// the minimum; a value equal to the maximum also ends up equal to it.
				if( setValue < Tools.FromUnifiedFormat(maxResponse.NewValue) )
				{
					minResponse.NewValue = Tools.ToUnifiedFormat( setValue );
				}
				else
				{
					minResponse.NewValue = maxResponse.NewValue;
				}
				NotifyOfPropertyChange(() => MinValue);
				NotifyOfPropertyChange(() => IsSet);
			}
		}
		public double MaxValue
		{
			get
			{
				if( maxResponse == null )
				{
					return MaxRange.Default;
				}

				double value = Tools.FromUnifiedFormat( maxResponse.NewValue );
				if (storageToUnit != null)
				{
					return storageToUnit(value, true);
				}
				return value;
			}
			set
			{
				double setValue = value;
				if (unitToStorage != null)
				{
					setValue = unitToStorage(setValue, true);
				}
				// Mirrors the MinValue setter with the roles swapped.
				if( maxResponse == null )
				{
					maxResponse = responses.CreateResponse( maxEnum );
					maxResponse.NewValue = Tools.ToUnifiedFormat( ToStorage(MaxRange.Default) );
					if (minResponse == null)
					{
						minResponse = responses.CreateResponse(minEnum);
						minResponse.NewValue = Tools.ToUnifiedFormat(ToStorage(MinRange.Default));
					}
				}
				else if (maxResponse.NewValue == Tools.ToUnifiedFormat(setValue))
				{
					return;
				}
				if (minResponse == null)
				{
					minResponse = responses.CreateResponse(minEnum);
					minResponse.NewValue = Tools.ToUnifiedFormat(ToStorage(MinRange.Default));
				}

				// Clamped to the minimum: with a stored minimum of 40, setting 30 stores 40 as the
				// maximum.
				if ( setValue > Tools.FromUnifiedFormat(minResponse.NewValue) )
				{
					maxResponse.NewValue = Tools.ToUnifiedFormat( setValue );
				}
				else
				{
					maxResponse.NewValue = minResponse.NewValue;
				}
				NotifyOfPropertyChange(() => MaxValue);
				NotifyOfPropertyChange(() => IsSet);
			}
		}
	}
}
