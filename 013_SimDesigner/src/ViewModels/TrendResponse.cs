/*
 * Wraps one trend response from the scenario file, which plays a trend file and starts or stops
 * it. The property setters write straight into the wrapped object and raise change notices for the
 * view. The start/stop choice is kept in a separate field and mirrored onto the trend's ON/OFF
 * value.
 */
using System.Collections.Generic;
using System.IO;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
	public class TrendResponse : ResponseBase
	{
		#region Fields
		TrendType trend;
		/// <summary>
		/// Cached copy of the trend's state: OFF reads as Stop, and any other value reads as Start.
		/// </summary>
		NewStateEnum newState;
		#endregion // Fields

		#region Properties
		public TrendType Trend { get { return trend; } }
		public string UniqueId { get { return trend.FileName; } }
		#endregion // Properties

		#region Constructors
		public	TrendResponse( TrendType trend,DeleteResponseDelegate delete, BrowseResponseDelegate browse ) :
			base( trend,delete,browse )
		{
			this.trend = trend;
			this.newState = trend.NewState == OnOffEnum.OFF ? NewStateEnum.Stop : NewStateEnum.Start;
		}
		#endregion // Constructors

		#region Overrides
		public override bool EqualsResponse( IResponseType other )
		{
			// Reference comparison, so only the same trend object matches.
			return other == trend;
		}
		#endregion // Overrides

		#region Overrides
		/// <summary>
		/// Shows only the file name, without folder and extension.
		/// </summary>
		public override string ValueText { get { return System.IO.Path.GetFileNameWithoutExtension( trend.FileName ); } }
		/// <summary>
		/// Changes with NewState, which is why the NewState setter announces DisplayName.
		/// </summary>
		public override string DisplayName { get { return Localization.TranslateEnum(NewState) + " " + SimDesigner.Resources.Application.TrendResponse_Trend; } }
		#endregion // Overrides

		#region Properties
		public string FileName
		{
			get { return trend.FileName; }
			set
			{
				if( trend.FileName == value )
					return;
					trend.FileName = value;
				NotifyOfPropertyChange( () => FileName );
			}
		}
		public NewStateEnum NewState
		{
			get { return newState; }
			set
			{
				// Both the field and the trend are updated, so they stay in step when set through
				// this property.
				if( newState == value )
					return;
				
				this.newState = value;
				if( newState == NewStateEnum.Stop )
					trend.NewState = OnOffEnum.OFF;
				else
					trend.NewState = OnOffEnum.ON;

				NotifyOfPropertyChange( () => NewState );
				NotifyOfPropertyChange(() => IsNewStateStart);
				NotifyOfPropertyChange( () => DisplayName );
			}
		}
		public bool IsNewStateStart { get { return NewState == NewStateEnum.Start; } }
		public List<NewStateEnum> NewStateItems { get { return Tools.GetNames<NewStateEnum>(); } }
		public uint Duration_Seconds
		{
			get { return trend.Duration_Seconds; }
			set
			{
				if( trend.Duration_Seconds == value )
					return;
				trend.Duration_Seconds = value;
				NotifyOfPropertyChange( () => Duration_Seconds );
			}
		}
		public uint Offset_Seconds
		{
			get { return trend.Offset_Seconds; }
			set
			{
				if( trend.Offset_Seconds == value )
					return;

				trend.Offset_Seconds = value;
				NotifyOfPropertyChange( () => Offset_Seconds );
			}
		}
		/// <summary>
		/// Read-only text taken from the trend's length, not from Duration_Seconds or
		/// Offset_Seconds.
		/// </summary>
		public string TrendLengthText { get { return Tools.SecondsToMinutes( trend.TrendLength_Seconds, false ); } }
		#endregion // Properties
	}
}
