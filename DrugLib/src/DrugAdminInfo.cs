using System;

namespace DrugLib
{
	/// <summary>
	/// One way a drug is given, as the drug library describes it: drug, route and its picture,
	/// default and maximum dose, concentration (value 0 when none is given), display decimals,
	/// and which units the dose may be given in.
	/// </summary>
	public partial class DrugAdminInfo
	{
		public int indexKey;
		public DrugEnum drugId;
		public string drugDisplayName = "";
		public DrugCategory categoryId;
		public AdminType adminType;
		public AdminUnitType unitType;
		public FocusPictureType picture;
		public int displayDecimals;
		public UnitValue defaultValue = new UnitValue(0, new Unit());
		public UnitValue maxValue = new UnitValue(0, new Unit());
		public UnitValue concentrationValue = new UnitValue(0, new Unit());
		public string RFID = "";

		public DrugAdminInfo deepCopy()
		{
			DrugAdminInfo copy = (DrugAdminInfo)MemberwiseClone();
			copy.defaultValue = new UnitValue(defaultValue);
			copy.maxValue = new UnitValue(maxValue);
			copy.concentrationValue = new UnitValue(concentrationValue);
			return copy;
		}
	}
}
