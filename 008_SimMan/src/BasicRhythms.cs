/*
 * Holds one rhythm's lists of allowed heart rates, blood pressures and premature complexes, plus a
 * chosen default heart rate and blood pressure. Each setter takes an ArrayList of raw values,
 * parses it and appends the entries; each list getter joins its list into a ";"-separated string.
 * The getDefault…Number methods give the default's position in its list, or -1. Because setters
 * append rather than replace, calling one twice adds to the list.
 */
using System;
using System.Collections;

namespace SimMan
{
	/// <summary>
	/// Summary description for BasicRhythms.
	/// </summary>
	internal class BasicRhythms
	{
		private BasicRhythmName basicRhythmName;
		private System.Collections.ArrayList premComp;
		private System.Collections.ArrayList bp;
		
		private System.Collections.ArrayList hr;
		private BloodPressure defaultBP;
		private int defaultHR;

		public BasicRhythms(BasicRhythmName b)
		{
			basicRhythmName = b;
			hr = new System.Collections.ArrayList();
			bp = new System.Collections.ArrayList();
			premComp = new System.Collections.ArrayList();
		}

		public BasicRhythmName getBasicRhythmName(){
			return basicRhythmName;
		}
		
		/// <summary>
		/// Puts ";" only between items, so [60, 80] gives "60;80", one item gives "60" and an empty
		/// list gives "".
		/// </summary>
		public string getHeartRates(){
			string retVal = "";

			System.Collections.IEnumerator enumerator = hr.GetEnumerator();
			if(enumerator.MoveNext()){
				retVal += enumerator.Current.ToString();
			}
			while(enumerator.MoveNext()){
				retVal += ";" + enumerator.Current.ToString();
			}
			return retVal;
		}

		/// <summary>
		/// Each element's text goes through int.Parse, so a non-numeric entry throws
		/// FormatException and leaves the entries before it already added.
		/// </summary>
		public void setHeartRates(System.Collections.ArrayList inHR){
			System.Collections.IEnumerator enumerator = inHR.GetEnumerator();
			while(enumerator.MoveNext()){
				hr.Add(int.Parse(enumerator.Current.ToString()));
			}
		}

		public int getDefaultHR(){
			return defaultHR;
		}

		/// <summary>
		/// Returns the index of the first stored rate equal to defaultHR, or -1; if setDefaultHR
		/// was never called the value searched for is 0.
		/// </summary>
		public int getDefaultHRNumber(){
			
			System.Collections.IEnumerator enumerator = hr.GetEnumerator();
			int i = 0;
			while(enumerator.MoveNext()){
				// The cast holds because setHeartRates only ever stores ints.
				if(defaultHR == (int)enumerator.Current){
					return i;
				}
				i++;
			}
			return -1;
		} 

		public void setDefaultHR(int inHR){
			defaultHR = inHR;
		}

		public string getBloodPressures(){
			string retVal = "";

			System.Collections.IEnumerator enumerator = bp.GetEnumerator();
			if(enumerator.MoveNext()){
				retVal += enumerator.Current.ToString();
			}
			while(enumerator.MoveNext()){
				retVal += ";" + enumerator.Current.ToString();
			}
			return retVal;
		}

		/// <summary>
		/// Each element must itself be an ArrayList: its first item becomes systolic and its second
		/// diastolic, so ["120","80"] gives 120/80. A missing item leaves that field as
		/// BloodPressure sets it, and extra items are ignored.
		/// </summary>
		public void setBloodPressures(System.Collections.ArrayList inBP){
			System.Collections.IEnumerator enumerator = inBP.GetEnumerator();
			System.Collections.IEnumerator temp = null;
			while(enumerator.MoveNext()){
				BloodPressure tempBP = new BloodPressure();
				temp = ((System.Collections.ArrayList)enumerator.Current).GetEnumerator();
				if(temp.MoveNext()){					
					tempBP.setSystolic(int.Parse(temp.Current.ToString()));
				}
				if(temp.MoveNext()){					
					tempBP.setDiastolic(int.Parse(temp.Current.ToString()));
				}
				bp.Add(tempBP);
			}
		}

		public BloodPressure getDefaultBP(){
			return defaultBP;
		}

		public void setDefaultBP(BloodPressure inBP){
			defaultBP = inBP;
		}

		public string getPrematureComplex(){
			string retVal = "";

			System.Collections.IEnumerator enumerator = premComp.GetEnumerator();
			if(enumerator.MoveNext()){
				retVal += enumerator.Current.ToString();
			}
			while(enumerator.MoveNext()){
				retVal += ";" + enumerator.Current.ToString();
			}
			return retVal;
		}

		/// <summary>
		/// Each item's text becomes the type of a new PrematureComplex, appended in input order.
		/// </summary>
		public void setPrematureComplex(System.Collections.ArrayList inPC){
			System.Collections.IEnumerator enumerator = inPC.GetEnumerator();
			while(enumerator.MoveNext()){
				PrematureComplex tempPC = new PrematureComplex();
				tempPC.setType(enumerator.Current.ToString());
				premComp.Add(tempPC);
			}
		}

		/// <summary>
		/// Equals is called on defaultBP, so setDefaultBP must have been called whenever the list
		/// is non-empty. Matching uses BloodPressure's own Equals, and the result is -1 when
		/// nothing matches.
		/// </summary>
		public int getDefaultBPNumber(){
			System.Collections.IEnumerator enumerator = bp.GetEnumerator();
			int i = 0;
			while(enumerator.MoveNext()){
				if(defaultBP.Equals((BloodPressure)enumerator.Current)){
					return i;
				}
				i++;
			}
			return -1;
		}
	}	//Class "BasicRhythms.
}	//Namespace Simman
