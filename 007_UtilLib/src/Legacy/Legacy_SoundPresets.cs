/*
 * Keeps a collection of named sound presets for heart, lungs, left lung, right lung and bowel,
 * each with per-area strings and integer volumes, in a form XmlSerializer can write and read under
 * a soundPresets root. soundPresets owns the list and one counter per preset type. addPreset
 * stamps each new preset with its type's counter as its Index and then raises that counter,
 * removePreset lowers it, and replacePreset combines the two so the newcomer keeps the old Index.
 * On save, the list is written as presets elements and the counters as root attributes. On load,
 * the serializer fills the list through presetsArray, which leaves the counters alone, so the
 * counters come back only from those attributes. soundPreset carries the shared type, Index and
 * name and orders presets by type and then Index, while the subclasses add the per-area fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
			
namespace Legacy
{
	/// <summary>
	/// XmlInclude lists each subclass so the serializer can write and read them inside the
	/// soundPreset[] array, tagging each element with its runtime type.
	/// </summary>
	[XmlRoot("soundPresets")]
	[XmlInclude(typeof(soundPresetHeart)), XmlInclude(typeof(soundPresetLungs)),
	 XmlInclude(typeof(soundPresetLeftLung)), XmlInclude(typeof(soundPresetRightLung)),
	 XmlInclude(typeof(soundPresetBowel))]
	public class soundPresets
	{
		/// <summary>
		/// This backing list is shared by presetsArray and Presets, and the constructor creates it
		/// empty.
		/// </summary>
		[XmlIgnore]
		private List<soundPreset> presets;
		/// <summary>
		/// Each counter holds the Index that addPreset will give the next preset of that type. The
		/// counters are written as root attributes through the count properties below.
		/// </summary>
		private int heartCount, lungsCount, leftLungCount, rightLungCount, bowelCount;
		
		/// <summary>
		/// This is the serialized view of the list. The getter builds a fresh array copy on each
		/// call, so replacing an element of the returned array does not change the list, but
		/// editing a preset object inside it does.
		/// </summary>
		[XmlElement("presets")]
		public soundPreset[] presetsArray
		{
			get
			{
				soundPreset[] item = new soundPreset[presets.Count]; 
				for (int i=0; i<presets.Count; i++)
				{ 
					item[i] = presets[i];
				}
				return item;
			}
			set
			{
				// A null array leaves the current list untouched. Otherwise the list is emptied
				// and refilled in array order, and the counters and each preset's Index are taken
				// as given rather than recomputed.
				if(value == null) return;
				presets.Clear();
				foreach(soundPreset p in value)
					presets.Add(p);
			}
		}
		
		/// <summary>
		/// This exposes the live list itself, so adding or removing through it does not touch the
		/// counters. Assigning a new list replaces the one that presetsArray reads and fills.
		/// </summary>
		public List<soundPreset> Presets {
			get {
				return presets;
			}
			set {
				presets = value;
			}
		}
		/// <summary>
		/// XmlSerializer needs this parameterless constructor, which starts with an empty list and
		/// every counter at zero.
		/// </summary>
		public soundPresets()
		{
			presets = new List<soundPreset>();
			heartCount = 0;
			lungsCount = 0;
			leftLungCount = 0;
			rightLungCount = 0;
			bowelCount = 0;
		}
		
		/// <summary>
		/// Gives the preset the next Index for its type and appends it. For example, adding two
		/// heart presets and then a bowel preset gives the hearts Index 0 and 1 and the bowel Index
		/// 0, leaving heartCount at 2 and bowelCount at 1. A null preset is ignored, and a myType
		/// outside the five cases keeps its existing Index and is still appended.
		/// </summary>
		public void addPreset(soundPreset newPreset)
		{
			if(newPreset==null)
				return;
			
			switch(newPreset.myType)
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
		/// Lowers the counter for the preset's type, then removes the preset from the list. Only
		/// the counter changes; other presets of that type keep their Index. List.Remove matches
		/// with Equals, which these classes don't override, so only the same object instance is
		/// removed, and the counter is lowered even when no match is found.
		/// </summary>
		public void removePreset(soundPreset removePreset)
		{
			if(removePreset==null)
				return;
			
			switch(removePreset.myType)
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
		/// Swaps one preset for another while keeping the Index. For example, with hearts at Index
		/// 0, 1, 2 and heartCount 3, replacing Index 1 removes it (count 2), adds the new one
		/// (Index 2, count 3) and then resets the new Index to 1. The new preset goes to the end of
		/// the list, not into the old one's position. With no old preset the new one is added
		/// normally, and with no new preset the old one is just removed.
		/// </summary>
		public void replacePreset(soundPreset oldPreset, soundPreset newPreset)
		{
			// The -1 is read back only when oldPreset was non-null, and by then it holds that
			// preset's real Index.
			int oldIndex=-1;
			if(oldPreset!=null)
			{
				oldIndex = oldPreset.Index;
				removePreset(oldPreset);
			}
			if(newPreset!=null)
			{
				addPreset(newPreset);
				// This must run after addPreset, which would otherwise leave the counter value in
				// Index instead of the restored one.
				if(oldPreset!=null)
					newPreset.Index=oldIndex;
			}
		}
		
		/// <summary>
		/// Written as the heartCount root attribute. Setting it changes the Index the next heart
		/// preset will receive, and the other four count properties work the same way for their
		/// types.
		/// </summary>
		[XmlAttribute("heartCount")]
		public int HeartCount {
			get {
				return heartCount;
			}
			set {
				heartCount = value;
			}
		}
	

		[XmlAttribute("lungsCount")]
		public int LungsCount {
			get {
				return lungsCount;
			}
			set {
				lungsCount = value;
			}
		}
		
		[XmlAttribute("leftLungCount")]
		public int LeftLungCount {
			get {
				return leftLungCount;
			}
			set {
				leftLungCount = value;
			}
		} 

		[XmlAttribute("rightLungCount")]
		public int RightLungCount {
			get {
				return rightLungCount;
			}
			set {
				rightLungCount = value;
			}
		} 
		
		[XmlAttribute("bowelCount")]
		public int BowelCount {
			get {
				return bowelCount;
			}
			set {
				bowelCount = value;
			}
		} 
	}
	
	/// <summary>
	/// Base for every preset type: it carries the type, Index and display name as XML attributes
	/// and supplies the ordering used for sorting.
	/// </summary>
	public class soundPreset : System.IComparable
	{
		/// <summary>
		/// Set by the typed constructor or read from XML. With the parameterless constructor it
		/// stays at the enum default, HEART, until the serializer fills it.
		/// </summary>
		[XmlAttribute("myType")]
		public type myType;
		
		/// <summary>
		/// Backing value for Index; it is serialized so the per-type numbering survives a save and
		/// load.
		/// </summary>
		[XmlAttribute("typeIndex")]
		public int typeIndex;
		
		[XmlAttribute("presetName")]
		public string presetName = String.Empty;
		public soundPreset(type _type)
		{
			myType = _type;
		}
		public soundPreset()
		{
		}
		
		/// <summary>
		/// Makes a shallow copy with MemberwiseClone that keeps the runtime subclass, so a cloned
		/// heart preset is still a soundPresetHeart with all its area and volume fields copied.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Sorts by type in enum declaration order, then by Index; for example, a HEART preset with
		/// Index 3 sorts before a LUNGS preset with Index 0. obj must be a soundPreset: the cast
		/// throws InvalidCastException for other types, and a null obj fails when its type is read.
		/// </summary>
		public int CompareTo(object obj)
		{
			soundPreset o = (soundPreset)obj;

			if(myType != o.myType)
				return myType.CompareTo(o.myType);
			
			return Index.CompareTo(o.Index);
		}
		
		
		
		/// <summary>
		/// Declaration order sets the sort order used by CompareTo and picks which counter
		/// addPreset and removePreset use.
		/// </summary>
		public enum type
		{
			HEART,
			LUNGS,
			LEFTLUNG,
			RIGHTLUNG,
			BOWEL
		}
		
		//Following property provides equal access to name no matter the type of preset (e.g. lung, bowel, etc.)
		public string Name {
			get {
				return presetName;
			}
			set {
				presetName = value;
			}
		}

		// Gets or sets the index of the preset in the presetArray. This index changes on every new xml
		// file save and so is only intended to be used while the soundPresets are in STM.
		public int Index {
			get {
				return typeIndex;
			}
			set {
				typeIndex = value;
			}
		}
		
		//Allows to use preset info in such places as ListBox where display is based on the preset.ToString
		//method. If the calling code needs more info it can cast it back to the soundPreset/soundPresetLung/etc.
		//type and get to the other info in the preset.
		public override string ToString()
		{
			// Returns presetName as is, so the default empty string shows as a blank entry.
			return presetName;
		}
		
	}

	//Heart
	public class soundPresetHeart : soundPreset
	{
		/// <summary>
		/// Per-area strings for the heart, each written as an XML attribute of the given name; null
		/// values are left out of the XML.
		/// </summary>
		[XmlAttribute("heartWholeArea")]
		public string heartWholeArea;
		[XmlAttribute("aorticArea")]
		public string aorticArea;
		[XmlAttribute("pulmonaryArea")]
		public string pulmonaryArea;
		[XmlAttribute("tricuspidArea")]
		public string tricuspidArea;
		[XmlAttribute("mitralArea")]
		public string mitralArea;
		
		// -1 indicates that this information does not exist in our current implementation of soundPresets
		[XmlAttribute("heartWholeVolume")]
		public int heartWholeVolume = -1;
		[XmlAttribute("aorticVolume")]
		public int aorticVolume = -1;
		[XmlAttribute("pulmonaryVolume")]
		public int pulmonaryVolume = -1;
		[XmlAttribute("tricuspidVolume")]
		public int tricuspidVolume = -1;
		[XmlAttribute("mitralVolume")]
		public int mitralVolume = -1;
		

		/// <summary>
		/// This constructor fixes myType to HEART. The parameterless one exists for XmlSerializer
		/// and relies on the myType attribute being read back.
		/// </summary>
		public soundPresetHeart(string _name) : base(soundPreset.type.HEART)
		{
			presetName = _name;
		}
		
		public soundPresetHeart() : base()
		{
		}
		
		/// <summary>
		/// The properties below only wrap the public fields, so setting either one changes the same
		/// value that gets serialized.
		/// </summary>
		public string HeartWholeArea {
			get {
				return heartWholeArea;
			}
			set {
				heartWholeArea = value;
			}
		}
		public int HeartWholeVolume {
			get {
				return heartWholeVolume;
			}
			set {
				heartWholeVolume = value;
			}
		}
		public string AorticArea {
			get {
				return aorticArea;
			}
			set {
				aorticArea = value;
			}
		} 

		public string PulmonaryArea {
			get {
				return pulmonaryArea;
			}
			set {
				pulmonaryArea = value;
			}
		} 

		public string TricuspidArea {
			get {
				return tricuspidArea;
			}
			set {
				tricuspidArea = value;
			}
		} 

		public string MitralArea {
			get {
				return mitralArea;
			}
			set {
				mitralArea = value;
			}
		} 

		public int AorticVolume{
			get{
				return aorticVolume;
			}
			set{
				aorticVolume = value;
			}
		}
		
		public int PulmonaryVolume{
			get{
				return pulmonaryVolume;
			}
			set{
				pulmonaryVolume = value;
			}
		}
		
		public int TricuspidVolume{
			get{
				return tricuspidVolume;
			}
			set{
				tricuspidVolume = value;
			}
		}		
		
		public int MitralVolume{
			get{
				return mitralVolume;
			}
			set{
				mitralVolume = value;
			}
		}
	}//Heart
	
	//Lungs
	public class soundPresetLungs : soundPreset
        {
		/// <summary>
		/// Whole-chest preset with nine anterior and posterior area strings and matching volumes,
		/// serialized as attributes under these exact names.
		/// </summary>
		[XmlAttribute("rightUpperLobeAnteriorPresetLungsAudio")]
		public string rightUpperLobeAnteriorPresetLungsAudio;
		[XmlAttribute("rightMiddleLobeAnteriorPresetLungsAudio")]
		public string rightMiddleLobeAnteriorPresetLungsAudio;
		[XmlAttribute("rightLowerLobeAnteriorPresetLungsAudio")]
		public string rightLowerLobeAnteriorPresetLungsAudio;
		[XmlAttribute("leftUpperLobeAnteriorPresetLungsAudio")]
		public string leftUpperLobeAnteriorPresetLungsAudio;
		[XmlAttribute("leftLowerLobeAnteriorPresetLungsAudio")]
		public string leftLowerLobeAnteriorPresetLungsAudio;
		[XmlAttribute("rightUpperLobePosteriorPresetLungsAudio")]
		public string rightUpperLobePosteriorPresetLungsAudio;
		[XmlAttribute("rightLowerLobePosteriorPresetLungsAudio")]
		public string rightLowerLobePosteriorPresetLungsAudio;
		[XmlAttribute("leftUpperLobePosteriorPresetLungsAudio")]
		public string leftUpperLobePosteriorPresetLungsAudio;
		[XmlAttribute("leftLowerLobePosteriorPresetLungsAudio")]
		public string leftLowerLobePosteriorPresetLungsAudio;

		// -1 indicates that this information does not exist in our current implementation of soundPresets
		[XmlAttribute("rightUpperLobeAnteriorPresetVolumeLungsAudio")]
		public int rightUpperLobeAnteriorPresetVolumeLungsAudio = -1;
		[XmlAttribute("rightMiddleLobeAnteriorPresetVolumeLungsAudio")]
		public int rightMiddleLobeAnteriorPresetVolumeLungsAudio = -1;
		[XmlAttribute("rightLowerLobeAnteriorPresetVolumeLungsAudio")]
		public int rightLowerLobeAnteriorPresetVolumeLungsAudio = -1;
		[XmlAttribute("leftUpperLobeAnteriorPresetVolumeLungsAudio")]
		public int leftUpperLobeAnteriorPresetVolumeLungsAudio = -1;
		[XmlAttribute("leftLowerLobeAnteriorPresetVolumeLungsAudio")]
		public int leftLowerLobeAnteriorPresetVolumeLungsAudio = -1;
		[XmlAttribute("rightUpperLobePosteriorPresetVolumeLungsAudio")]
		public int rightUpperLobePosteriorPresetVolumeLungsAudio = -1;
		[XmlAttribute("rightLowerLobePosteriorPresetVolumeLungsAudio")]
		public int rightLowerLobePosteriorPresetVolumeLungsAudio = -1;
		[XmlAttribute("leftUpperLobePosteriorPresetVolumeLungsAudio")]
		public int leftUpperLobePosteriorPresetVolumeLungsAudio = -1;
		[XmlAttribute("leftLowerLobePosteriorPresetVolumeLungsAudio")]
		public int leftLowerLobePosteriorPresetVolumeLungsAudio = -1;
		
		/// <summary>
		/// This constructor counts the preset under LUNGS in soundPresets.
		/// </summary>
		public soundPresetLungs(string _name) : base(soundPreset.type.LUNGS)
		{
			presetName = _name;
		}
		
		/// <summary>
		/// Lets the caller choose the type, such as LEFTLUNG, so addPreset then numbers this
		/// full-chest object under that type's counter.
		/// </summary>
		public soundPresetLungs(string _name, soundPreset.type lungType) : base(lungType)
		{
			presetName = _name;
		}
		
		public soundPresetLungs() : base()
		{
		}
		
		public string RightUpperLobeAnteriorPresetLungsAudio {
			get {
				return rightUpperLobeAnteriorPresetLungsAudio;
			}
			set {
				rightUpperLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string RightMiddleLobeAnteriorPresetLungsAudio {
			get {
				return rightMiddleLobeAnteriorPresetLungsAudio;
			}
			set {
				rightMiddleLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string RightLowerLobeAnteriorPresetLungsAudio {
			get {
				return rightLowerLobeAnteriorPresetLungsAudio;
			}
			set {
				rightLowerLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string LeftUpperLobeAnteriorPresetLungsAudio {
			get {
				return leftUpperLobeAnteriorPresetLungsAudio;
			}
			set {
				leftUpperLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string LeftLowerLobeAnteriorPresetLungsAudio {
			get {
				return leftLowerLobeAnteriorPresetLungsAudio;
			}
			set {
				leftLowerLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string RightUpperLobePosteriorPresetLungsAudio {
			get {
				return rightUpperLobePosteriorPresetLungsAudio;
			}
			set {
				rightUpperLobePosteriorPresetLungsAudio = value;
			}
		} 
		public string RightLowerLobePosteriorPresetLungsAudio {
			get {
				return rightLowerLobePosteriorPresetLungsAudio;
			}
			set {
				rightLowerLobePosteriorPresetLungsAudio = value;
			}
		} 
		public string LeftUpperLobePosteriorPresetLungsAudio {
			get {
				return leftUpperLobePosteriorPresetLungsAudio;
			}
			set {
				leftUpperLobePosteriorPresetLungsAudio = value;
			}
		} 
		public string LeftLowerLobePosteriorPresetLungsAudio {
			get {
				return leftLowerLobePosteriorPresetLungsAudio;
			}
			set {
				leftLowerLobePosteriorPresetLungsAudio = value;
			}
		} 
		public int RightUpperLobeAnteriorPresetVolumeLungsAudio {
			get {
				return rightUpperLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				rightUpperLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int RightMiddleLobeAnteriorPresetVolumeLungsAudio {
			get {
				return rightMiddleLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				rightMiddleLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int RightLowerLobeAnteriorPresetVolumeLungsAudio {
			get {
				return rightLowerLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				rightLowerLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int LeftUpperLobeAnteriorPresetVolumeLungsAudio {
			get {
				return leftUpperLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				leftUpperLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int LeftLowerLobeAnteriorPresetVolumeLungsAudio {
			get {
				return leftLowerLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				leftLowerLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int RightUpperLobePosteriorPresetVolumeLungsAudio {
			get {
				return rightUpperLobePosteriorPresetVolumeLungsAudio;
			}
			set {
				rightUpperLobePosteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int RightLowerLobePosteriorPresetVolumeLungsAudio {
			get {
				return rightLowerLobePosteriorPresetVolumeLungsAudio;
			}
			set {
				rightLowerLobePosteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int LeftUpperLobePosteriorPresetVolumeLungsAudio {
			get {
				return leftUpperLobePosteriorPresetVolumeLungsAudio;
			}
			set {
				leftUpperLobePosteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int LeftLowerLobePosteriorPresetVolumeLungsAudio {
			get {
				return leftLowerLobePosteriorPresetVolumeLungsAudio;
			}
			set {
				leftLowerLobePosteriorPresetVolumeLungsAudio = value;
			}
		}
	}//Lungs

	public class soundPresetLeftLung : soundPreset
        {
		/// <summary>
		/// Left-lung areas only. Unlike the heart, lungs and bowel classes, these volume fields
		/// have no initializer, so they start at 0.
		/// </summary>
		[XmlAttribute("leftUpperLobeAnteriorPresetLungsAudio")]
		public string leftUpperLobeAnteriorPresetLungsAudio;
		[XmlAttribute("leftUpperLobeAnteriorPresetVolumeLungsAudio")]
		public int leftUpperLobeAnteriorPresetVolumeLungsAudio;
		[XmlAttribute("leftLowerLobeAnteriorPresetLungsAudio")]
		public string leftLowerLobeAnteriorPresetLungsAudio;
		[XmlAttribute("leftLowerLobeAnteriorPresetVolumeLungsAudio")]
		public int leftLowerLobeAnteriorPresetVolumeLungsAudio;
		[XmlAttribute("leftUpperLobePosteriorPresetLungsAudio")]
		public string leftUpperLobePosteriorPresetLungsAudio;
		[XmlAttribute("leftUpperLobePosteriorPresetVolumeLungsAudio")]
		public int leftUpperLobePosteriorPresetVolumeLungsAudio;
		[XmlAttribute("leftLowerLobePosteriorPresetLungsAudio")]
		public string leftLowerLobePosteriorPresetLungsAudio;
		[XmlAttribute("leftLowerLobePosteriorPresetVolumeLungsAudio")]
		public int leftLowerLobePosteriorPresetVolumeLungsAudio;
		
		/// <summary>
		/// This constructor fixes myType to LEFTLUNG.
		/// </summary>
		public soundPresetLeftLung(string _name) : base(soundPreset.type.LEFTLUNG)
		{
			presetName = _name;
		}
		
		public soundPresetLeftLung() : base()
		{
		}
				
		public string LeftUpperLobeAnteriorPresetLungsAudio {
			get {
				return leftUpperLobeAnteriorPresetLungsAudio;
			}
			set {
				leftUpperLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string LeftLowerLobeAnteriorPresetLungsAudio {
			get {
				return leftLowerLobeAnteriorPresetLungsAudio;
			}
			set {
				leftLowerLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string LeftUpperLobePosteriorPresetLungsAudio {
			get {
				return leftUpperLobePosteriorPresetLungsAudio;
			}
			set {
				leftUpperLobePosteriorPresetLungsAudio = value;
			}
		} 
		public string LeftLowerLobePosteriorPresetLungsAudio {
			get {
				return leftLowerLobePosteriorPresetLungsAudio;
			}
			set {
				leftLowerLobePosteriorPresetLungsAudio = value;
			}
		} 
		public int LeftUpperLobeAnteriorPresetVolumeLungsAudio {
			get {
				return leftUpperLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				leftUpperLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int LeftLowerLobeAnteriorPresetVolumeLungsAudio {
			get {
				return leftLowerLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				leftLowerLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int LeftUpperLobePosteriorPresetVolumeLungsAudio {
			get {
				return leftUpperLobePosteriorPresetVolumeLungsAudio;
			}
			set {
				leftUpperLobePosteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int LeftLowerLobePosteriorPresetVolumeLungsAudio {
			get {
				return leftLowerLobePosteriorPresetVolumeLungsAudio;
			}
			set {
				leftLowerLobePosteriorPresetVolumeLungsAudio = value;
			}
		}
	}//LeftLung

	public class soundPresetRightLung : soundPreset
        {
		/// <summary>
		/// Right-lung areas, including the middle lobe; as in soundPresetLeftLung, the volume
		/// fields start at 0.
		/// </summary>
		[XmlAttribute("rightUpperLobeAnteriorPresetLungsAudio")]
		public string rightUpperLobeAnteriorPresetLungsAudio;
		[XmlAttribute("rightUpperLobeAnteriorPresetVolumeLungsAudio")]
		public int rightUpperLobeAnteriorPresetVolumeLungsAudio;
		[XmlAttribute("rightMiddleLobeAnteriorPresetLungsAudio")]
		public string rightMiddleLobeAnteriorPresetLungsAudio;
		[XmlAttribute("rightMiddleLobeAnteriorPresetVolumeLungsAudio")]
		public int rightMiddleLobeAnteriorPresetVolumeLungsAudio;
		[XmlAttribute("rightLowerLobeAnteriorPresetLungsAudio")]
		public string rightLowerLobeAnteriorPresetLungsAudio;
		[XmlAttribute("rightLowerLobeAnteriorPresetVolumeLungsAudio")]
		public int rightLowerLobeAnteriorPresetVolumeLungsAudio;
		[XmlAttribute("rightUpperLobePosteriorPresetLungsAudio")]
		public string rightUpperLobePosteriorPresetLungsAudio;
		[XmlAttribute("rightUpperLobePosteriorPresetVolumeLungsAudio")]
		public int rightUpperLobePosteriorPresetVolumeLungsAudio;
		[XmlAttribute("rightLowerLobePosteriorPresetLungsAudio")]
		public string rightLowerLobePosteriorPresetLungsAudio;
		[XmlAttribute("rightLowerLobePosteriorPresetVolumeLungsAudio")]
		public int rightLowerLobePosteriorPresetVolumeLungsAudio;

		/// <summary>
		/// This constructor fixes myType to RIGHTLUNG.
		/// </summary>
		public soundPresetRightLung(string _name) : base(soundPreset.type.RIGHTLUNG)
		{
			presetName = _name;
		}
		
		public soundPresetRightLung() : base()
		{
		}		

		public string RightUpperLobeAnteriorPresetLungsAudio {
			get {
				return rightUpperLobeAnteriorPresetLungsAudio;
			}
			set {
				rightUpperLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string RightMiddleLobeAnteriorPresetLungsAudio {
			get {
				return rightMiddleLobeAnteriorPresetLungsAudio;
			}
			set {
				rightMiddleLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string RightLowerLobeAnteriorPresetLungsAudio {
			get {
				return rightLowerLobeAnteriorPresetLungsAudio;
			}
			set {
				rightLowerLobeAnteriorPresetLungsAudio = value;
			}
		} 
		public string RightUpperLobePosteriorPresetLungsAudio {
			get {
				return rightUpperLobePosteriorPresetLungsAudio;
			}
			set {
				rightUpperLobePosteriorPresetLungsAudio = value;
			}
		} 
		public string RightLowerLobePosteriorPresetLungsAudio {
			get {
				return rightLowerLobePosteriorPresetLungsAudio;
			}
			set {
				rightLowerLobePosteriorPresetLungsAudio = value;
			}
		} 
		public int RightUpperLobeAnteriorPresetVolumeLungsAudio {
			get {
				return rightUpperLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				rightUpperLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int RightMiddleLobeAnteriorPresetVolumeLungsAudio {
			get {
				return rightMiddleLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				rightMiddleLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int RightLowerLobeAnteriorPresetVolumeLungsAudio {
			get {
				return rightLowerLobeAnteriorPresetVolumeLungsAudio;
			}
			set {
				rightLowerLobeAnteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int RightUpperLobePosteriorPresetVolumeLungsAudio {
			get {
				return rightUpperLobePosteriorPresetVolumeLungsAudio;
			}
			set {
				rightUpperLobePosteriorPresetVolumeLungsAudio = value;
			}
		} 
		public int RightLowerLobePosteriorPresetVolumeLungsAudio {
			get {
				return rightLowerLobePosteriorPresetVolumeLungsAudio;
			}
			set {
				rightLowerLobePosteriorPresetVolumeLungsAudio = value;
			}
		}
	}//RightLung
	
	//Bowel
	public class soundPresetBowel : soundPreset
	{
		/// <summary>
		/// The XML attribute names put vertical before side (bowelUpperLeft), while the fields put
		/// side first (bowelLeftUpper). The properties below follow the XML naming, so rename with
		/// care.
		/// </summary>
		[XmlAttribute("bowel")]
		public string bowel;
		[XmlAttribute("bowelUpperLeft")]
		public string bowelLeftUpper;
		[XmlAttribute("bowelLowerLeft")]
		public string bowelLeftLower;
		[XmlAttribute("bowelUpperRight")]
		public string bowelRightUpper;
		[XmlAttribute("bowelLowerRight")]
		public string bowelRightLower;

		// -1 indicates that this information does not exist in our current implementation of soundPresets
		[XmlAttribute("bowelVolume")]
		public int bowelVolume = -1;
		[XmlAttribute("bowelUpperLeftVolume")]
		public int bowelLeftUpperVolume = -1;
		[XmlAttribute("bowelLowerLeftVolume")]
		public int bowelLeftLowerVolume = -1;
		[XmlAttribute("bowelUpperRightVolume")]
		public int bowelRightUpperVolume = -1;
		[XmlAttribute("bowelLowerRightVolume")]
		public int bowelRightLowerVolume = -1;

		/// <summary>
		/// This constructor fixes myType to BOWEL.
		/// </summary>
		public soundPresetBowel(string _name) : base(soundPreset.type.BOWEL)
		{
			presetName = _name;
		}
		
		public soundPresetBowel() : base()
		{
		}
		
		public string Bowel {
			get {
				return bowel;
			}
			set {
				bowel = value;
			}
		} 
		public int BowelVolume {
			get {
				return bowelVolume;
			}
			set {
				bowelVolume = value;
			}
		} 
		/// <summary>
		/// Maps to bowelLeftUpper; the property name matches the XML attribute, not the field.
		/// </summary>
		public string BowelUpperLeft {
			get {
				return bowelLeftUpper;
			}
			set {
				bowelLeftUpper = value;
			}
		} 
		public int BowelUpperLeftVolume {
			get {
				return bowelLeftUpperVolume;
			}
			set {
				bowelLeftUpperVolume = value;
			}
		} 
		public string BowelLowerLeft {
			get {
				return bowelLeftLower;
			}
			set {
				bowelLeftLower = value;
			}
		} 
		public int BowelLowerLeftVolume {
			get {
				return bowelLeftLowerVolume;
			}
			set {
				bowelLeftLowerVolume = value;
			}
		} 
		public string BowelUpperRight {
			get {
				return bowelRightUpper;
			}
			set {
				bowelRightUpper = value;
			}
		} 
		public int BowelUpperRightVolume {
			get {
				return bowelRightUpperVolume;
			}
			set {
				bowelRightUpperVolume = value;
			}
		} 
		public string BowelLowerRight {
			get {
				return bowelRightLower;
			}
			set {
				bowelRightLower = value;
			}
		} 
		public int BowelLowerRightVolume {
			get {
				return bowelRightLowerVolume;
			}
			set {
				bowelRightLowerVolume = value;
			}
		} 
	}//Bowel
}
