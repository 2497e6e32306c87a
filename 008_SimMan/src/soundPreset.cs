/*
 * Keeps a collection of sound presets that XmlSerializer writes and reads as a soundPresets root
 * element. soundPresets holds the presets in one ArrayList and keeps a running counter for each
 * preset type. addPreset gives each new preset its type's counter as Index and then raises the
 * counter, removePreset lowers it, and replacePreset combines the two so the replacement takes
 * over the old Index. The list is written as presets elements and the counters as attributes, so a
 * loaded file carries on numbering from the stored counts. soundPreset holds the type, Index and
 * name shared by every preset and sorts by type and then Index; the five subclasses add sound
 * strings and integer volumes for each area.
 */
using System;
using System.Collections;
using System.Xml.Serialization ;

namespace SimMan
{
	/// <summary>
	/// Summary description for soundPreset.
	/// </summary>
	[XmlRootAttribute("soundPresets")]
	// Include all classes that derive from soundPreset
	// in order for serialization to work properly.
	[XmlInclude(typeof(soundPresetHeart))]
	[XmlInclude(typeof(soundPresetLungs))]
	[XmlInclude(typeof(soundPresetLeftLung))]
	[XmlInclude(typeof(soundPresetRightLung))]
	[XmlInclude(typeof(soundPresetBowel))]
	public class soundPresets
	{
		#region Variables
		/// <summary>
		/// Next Index to hand out for HEART presets. The four counters below do the same for LUNGS,
		/// LEFTLUNG, RIGHTLUNG and BOWEL. Each starts at 0 in the constructor and changes through
		/// addPreset, removePreset, or its count property when a file is loaded.
		/// </summary>
		private int heartCount;
		private int lungsCount;
        private int leftLungCount;
        private int rightLungCount;
        private int bowelCount;
		/// <summary>
		/// Backing list for every preset of every type, in insertion order; presetsArray and
		/// Presets both work on this same object.
		/// </summary>
		[XmlIgnore]
		private ArrayList presets;
		#endregion

		/// <summary>
		/// Serialized view of the list. XmlSerializer reads this property to write each preset as a
		/// presets element and assigns a finished array to it when loading; the XmlInclude list
		/// lets each element keep its concrete subclass.
		/// </summary>
		[XmlElement("presets")]
		public soundPreset[] presetsArray									
		{
			get 
			{
				// Builds a fresh array on every read, so changes to the returned array do not
				// reach the list; with 3 presets stored it returns a new 3-element array in list
				// order.
				soundPreset[] returnValue = new soundPreset[presets.Count] ;
				for( int i = 0; i < presets.Count; i++ )
				{
					returnValue[i] = (soundPreset) presets[i] ;
				}
				return returnValue ;
			}
			set 
			{
				// A null array leaves the current list as it is instead of emptying it.
				if( value == null )
				{
					return;
				}
				// Fills the list directly instead of calling addPreset, so each loaded Index is
				// kept as stored and no counter changes; the counters come from their own
				// attributes.
				presets.Clear() ;
				foreach( soundPreset obj in value)
				{                 
					presets.Add(obj) ;
				}
			}
		} 

		/// <summary>
		/// Hands out the live list itself, so anything added through it skips addPreset, gets no
		/// Index and moves no counter. Assigning null here makes the presetsArray getter throw on
		/// presets.Count.
		/// </summary>
		public ArrayList Presets
		{
			get{ return presets;  }
			set{ presets = value;          }
		}

		public soundPresets()
		{
			presets = new ArrayList();
			heartCount = 0;
			lungsCount = 0;
            leftLungCount = 0;
            rightLungCount = 0;
            bowelCount = 0;
		}

		/// <summary>
		/// Appends a preset and numbers it within its type. For example, with heartCount at 2 a new
		/// heart preset gets Index 2 and heartCount becomes 3. A null argument is ignored. A type
		/// value outside the five enum members matches no case, so that preset is added with its
		/// Index unchanged.
		/// </summary>
		public void addPreset(soundPreset newPreset)
		{
			if( newPreset == null) return;

			switch( newPreset.myType )
			{
				case soundPreset.type.HEART:
					newPreset.Index = heartCount;
					heartCount++;
				break;

				case soundPreset.type.LUNGS:
					newPreset.Index = lungsCount;
					lungsCount++;
				break;

                case soundPreset.type.LEFTLUNG:
                    newPreset.Index = leftLungCount;
                    leftLungCount++;
                break;

                case soundPreset.type.RIGHTLUNG:
                    newPreset.Index = rightLungCount;
                    rightLungCount++;
                break;

                case soundPreset.type.BOWEL:
					newPreset.Index = bowelCount;
					bowelCount++;
				break;
			}

			presets.Add(newPreset);
		}

		/// <summary>
		/// Reverses addPreset: lowers the counter for the preset's type and removes the object from
		/// the list. ArrayList.Remove compares with Equals, which these classes do not override, so
		/// only that same instance is removed; if it is absent the list is unchanged but the
		/// counter is still lowered. The remaining presets of that type keep their Index values.
		/// </summary>
		public void removePreset(soundPreset removePreset)
		{
			if( removePreset == null ) return;

			switch( removePreset.myType)
			{
				case soundPreset.type.HEART:
					heartCount--;
				break;

				case soundPreset.type.LUNGS:
					lungsCount--;
				break;

                case soundPreset.type.LEFTLUNG:
                    leftLungCount--;
                break;

                case soundPreset.type.RIGHTLUNG:
                    rightLungCount--;
                break;

                case soundPreset.type.BOWEL:
					bowelCount--;
				break;
				
			}

			presets.Remove(removePreset);
		}

		/// <summary>
		/// Swaps one preset for another and gives the new one the old Index. With heart presets at
		/// Index 0, 1 and 2 (heartCount 3), replacing the one at Index 1 works like this:
		/// removePreset lowers heartCount to 2, addPreset gives the new preset Index 2 and raises
		/// heartCount to 3, and the Index is then reset to 1. The new preset goes to the end of the
		/// list. If old is null the method only adds, and if new is null it only removes.
		/// </summary>
		public void replacePreset(soundPreset oldPreset, soundPreset newPreset)
		{
			// Keeps -1 only when oldPreset is null, and in that case it is never written to
			// newPreset.
			int oldIndex = -1;
			// If oldPreset is not null, get its index for when we
			// add the new preset, we have to put it in the place
			// of the old preset.
			if( oldPreset != null ) 
			{
				oldIndex = oldPreset.Index;
				// Remove the old preset
				removePreset(oldPreset);
			}
			
			// Only if the new preset is not null then add it.
			if( newPreset != null ) 
			{
				addPreset( newPreset );
				if( oldPreset != null ) 
				{
					// This has to come after addPreset, which has just overwritten Index with the
					// counter. If the two presets differ in type, the old type's counter goes
					// down, the new type's goes up, and the new preset still takes the old Index.
					newPreset.Index = oldIndex;
				}
			}
		}

		#region Properties
		/// <summary>
		/// The count properties are written as attributes on the root element and read back on
		/// load, so addPreset continues from the saved counts. Their public setters also change
		/// later numbering directly.
		/// </summary>
		[	XmlAttribute("heartCount")	]
		public int HeartCount
		{
			get{ return heartCount; }
			set{ heartCount = value; }
		}

		[	XmlAttribute("lungsCount")	]
		public int LungsCount
		{
			get{ return lungsCount; }
			set{ lungsCount = value; }
		}

        [XmlAttribute("leftLungCount")]
        public int LeftLungCount
        {
            get { return leftLungCount; }
            set { leftLungCount = value; }
        }

        [XmlAttribute("rightLungCount")]
        public int RightLungCount
        {
            get { return rightLungCount; }
            set { rightLungCount = value; }
        }

        [XmlAttribute("bowelCount")]
        public int BowelCount
        {
            get { return bowelCount; }
            set { bowelCount = value; }
        }
		#endregion
	}

	/// <summary>
	/// Base for every preset: its type, its Index within that type and its display name, all
	/// serialized as XML attributes. It supports shallow cloning and sorting.
	/// </summary>
	public class soundPreset : ICloneable, IComparable
	{
        #region Types
		/// <summary>
		/// CompareTo sorts by these underlying values, HEART 0 through BOWEL 4.
		/// </summary>
		public enum type
		{
			HEART	= 0,
			LUNGS	= 1,
            LEFTLUNG = 2,
            RIGHTLUNG = 3,
            BOWEL    = 4
		}
		#endregion

		#region Variables
		/// <summary>
		/// XmlSerializer writes this by enum name; addPreset, removePreset and CompareTo all branch
		/// on it.
		/// </summary>
		[	XmlAttribute("myType")		]
		public type myType;
		/// <summary>
		/// Backing field of Index, stored under the typeIndex attribute.
		/// </summary>
		[	XmlAttribute("typeIndex")	]
		public int typeIndex;
		[	XmlAttribute("presetName")	]
		public string presetName = String.Empty;
		#endregion

		public soundPreset(type _type)
		{
			myType = _type;
		}

		/// <summary>
		/// XmlSerializer needs a parameterless constructor; here myType stays at its default HEART
		/// until the myType attribute is read.
		/// </summary>
		public soundPreset() { }

		#region ICloneable Members
		/// <summary>
		/// Shallow copy that keeps the runtime subclass. Every field shown is a string or an int,
		/// so fields reassigned on the copy do not affect the original. The clone is a separate
		/// instance, so passing it to removePreset does not remove the original.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
		#endregion

		#region IComparable Members
		/// <summary>
		/// Sorts by type first and then by Index. A heart preset with Index 2 comes before a lungs
		/// preset with Index 0 because HEART (0) is below LUNGS (1), and heart presets with Index 1
		/// and 3 give a negative result. obj must be a non-null soundPreset, or the cast or the
		/// field access throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			soundPreset objPreset = (soundPreset) obj;
			
			if( myType != objPreset.myType)
			{
				return myType.CompareTo(objPreset.myType);
			}
			else
			{
				return Index.CompareTo(objPreset.Index );
			}
		}
		#endregion

		#region Properties
		public string Name
		{
			get {return presetName;}
			set {presetName = value;}
		}

		/// <summary>
		/// Set by soundPresets from that type's counter, so presets of different types can share a
		/// value such as 0.
		/// </summary>
		public int Index
		{
			get { return typeIndex; }
			set { typeIndex = value; }
		}

		#endregion

		/// <summary>
		/// Returns only the name, which is the empty string unless a name has been assigned.
		/// </summary>
		public override string ToString ()
		{
			return presetName;
		}
	}


	/// <summary>
	/// Heart preset with four areas, each a sound string paired with an integer volume, all stored
	/// as XML attributes.
	/// </summary>
	public class soundPresetHeart : soundPreset
	{
		#region Variables
		[	XmlAttribute("aorticArea")		]
		public string aorticArea;
		[	XmlAttribute("aorticVolume")		]
		public int aorticVolume;
		[	XmlAttribute("pulmonaryArea")	]
		public string pulmonaryArea;
		[	XmlAttribute("pulmonaryVolume")	]
		public int pulmonaryVolume;
		[	XmlAttribute("tricuspidArea")	]
		public string tricuspidArea;
		[	XmlAttribute("tricuspidVolume")	]
		public int tricuspidVolume;
		[	XmlAttribute("mitralArea")		]
		public string mitralArea;
		[	XmlAttribute("mitralVolume")	]
		public int mitralVolume;
		#endregion

		public soundPresetHeart(string _name) : base(type.HEART)
		{
			presetName = _name;
		}

		/// <summary>
		/// For XmlSerializer; myType is read from its attribute and not set here.
		/// </summary>
		public soundPresetHeart() { }

		#region Properties

		public string AorticArea
		{
			get { return aorticArea; }
			set { aorticArea = value; }
		}

		public string PulmonaryArea
		{
			get { return pulmonaryArea; }
			set {pulmonaryArea = value;}
		}
		public string TricuspidArea
		{
			get { return tricuspidArea; }
			set { tricuspidArea = value; }
		}
		public string MitralArea
		{
			get { return mitralArea; }
			set { mitralArea = value; }
		}

		public int AorticVolume
		{
			get { return aorticVolume; }
			set { aorticVolume = value; }
		}
		public int PulmonaryVolume
		{
			get { return pulmonaryVolume; }
			set { pulmonaryVolume = value; }
		}
		public int TricuspidVolume
		{
			get { return tricuspidVolume; }
			set { tricuspidVolume = value; }
		}
		public int MitralVolume
		{
			get { return mitralVolume; }
			set { mitralVolume = value; }
		}
		#endregion
	}

	/// <summary>
	/// Lungs preset for both sides, with nine lobe areas (five anterior, four posterior), each a
	/// sound string paired with an integer volume.
	/// </summary>
	public class soundPresetLungs : soundPreset
	{
		#region Variables
		[	XmlAttribute("rightUpperLobeAnteriorPresetLungsAudio")		]
		public string rightUpperLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("rightUpperLobeAnteriorPresetVolumeLungsAudio")]
		public int rightUpperLobeAnteriorPresetVolumeLungsAudio;
		[	XmlAttribute("rightMiddleLobeAnteriorPresetLungsAudio")		]
		public string rightMiddleLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("rightMiddleLobeAnteriorPresetVolumeLungsAudio")]
		public int rightMiddleLobeAnteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("rightLowerLobeAnteriorPresetLungsAudio")		]
		public string rightLowerLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("rightLowerLobeAnteriorPresetVolumeLungsAudio")]
		public int rightLowerLobeAnteriorPresetVolumeLungsAudio;	

		[	XmlAttribute("leftUpperLobeAnteriorPresetLungsAudio")		]
		public string leftUpperLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("leftUpperLobeAnteriorPresetVolumeLungsAudio")	]
		public int leftUpperLobeAnteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("leftLowerLobeAnteriorPresetLungsAudio")		]
		public string leftLowerLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("leftLowerLobeAnteriorPresetVolumeLungsAudio")	]
		public int leftLowerLobeAnteriorPresetVolumeLungsAudio;	

		[	XmlAttribute("rightUpperLobePosteriorPresetLungsAudio")		]
		public string rightUpperLobePosteriorPresetLungsAudio;
		[	XmlAttribute("rightUpperLobePosteriorPresetVolumeLungsAudio")]
		public int rightUpperLobePosteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("rightLowerLobePosteriorPresetLungsAudio")		]
		public string rightLowerLobePosteriorPresetLungsAudio;
		[	XmlAttribute("rightLowerLobePosteriorPresetVolumeLungsAudio")]
		public int rightLowerLobePosteriorPresetVolumeLungsAudio;

		[	XmlAttribute("leftUpperLobePosteriorPresetLungsAudio")		]
		public string leftUpperLobePosteriorPresetLungsAudio;
		[	XmlAttribute("leftUpperLobePosteriorPresetVolumeLungsAudio")]
		public int leftUpperLobePosteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("leftLowerLobePosteriorPresetLungsAudio")		]
		public string leftLowerLobePosteriorPresetLungsAudio;
		[	XmlAttribute("leftLowerLobePosteriorPresetVolumeLungsAudio")]
		public int leftLowerLobePosteriorPresetVolumeLungsAudio;
		#endregion

		public soundPresetLungs(string _name) : base(type.LUNGS)
		{
			presetName = _name;
		}

		/// <summary>
		/// Lets a lungs-shaped preset carry any type value. Passing LEFTLUNG, for example, makes
		/// addPreset number it with leftLungCount and makes CompareTo sort it among the LEFTLUNG
		/// presets.
		/// </summary>
		public soundPresetLungs(string _name, type lungType) : base(lungType)
		{
			presetName = _name;
		}

		public soundPresetLungs() { }

		#region Properties

		public string RightUpperLobeAnteriorPresetLungsAudio
		{
			get{return rightUpperLobeAnteriorPresetLungsAudio;}
			set{rightUpperLobeAnteriorPresetLungsAudio = value;}
		}
		public string RightMiddleLobeAnteriorPresetLungsAudio
		{
			get{return rightMiddleLobeAnteriorPresetLungsAudio;}
			set{rightMiddleLobeAnteriorPresetLungsAudio = value;}
		}
		public string RightLowerLobeAnteriorPresetLungsAudio
		{
			get{return rightLowerLobeAnteriorPresetLungsAudio;}
			set{rightLowerLobeAnteriorPresetLungsAudio = value;}
		}
		public string LeftUpperLobeAnteriorPresetLungsAudio
		{
			get{return leftUpperLobeAnteriorPresetLungsAudio;}
			set{leftUpperLobeAnteriorPresetLungsAudio = value;}
		}
		public string LeftLowerLobeAnteriorPresetLungsAudio
		{
			get{return leftLowerLobeAnteriorPresetLungsAudio;}
			set{leftLowerLobeAnteriorPresetLungsAudio = value;}
		}
        public string RightUpperLobePosteriorPresetLungsAudio
		{
			get{return rightUpperLobePosteriorPresetLungsAudio;}
			set{rightUpperLobePosteriorPresetLungsAudio = value;}
		}
		public string RightLowerLobePosteriorPresetLungsAudio
		{
			get{return rightLowerLobePosteriorPresetLungsAudio;}
			set{rightLowerLobePosteriorPresetLungsAudio = value;}
		}
		public string LeftUpperLobePosteriorPresetLungsAudio
		{
			get{return leftUpperLobePosteriorPresetLungsAudio;}
			set{leftUpperLobePosteriorPresetLungsAudio = value;}
		}
		public string LeftLowerLobePosteriorPresetLungsAudio
		{
			get{return leftLowerLobePosteriorPresetLungsAudio;}
			set{leftLowerLobePosteriorPresetLungsAudio = value;}
		}
		public int RightUpperLobeAnteriorPresetVolumeLungsAudio
		{
			get{return rightUpperLobeAnteriorPresetVolumeLungsAudio;}
			set{rightUpperLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int RightMiddleLobeAnteriorPresetVolumeLungsAudio
		{
			get{return rightMiddleLobeAnteriorPresetVolumeLungsAudio;}
			set{rightMiddleLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int RightLowerLobeAnteriorPresetVolumeLungsAudio
		{
			get{return rightLowerLobeAnteriorPresetVolumeLungsAudio;}
			set{rightLowerLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int LeftUpperLobeAnteriorPresetVolumeLungsAudio
		{
			get{return leftUpperLobeAnteriorPresetVolumeLungsAudio;}
			set{leftUpperLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int LeftLowerLobeAnteriorPresetVolumeLungsAudio
		{
			get{return leftLowerLobeAnteriorPresetVolumeLungsAudio;}
			set{leftLowerLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int RightUpperLobePosteriorPresetVolumeLungsAudio
		{
			get{return rightUpperLobePosteriorPresetVolumeLungsAudio;}
			set{rightUpperLobePosteriorPresetVolumeLungsAudio = value;}
		}
		public int RightLowerLobePosteriorPresetVolumeLungsAudio
		{
			get{return rightLowerLobePosteriorPresetVolumeLungsAudio;}
			set{rightLowerLobePosteriorPresetVolumeLungsAudio = value;}
		}
		public int LeftUpperLobePosteriorPresetVolumeLungsAudio
		{
			get{return leftUpperLobePosteriorPresetVolumeLungsAudio;}
			set{leftUpperLobePosteriorPresetVolumeLungsAudio = value;}
		}
		public int LeftLowerLobePosteriorPresetVolumeLungsAudio
		{
			get{return leftLowerLobePosteriorPresetVolumeLungsAudio;}
			set{leftLowerLobePosteriorPresetVolumeLungsAudio = value;}
		}
		#endregion
	}

    /// <summary>
    /// Left-side preset holding the four left-lobe string and volume pairs under the same attribute
    /// names as soundPresetLungs, with type LEFTLUNG.
    /// </summary>
    public class soundPresetLeftLung : soundPreset
	{
		#region Variables
		[	XmlAttribute("leftUpperLobeAnteriorPresetLungsAudio")		]
		public string leftUpperLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("leftUpperLobeAnteriorPresetVolumeLungsAudio")	]
		public int leftUpperLobeAnteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("leftLowerLobeAnteriorPresetLungsAudio")		]
		public string leftLowerLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("leftLowerLobeAnteriorPresetVolumeLungsAudio")	]
		public int leftLowerLobeAnteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("leftUpperLobePosteriorPresetLungsAudio")		]
		public string leftUpperLobePosteriorPresetLungsAudio;
		[	XmlAttribute("leftUpperLobePosteriorPresetVolumeLungsAudio")]
		public int leftUpperLobePosteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("leftLowerLobePosteriorPresetLungsAudio")		]
		public string leftLowerLobePosteriorPresetLungsAudio;
		[	XmlAttribute("leftLowerLobePosteriorPresetVolumeLungsAudio")]
		public int leftLowerLobePosteriorPresetVolumeLungsAudio;
		#endregion

		public soundPresetLeftLung(string _name) : base(type.LEFTLUNG)
		{
			presetName = _name;
		}

		public soundPresetLeftLung() { }

		#region Properties

		public string LeftUpperLobeAnteriorPresetLungsAudio
		{
			get{return leftUpperLobeAnteriorPresetLungsAudio;}
			set{leftUpperLobeAnteriorPresetLungsAudio = value;}
		}
		public string LeftLowerLobeAnteriorPresetLungsAudio
		{
			get{return leftLowerLobeAnteriorPresetLungsAudio;}
			set{leftLowerLobeAnteriorPresetLungsAudio = value;}
		}
		public string LeftUpperLobePosteriorPresetLungsAudio
		{
			get{return leftUpperLobePosteriorPresetLungsAudio;}
			set{leftUpperLobePosteriorPresetLungsAudio = value;}
		}
		public string LeftLowerLobePosteriorPresetLungsAudio
		{
			get{return leftLowerLobePosteriorPresetLungsAudio;}
			set{leftLowerLobePosteriorPresetLungsAudio = value;}
		}
		public int LeftUpperLobeAnteriorPresetVolumeLungsAudio
		{
			get{return leftUpperLobeAnteriorPresetVolumeLungsAudio;}
			set{leftUpperLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int LeftLowerLobeAnteriorPresetVolumeLungsAudio
		{
			get{return leftLowerLobeAnteriorPresetVolumeLungsAudio;}
			set{leftLowerLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int LeftUpperLobePosteriorPresetVolumeLungsAudio
		{
			get{return leftUpperLobePosteriorPresetVolumeLungsAudio;}
			set{leftUpperLobePosteriorPresetVolumeLungsAudio = value;}
		}
		public int LeftLowerLobePosteriorPresetVolumeLungsAudio
		{
			get{return leftLowerLobePosteriorPresetVolumeLungsAudio;}
			set{leftLowerLobePosteriorPresetVolumeLungsAudio = value;}
		}
		#endregion
	}

	/// <summary>
	/// Right-side preset holding the five right-lobe string and volume pairs under the same
	/// attribute names as soundPresetLungs, with type RIGHTLUNG.
	/// </summary>
	public class soundPresetRightLung : soundPreset
	{
		#region Variables
		[	XmlAttribute("rightUpperLobeAnteriorPresetLungsAudio")		]
		public string rightUpperLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("rightUpperLobeAnteriorPresetVolumeLungsAudio")]
		public int rightUpperLobeAnteriorPresetVolumeLungsAudio;
		[	XmlAttribute("rightMiddleLobeAnteriorPresetLungsAudio")		]
		public string rightMiddleLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("rightMiddleLobeAnteriorPresetVolumeLungsAudio")]
		public int rightMiddleLobeAnteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("rightLowerLobeAnteriorPresetLungsAudio")		]
		public string rightLowerLobeAnteriorPresetLungsAudio;
		[	XmlAttribute("rightLowerLobeAnteriorPresetVolumeLungsAudio")]
		public int rightLowerLobeAnteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("rightUpperLobePosteriorPresetLungsAudio")		]
		public string rightUpperLobePosteriorPresetLungsAudio;
		[	XmlAttribute("rightUpperLobePosteriorPresetVolumeLungsAudio")]
		public int rightUpperLobePosteriorPresetVolumeLungsAudio;	
		[	XmlAttribute("rightLowerLobePosteriorPresetLungsAudio")		]
		public string rightLowerLobePosteriorPresetLungsAudio;
		[	XmlAttribute("rightLowerLobePosteriorPresetVolumeLungsAudio")]
		public int rightLowerLobePosteriorPresetVolumeLungsAudio;
		#endregion

		public soundPresetRightLung(string _name) : base(type.RIGHTLUNG)
		{
			presetName = _name;
		}

		public soundPresetRightLung() { }

		#region Properties
		public string RightUpperLobeAnteriorPresetLungsAudio
		{
			get{return rightUpperLobeAnteriorPresetLungsAudio;}
			set{rightUpperLobeAnteriorPresetLungsAudio = value;}
		}
		public string RightMiddleLobeAnteriorPresetLungsAudio
		{
			get{return rightMiddleLobeAnteriorPresetLungsAudio;}
			set{rightMiddleLobeAnteriorPresetLungsAudio = value;}
		}
		public string RightLowerLobeAnteriorPresetLungsAudio
		{
			get{return rightLowerLobeAnteriorPresetLungsAudio;}
			set{rightLowerLobeAnteriorPresetLungsAudio = value;}
		}
        public string RightUpperLobePosteriorPresetLungsAudio
		{
			get{return rightUpperLobePosteriorPresetLungsAudio;}
			set{rightUpperLobePosteriorPresetLungsAudio = value;}
		}
		public string RightLowerLobePosteriorPresetLungsAudio
		{
			get{return rightLowerLobePosteriorPresetLungsAudio;}
			set{rightLowerLobePosteriorPresetLungsAudio = value;}
		}
		public int RightUpperLobeAnteriorPresetVolumeLungsAudio
		{
			get{return rightUpperLobeAnteriorPresetVolumeLungsAudio;}
			set{rightUpperLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int RightMiddleLobeAnteriorPresetVolumeLungsAudio
		{
			get{return rightMiddleLobeAnteriorPresetVolumeLungsAudio;}
			set{rightMiddleLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int RightLowerLobeAnteriorPresetVolumeLungsAudio
		{
			get{return rightLowerLobeAnteriorPresetVolumeLungsAudio;}
			set{rightLowerLobeAnteriorPresetVolumeLungsAudio = value;}
		}
		public int RightUpperLobePosteriorPresetVolumeLungsAudio
		{
			get{return rightUpperLobePosteriorPresetVolumeLungsAudio;}
			set{rightUpperLobePosteriorPresetVolumeLungsAudio = value;}
		}
		public int RightLowerLobePosteriorPresetVolumeLungsAudio
		{
			get{return rightLowerLobePosteriorPresetVolumeLungsAudio;}
			set{rightLowerLobePosteriorPresetVolumeLungsAudio = value;}
		}
		#endregion
	}

	/// <summary>
	/// Bowel preset with a single sound string and volume, with type BOWEL.
	/// </summary>
	public class soundPresetBowel : soundPreset
	{
		#region Variables
		[	XmlAttribute("bowel")	]
		public string bowel;
		[	XmlAttribute("bowelVolume")	]
		public int bowelVolume;
		#endregion

		public soundPresetBowel(string _name) : base(type.BOWEL)
		{
			presetName = _name;
		}

		public soundPresetBowel() { }

		#region Properties

		public string Bowel
		{
			get { return bowel; }
			set { bowel = value; }
		}
		public int BowelVolume
		{
			get { return bowelVolume; }
			set { bowelVolume = value; }
		}

		#endregion
	}
}
