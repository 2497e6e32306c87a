using System;

namespace ZalrevelWidgetsWPF
{
	/// <summary>
	/// The airway problems shown on the manikin airway picture. Each value is -1 for "no
	/// change", 0 for off and 1 for on; tongue edema may lie between 0 and 1.
	/// </summary>
	public class AirwayIssueEventArgs : EventArgs
	{
		public double pneumoLeft;
		public double pneumoRight;
		public double laryngospasm;
		public double pharyngeal;
		public double tongueEdema;
		public double cervical;
		public double trismus;
		public double fbao;

		public AirwayIssueEventArgs(double pneumoLeft_, double pneumoRight_, double laryngospasm_, double pharyngeal_, double tongueEdema_, double cervical_, double trismus_, double fbao_)
		{
			pneumoLeft = pneumoLeft_;
			pneumoRight = pneumoRight_;
			laryngospasm = laryngospasm_;
			pharyngeal = pharyngeal_;
			tongueEdema = tongueEdema_;
			cervical = cervical_;
			trismus = trismus_;
			fbao = fbao_;
		}
	}

	public delegate void AirwayIssueEventHandler(object sender, AirwayIssueEventArgs args);
}
