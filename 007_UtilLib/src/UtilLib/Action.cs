/*
 * Holds an action id fixed at construction, plus one double and two int values set separately
 * afterwards; nothing here reads them back.
 */
using System;		

namespace UtilLib
{
	public class Action
	{
		private int 	id;
	
		private double  dValue;
		private int	    iValue1;
		private int	    iValue2;

		public Action(int actionID)
		{
			id = actionID;
		}

		public void setDValue(double value)
		{
			dValue = value;
		}

		public void setIValue1(int value)
		{
			iValue1 = value;
		}

		public void setIValue2(int value)
		{
			iValue2 = value;
		}
	}

}
