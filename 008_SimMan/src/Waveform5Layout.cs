namespace SimMan
{
	/// <summary>
	/// Monitor layout with 5 waveform rows over NIBP and three numerics: the four-waveform layout
	/// with the pulmonary artery pressure added as the fifth row.
	/// </summary>
	public class Waveform5Layout : Waveform4Layout
	{
		/// <summary>
		/// 9 fields with no defibrillator, so this layout has no power-on start setting.
		/// </summary>
		public Waveform5Layout(MonitorSelection ms)
			: base(ms, ArterialBP_MonitorItem, PAP_MonitorItem)
		{
		}
	}
}
