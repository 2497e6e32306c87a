using System;

namespace SimMan
{
	/*
	 * functions for asking the class for available options
	 * one funcion for select BasicRhythm
	 * and functions for get different data from a given BasicRhythm
	 * */
	public class ECGWaveformLookupTable
	{
		/// <summary>
		/// Separator placed before every rhythm name in the lists returned by getBasicRhythms.
		/// </summary>
		static string delim=";";

		private PatientType patientType;

		private System.Collections.ArrayList/*<BasicRhythms>*/ basicRhythms;
		
		private string qrsTypes;

		private BasicRhythms currentBR;

	    private bool ecgOptionsFinished = false;


		public ECGWaveformLookupTable()
		{
			this.basicRhythms = new System.Collections.ArrayList();
			this.patientType = new PatientType();
			// Copied once at construction. Later changes to Params.QRSType are not seen here.
			this.qrsTypes = String.Copy(Params.QRSType.ToStringTranslate()); // always use hardcoded values for QRS types
			currentBR = null;
		}
			
		public string getQRSTypes()
		{
			lock(this.qrsTypes)
			{
				return qrsTypes;
			}
		}
		
		/*
		 *Set PatientType that the ECG shall be used
		 * */
		public void setPatientType(PatientType pt)
		{
			lock(this.patientType)
			{
				patientType = pt;
			}
		}

	    public void setEcgOptionsFinished(bool b)
	    {
	        this.ecgOptionsFinished = b;
	    }

        public bool getEcgOptionsFinished()
        {
            return ecgOptionsFinished;
        }
		
		//Returns all available BasicRhythms
		public string getBasicRhythms()
		{
			lock(this.basicRhythms)
			{
				string breturn=" ";
				System.Collections.IEnumerator ienumurator=this.basicRhythms.GetEnumerator();
				while(ienumurator.MoveNext())
				{
					breturn =breturn + delim + ((BasicRhythms)(ienumurator.Current)).getBasicRhythmName().ToString();
				}
				return breturn;
			}
		}

		//Returns all available BasicRhythms, Without being translated
		public string getBasicRhythmsNoTranslate()
		{
			lock(this.basicRhythms)
			{
				string breturn=" ";
				System.Collections.IEnumerator ienumurator=this.basicRhythms.GetEnumerator();
				while(ienumurator.MoveNext())
				{
					breturn = breturn + delim +
						((BasicRhythms)(ienumurator.Current)).getBasicRhythmName().getName();
				}
				return breturn;
			}
		}
		
		/*
		 * This method creates a BasicRhythms from these arguments and
		 * and add it to the list of all availabe BasicRhythms 
		 * */
		public void setBasicRhythm(BasicRhythmName br)
		{
			// Becomes the target of setDefaultHR, setHeartRates, setBloodPressures, setDefaultBP
			// and setPrematureComplex until the next call. Adding the same name twice keeps both
			// entries.
			currentBR = new BasicRhythms(br);
			this.basicRhythms.Add(currentBR);
		}
		
		/// <summary>
		/// Scans the whole list, so with duplicate names the last match wins. getDefaultHR and the
		/// other default getters stop at the first match instead. Unknown names give "".
		/// </summary>
		public string getHeartRates(string br)
		{
			string breturn="";
			System.Collections.IEnumerator ie = this.basicRhythms.GetEnumerator();
			BasicRhythms btemp=null;
			while(ie.MoveNext())
			{
				btemp = (BasicRhythms)(ie.Current);
				if(br.Equals(btemp.getBasicRhythmName().getName()))
				{
					breturn=btemp.getHeartRates();
				}
			}
			return breturn;
		}
		
		/*
		 * This method finds the defaultHeartRate
		 * 
		 * @return the default heartRate for this BasciRhythm
		 * */
		public int getDefaultHR(string br)
		{
			System.Collections.IEnumerator ie = this.basicRhythms.GetEnumerator();
			BasicRhythms btemp=null;
			while(ie.MoveNext())
			{
				btemp = (BasicRhythms)(ie.Current);
				if(br.Equals(btemp.getBasicRhythmName().getName()))
				{
					return btemp.getDefaultHR();
				}
			}
			return -1;
		}

		/*
		 * This method finds the default heart rate index to
		 * be able to make default selection
		 * @return the index of the default heart rate beat
		 */
		public int getDefaultHRNumber(string br)
		{
			System.Collections.IEnumerator ie = this.basicRhythms.GetEnumerator();
			BasicRhythms btemp=null;
			while(ie.MoveNext())
			{
				btemp = (BasicRhythms)(ie.Current);
				if(br.Equals(btemp.getBasicRhythmName().getName()))
				{
					return btemp.getDefaultHRNumber();
				}
			}
			return -1;
		}
		
		/// <summary>
		/// These setters write to the rhythm added last. Calling one before any setBasicRhythm
		/// throws NullReferenceException because currentBR is still null.
		/// </summary>
		public void setDefaultHR(int defHR)
		{
			this.currentBR.setDefaultHR(defHR);
		}
		
		public void setHeartRates(System.Collections.ArrayList hr)
		{
			this.currentBR.setHeartRates(hr);
		}
		
		public void setBloodPressures(System.Collections.ArrayList bp)
		{
			currentBR.setBloodPressures(bp);
		}
		
		public void setDefaultBP(BloodPressure defBP)
		{
			currentBR.setDefaultBP(defBP);
		}
		
		public void setPrematureComplex (System.Collections.ArrayList pc)
		{
			currentBR.setPrematureComplex(pc);
		}
		
		
		/*
		 *@param br String representing the JavaClass ArrahmentType
		 *@return the options that this heart arrangement have (pulse, blood pressure), coded, can be null
		 * */
		public string getBloodPressures(string br)
		{
			string breturn="";
			System.Collections.IEnumerator ie = this.basicRhythms.GetEnumerator();
			BasicRhythms btemp=null;
			while(ie.MoveNext())
			{
				btemp = (BasicRhythms)(ie.Current);
				if(br.Equals(btemp.getBasicRhythmName().getName()))
				{
					breturn = btemp.getBloodPressures();
				}
			}
			
			return breturn;
		}
		
		/*
		 * This method finds the valid defaultBP
		 * */
		public BloodPressure getDefaultBP(string br)
		{
			System.Collections.IEnumerator ie = this.basicRhythms.GetEnumerator();
			BasicRhythms btemp=null;
			while(ie.MoveNext())
			{
				btemp = (BasicRhythms)(ie.Current);
				if(br.Equals(btemp.getBasicRhythmName().getName()))
				{
					return btemp.getDefaultBP();
				}
			}
			return null;
		}

		/*
		 * This method finds the default BP index to
		 * be able to make default selection
		 * @return the index of the default blood pressure
		 * Is used only for default setup
		 */
		public int getDefaultBPNumber(string br)
		{
            lock(this.basicRhythms)
            {
                System.Collections.IEnumerator ie = this.basicRhythms.GetEnumerator();
                BasicRhythms btemp=null;
                while(ie.MoveNext())
                {
                    btemp = (BasicRhythms)(ie.Current);
                    if(br.Equals(btemp.getBasicRhythmName().getName()))
                    {
                        return btemp.getDefaultBPNumber();
                    }
                }
            }
			return -1;
		}

		/// <summary>
		/// Unknown names give "". With duplicate names the last match wins.
		/// </summary>
		public string getPrematureComplex(string br)
		{
			string breturn="";
			System.Collections.IEnumerator ie = this.basicRhythms.GetEnumerator();
			BasicRhythms btemp=null;
			while(ie.MoveNext())
			{
				btemp = (BasicRhythms)(ie.Current);
				if(br.Equals(btemp.getBasicRhythmName().getName()))
				{
					breturn = btemp.getPrematureComplex();
				}
			}
			
			return breturn;
		}
		
	}
}
