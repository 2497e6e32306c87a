/*
 * Holds one preset record for a scenario document: two strings and an integer that are always
 * present, plus many optional slots that pair a string with an int volume for heart valve areas,
 * lung lobe positions and bowel regions. Each optional slot has a backing field and a validity
 * flag. Its getter throws unless the flag is set, and its setter logs the change with the undo
 * manager, applies the string whitespace rule, marks the slot valid and raises a change
 * notification. Init puts every slot into the absent state, and Clone copies fields directly, so
 * neither goes through the setters.
 */
namespace Zalrevel.ScenarioFileLib
{
using LiquidTechnologies.Runtime;


/// <summary>
/// Maps the class to the element name PresetType in the same namespace string that TargetNamespace
/// and Namespace return. The trailing boolean arguments are passed to the runtime as they stand.
/// </summary>
[XmlObjectInfoAttribute( XmlObjectBase.XmlElementGroupType.NONE, XmlObjectBase.XmlElementType.NONE, "PresetType", "http://www.zalrevel.com/Scenario", true, false, false)]
public class PresetType : global::Zalrevel.ScenarioFile.XmlCommonBase
{
  /// <summary>
  /// Type string with no validity flag, so MyType can always be read. It starts as "" after Init.
  /// </summary>
  protected string m_MyType;

  /// <summary>
  /// Name string with no validity flag. Like m_MyType, it is readable at any time and holds ""
  /// until PresetName is assigned.
  /// </summary>
  protected string m_PresetName;

  /// <summary>
  /// Integer with no validity flag, so reads return 0 until TypeIndex is assigned. Nothing checks
  /// its range, and negative values are stored as given.
  /// </summary>
  protected int m_TypeIndex;

  /// <summary>
  /// From here on, each value field follows the flag declared just above it. The flag alone decides
  /// whether the public getter returns or throws. A string slot holding "" with its flag true is a
  /// present value, which is different from an absent one.
  /// </summary>
  protected bool m_IsValidHeartWholeArea;
  protected string m_HeartWholeArea;

  /// <summary>
  /// Volume slots are ints that start at 0 with their flag false. A stored 0 counts as data only
  /// while the matching flag is true.
  /// </summary>
  protected bool m_IsValidHeartWholeVolume;
  protected int m_HeartWholeVolume;

  /// <summary>
  /// The valve slots through m_MitralVolume repeat the heart pattern: a string slot, then an int
  /// volume slot, each guarded by its own flag.
  /// </summary>
  protected bool m_IsValidAorticArea;
  protected string m_AorticArea;

  protected bool m_IsValidAorticVolume;
  protected int m_AorticVolume;

  protected bool m_IsValidPulmonaryArea;
  protected string m_PulmonaryArea;

  protected bool m_IsValidPulmonaryVolume;
  protected int m_PulmonaryVolume;

  protected bool m_IsValidTricuspidArea;
  protected string m_TricuspidArea;

  protected bool m_IsValidTricuspidVolume;
  protected int m_TricuspidVolume;

  protected bool m_IsValidMitralArea;
  protected string m_MitralArea;

  protected bool m_IsValidMitralVolume;
  protected int m_MitralVolume;

  /// <summary>
  /// Lung lobe slots come as string/volume pairs, one pair per lobe position, with the left side
  /// first. Each flag guards only the field directly below it, so a lobe's string and volume can be
  /// present independently.
  /// </summary>
  protected bool m_IsValidLeftUpperLobeAnteriorPresetLungsAudio;
  protected string m_LeftUpperLobeAnteriorPresetLungsAudio;

  protected bool m_IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio;
  protected int m_LeftUpperLobeAnteriorPresetVolumeLungsAudio;

  protected bool m_IsValidLeftLowerLobeAnteriorPresetLungsAudio;
  protected string m_LeftLowerLobeAnteriorPresetLungsAudio;

  protected bool m_IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio;
  protected int m_LeftLowerLobeAnteriorPresetVolumeLungsAudio;

  protected bool m_IsValidLeftUpperLobePosteriorPresetLungsAudio;
  protected string m_LeftUpperLobePosteriorPresetLungsAudio;

  protected bool m_IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio;
  protected int m_LeftUpperLobePosteriorPresetVolumeLungsAudio;

  protected bool m_IsValidLeftLowerLobePosteriorPresetLungsAudio;
  protected string m_LeftLowerLobePosteriorPresetLungsAudio;

  protected bool m_IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio;
  protected int m_LeftLowerLobePosteriorPresetVolumeLungsAudio;

  /// <summary>
  /// The right side has a middle-lobe anterior pair with no left-side counterpart. There is no
  /// right middle-lobe posterior pair, so the right side has five pairs against four on the left.
  /// </summary>
  protected bool m_IsValidRightUpperLobeAnteriorPresetLungsAudio;
  protected string m_RightUpperLobeAnteriorPresetLungsAudio;

  protected bool m_IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio;
  protected int m_RightUpperLobeAnteriorPresetVolumeLungsAudio;

  protected bool m_IsValidRightMiddleLobeAnteriorPresetLungsAudio;
  protected string m_RightMiddleLobeAnteriorPresetLungsAudio;

  protected bool m_IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio;
  protected int m_RightMiddleLobeAnteriorPresetVolumeLungsAudio;

  protected bool m_IsValidRightLowerLobeAnteriorPresetLungsAudio;
  protected string m_RightLowerLobeAnteriorPresetLungsAudio;

  protected bool m_IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio;
  protected int m_RightLowerLobeAnteriorPresetVolumeLungsAudio;

  protected bool m_IsValidRightUpperLobePosteriorPresetLungsAudio;
  protected string m_RightUpperLobePosteriorPresetLungsAudio;

  protected bool m_IsValidRightUpperLobePosteriorPresetVolumeLungsAudio;
  protected int m_RightUpperLobePosteriorPresetVolumeLungsAudio;

  protected bool m_IsValidRightLowerLobePosteriorPresetLungsAudio;
  protected string m_RightLowerLobePosteriorPresetLungsAudio;

  protected bool m_IsValidRightLowerLobePosteriorPresetVolumeLungsAudio;
  protected int m_RightLowerLobePosteriorPresetVolumeLungsAudio;

  /// <summary>
  /// Bowel slots are a whole-area pair plus four quadrant pairs, each with its own flag. A quadrant
  /// can be present while the whole value is absent, and the reverse.
  /// </summary>
  protected bool m_IsValidBowel;
  protected string m_Bowel;

  protected bool m_IsValidBowelVolume;
  protected int m_BowelVolume;

  protected bool m_IsValidBowelLowerLeft;
  protected string m_BowelLowerLeft;

  protected bool m_IsValidBowelLowerLeftVolume;
  protected int m_BowelLowerLeftVolume;

  protected bool m_IsValidBowelLowerRight;
  protected string m_BowelLowerRight;

  protected bool m_IsValidBowelLowerRightVolume;
  protected int m_BowelLowerRightVolume;

  protected bool m_IsValidBowelUpperLeft;
  protected string m_BowelUpperLeft;

  protected bool m_IsValidBowelUpperLeftVolume;
  protected int m_BowelUpperLeftVolume;

  protected bool m_IsValidBowelUpperRight;
  protected string m_BowelUpperRight;

  protected bool m_IsValidBowelUpperRightVolume;
  protected int m_BowelUpperRightVolume;

  /// <summary>
  /// Uses PresetType as the element name, then resets every field through Init. A new instance
  /// therefore starts with all optional values absent and all flagged getters throwing.
  /// </summary>
  public PresetType() {
    _elementName = "PresetType";
    this.Init();
  }

  /// <summary>
  /// Lets the same type be written under a different element name. Clone uses this overload so the
  /// copy keeps the source's name instead of falling back to PresetType.
  /// </summary>
  public PresetType(string elementName) {
    _elementName = elementName;
    this.Init();
  }

  /// <summary>
  /// Empties the object. The three unflagged values become "" and 0, every optional value is
  /// cleared and every flag goes false. Any flagged getter then throws until its setter or IsValid
  /// property is used.
  /// </summary>
  protected override void Init()
  {
    // Writes a static field on the shared Registration type. Every run of Init, including the one
    // inside Clone's construction of the copy, sets that shared value back to 0, whatever it held
    // before.
    global::Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
    m_MyType = "";
    m_PresetName = "";
    m_TypeIndex = 0;
    // Each value is reset next to its flag. The order inside a pair does not matter, because
    // nothing reads the fields between the two assignments.
    m_HeartWholeArea = "";
    m_IsValidHeartWholeArea = false;
    m_HeartWholeVolume = 0;
    m_IsValidHeartWholeVolume = false;
    m_AorticArea = "";
    m_IsValidAorticArea = false;
    m_AorticVolume = 0;
    m_IsValidAorticVolume = false;
    m_PulmonaryArea = "";
    m_IsValidPulmonaryArea = false;
    m_PulmonaryVolume = 0;
    m_IsValidPulmonaryVolume = false;
    m_TricuspidArea = "";
    m_IsValidTricuspidArea = false;
    m_TricuspidVolume = 0;
    m_IsValidTricuspidVolume = false;
    m_MitralArea = "";
    m_IsValidMitralArea = false;
    m_MitralVolume = 0;
    m_IsValidMitralVolume = false;
    // The lung slots are reset in declaration order, left side then right. A newly added slot
    // needs a reset line here as well as a copy line in Clone.
    m_LeftUpperLobeAnteriorPresetLungsAudio = "";
    m_IsValidLeftUpperLobeAnteriorPresetLungsAudio = false;
    m_LeftUpperLobeAnteriorPresetVolumeLungsAudio = 0;
    m_IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio = false;
    m_LeftLowerLobeAnteriorPresetLungsAudio = "";
    m_IsValidLeftLowerLobeAnteriorPresetLungsAudio = false;
    m_LeftLowerLobeAnteriorPresetVolumeLungsAudio = 0;
    m_IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio = false;
    m_LeftUpperLobePosteriorPresetLungsAudio = "";
    m_IsValidLeftUpperLobePosteriorPresetLungsAudio = false;
    m_LeftUpperLobePosteriorPresetVolumeLungsAudio = 0;
    m_IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio = false;
    m_LeftLowerLobePosteriorPresetLungsAudio = "";
    m_IsValidLeftLowerLobePosteriorPresetLungsAudio = false;
    m_LeftLowerLobePosteriorPresetVolumeLungsAudio = 0;
    m_IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio = false;
    m_RightUpperLobeAnteriorPresetLungsAudio = "";
    m_IsValidRightUpperLobeAnteriorPresetLungsAudio = false;
    m_RightUpperLobeAnteriorPresetVolumeLungsAudio = 0;
    m_IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio = false;
    m_RightMiddleLobeAnteriorPresetLungsAudio = "";
    m_IsValidRightMiddleLobeAnteriorPresetLungsAudio = false;
    m_RightMiddleLobeAnteriorPresetVolumeLungsAudio = 0;
    m_IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio = false;
    m_RightLowerLobeAnteriorPresetLungsAudio = "";
    m_IsValidRightLowerLobeAnteriorPresetLungsAudio = false;
    m_RightLowerLobeAnteriorPresetVolumeLungsAudio = 0;
    m_IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio = false;
    m_RightUpperLobePosteriorPresetLungsAudio = "";
    m_IsValidRightUpperLobePosteriorPresetLungsAudio = false;
    m_RightUpperLobePosteriorPresetVolumeLungsAudio = 0;
    m_IsValidRightUpperLobePosteriorPresetVolumeLungsAudio = false;
    m_RightLowerLobePosteriorPresetLungsAudio = "";
    m_IsValidRightLowerLobePosteriorPresetLungsAudio = false;
    m_RightLowerLobePosteriorPresetVolumeLungsAudio = 0;
    m_IsValidRightLowerLobePosteriorPresetVolumeLungsAudio = false;
    // The bowel slots are cleared the same way. After Init, BowelVolume and each quadrant volume
    // hold 0 but are unreadable until set.
    m_Bowel = "";
    m_IsValidBowel = false;
    m_BowelVolume = 0;
    m_IsValidBowelVolume = false;
    m_BowelLowerLeft = "";
    m_IsValidBowelLowerLeft = false;
    m_BowelLowerLeftVolume = 0;
    m_IsValidBowelLowerLeftVolume = false;
    m_BowelLowerRight = "";
    m_IsValidBowelLowerRight = false;
    m_BowelLowerRightVolume = 0;
    m_IsValidBowelLowerRightVolume = false;
    m_BowelUpperLeft = "";
    m_IsValidBowelUpperLeft = false;
    m_BowelUpperLeftVolume = 0;
    m_IsValidBowelUpperLeftVolume = false;
    m_BowelUpperRight = "";
    m_IsValidBowelUpperRight = false;
    m_BowelUpperRightVolume = 0;
    m_IsValidBowelUpperRightVolume = false;
  }

  /// <summary>
  /// Builds the copy through the element-name constructor, which runs Init first, then overwrites
  /// every field directly. Because fields are written rather than properties, the copy raises no
  /// change notifications, records nothing with the undo manager, and keeps each validity flag
  /// exactly as in the source, including for absent values.
  /// </summary>
  public override object Clone ()
  {
    var myObject = new PresetType(_elementName);
    // Strings are immutable, so sharing the references still gives an independent copy. Assigning
    // a property on either object later leaves the other unchanged.
    myObject.m_MyType = m_MyType;
    myObject.m_PresetName = m_PresetName;
    myObject.m_TypeIndex = m_TypeIndex;
    myObject.m_HeartWholeArea = m_HeartWholeArea;
    // Flags are copied next to their values. Copying a value without its flag would leave it
    // unreadable in the clone, because each flagged getter checks only the flag.
    myObject.m_IsValidHeartWholeArea = m_IsValidHeartWholeArea;
    myObject.m_HeartWholeVolume = m_HeartWholeVolume;
    myObject.m_IsValidHeartWholeVolume = m_IsValidHeartWholeVolume;
    myObject.m_AorticArea = m_AorticArea;
    myObject.m_IsValidAorticArea = m_IsValidAorticArea;
    myObject.m_AorticVolume = m_AorticVolume;
    myObject.m_IsValidAorticVolume = m_IsValidAorticVolume;
    myObject.m_PulmonaryArea = m_PulmonaryArea;
    myObject.m_IsValidPulmonaryArea = m_IsValidPulmonaryArea;
    myObject.m_PulmonaryVolume = m_PulmonaryVolume;
    myObject.m_IsValidPulmonaryVolume = m_IsValidPulmonaryVolume;
    myObject.m_TricuspidArea = m_TricuspidArea;
    myObject.m_IsValidTricuspidArea = m_IsValidTricuspidArea;
    myObject.m_TricuspidVolume = m_TricuspidVolume;
    myObject.m_IsValidTricuspidVolume = m_IsValidTricuspidVolume;
    myObject.m_MitralArea = m_MitralArea;
    myObject.m_IsValidMitralArea = m_IsValidMitralArea;
    myObject.m_MitralVolume = m_MitralVolume;
    myObject.m_IsValidMitralVolume = m_IsValidMitralVolume;
    // Lung slots are copied in declaration order. A field with no line here keeps the value Init
    // gave it in the clone, so it silently reads as absent.
    myObject.m_LeftUpperLobeAnteriorPresetLungsAudio = m_LeftUpperLobeAnteriorPresetLungsAudio;
    myObject.m_IsValidLeftUpperLobeAnteriorPresetLungsAudio = m_IsValidLeftUpperLobeAnteriorPresetLungsAudio;
    myObject.m_LeftUpperLobeAnteriorPresetVolumeLungsAudio = m_LeftUpperLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio = m_IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_LeftLowerLobeAnteriorPresetLungsAudio = m_LeftLowerLobeAnteriorPresetLungsAudio;
    myObject.m_IsValidLeftLowerLobeAnteriorPresetLungsAudio = m_IsValidLeftLowerLobeAnteriorPresetLungsAudio;
    myObject.m_LeftLowerLobeAnteriorPresetVolumeLungsAudio = m_LeftLowerLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio = m_IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_LeftUpperLobePosteriorPresetLungsAudio = m_LeftUpperLobePosteriorPresetLungsAudio;
    myObject.m_IsValidLeftUpperLobePosteriorPresetLungsAudio = m_IsValidLeftUpperLobePosteriorPresetLungsAudio;
    myObject.m_LeftUpperLobePosteriorPresetVolumeLungsAudio = m_LeftUpperLobePosteriorPresetVolumeLungsAudio;
    myObject.m_IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio = m_IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio;
    myObject.m_LeftLowerLobePosteriorPresetLungsAudio = m_LeftLowerLobePosteriorPresetLungsAudio;
    myObject.m_IsValidLeftLowerLobePosteriorPresetLungsAudio = m_IsValidLeftLowerLobePosteriorPresetLungsAudio;
    myObject.m_LeftLowerLobePosteriorPresetVolumeLungsAudio = m_LeftLowerLobePosteriorPresetVolumeLungsAudio;
    myObject.m_IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio = m_IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio;
    myObject.m_RightUpperLobeAnteriorPresetLungsAudio = m_RightUpperLobeAnteriorPresetLungsAudio;
    myObject.m_IsValidRightUpperLobeAnteriorPresetLungsAudio = m_IsValidRightUpperLobeAnteriorPresetLungsAudio;
    myObject.m_RightUpperLobeAnteriorPresetVolumeLungsAudio = m_RightUpperLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio = m_IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_RightMiddleLobeAnteriorPresetLungsAudio = m_RightMiddleLobeAnteriorPresetLungsAudio;
    myObject.m_IsValidRightMiddleLobeAnteriorPresetLungsAudio = m_IsValidRightMiddleLobeAnteriorPresetLungsAudio;
    myObject.m_RightMiddleLobeAnteriorPresetVolumeLungsAudio = m_RightMiddleLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio = m_IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_RightLowerLobeAnteriorPresetLungsAudio = m_RightLowerLobeAnteriorPresetLungsAudio;
    myObject.m_IsValidRightLowerLobeAnteriorPresetLungsAudio = m_IsValidRightLowerLobeAnteriorPresetLungsAudio;
    myObject.m_RightLowerLobeAnteriorPresetVolumeLungsAudio = m_RightLowerLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio = m_IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio;
    myObject.m_RightUpperLobePosteriorPresetLungsAudio = m_RightUpperLobePosteriorPresetLungsAudio;
    myObject.m_IsValidRightUpperLobePosteriorPresetLungsAudio = m_IsValidRightUpperLobePosteriorPresetLungsAudio;
    myObject.m_RightUpperLobePosteriorPresetVolumeLungsAudio = m_RightUpperLobePosteriorPresetVolumeLungsAudio;
    myObject.m_IsValidRightUpperLobePosteriorPresetVolumeLungsAudio = m_IsValidRightUpperLobePosteriorPresetVolumeLungsAudio;
    myObject.m_RightLowerLobePosteriorPresetLungsAudio = m_RightLowerLobePosteriorPresetLungsAudio;
    myObject.m_IsValidRightLowerLobePosteriorPresetLungsAudio = m_IsValidRightLowerLobePosteriorPresetLungsAudio;
    myObject.m_RightLowerLobePosteriorPresetVolumeLungsAudio = m_RightLowerLobePosteriorPresetVolumeLungsAudio;
    myObject.m_IsValidRightLowerLobePosteriorPresetVolumeLungsAudio = m_IsValidRightLowerLobePosteriorPresetVolumeLungsAudio;
    // Bowel slots are copied last. After this block, the clone's getters succeed or throw in
    // exactly the same cases as the source's.
    myObject.m_Bowel = m_Bowel;
    myObject.m_IsValidBowel = m_IsValidBowel;
    myObject.m_BowelVolume = m_BowelVolume;
    myObject.m_IsValidBowelVolume = m_IsValidBowelVolume;
    myObject.m_BowelLowerLeft = m_BowelLowerLeft;
    myObject.m_IsValidBowelLowerLeft = m_IsValidBowelLowerLeft;
    myObject.m_BowelLowerLeftVolume = m_BowelLowerLeftVolume;
    myObject.m_IsValidBowelLowerLeftVolume = m_IsValidBowelLowerLeftVolume;
    myObject.m_BowelLowerRight = m_BowelLowerRight;
    myObject.m_IsValidBowelLowerRight = m_IsValidBowelLowerRight;
    myObject.m_BowelLowerRightVolume = m_BowelLowerRightVolume;
    myObject.m_IsValidBowelLowerRightVolume = m_IsValidBowelLowerRightVolume;
    myObject.m_BowelUpperLeft = m_BowelUpperLeft;
    myObject.m_IsValidBowelUpperLeft = m_IsValidBowelUpperLeft;
    myObject.m_BowelUpperLeftVolume = m_BowelUpperLeftVolume;
    myObject.m_IsValidBowelUpperLeftVolume = m_IsValidBowelUpperLeftVolume;
    myObject.m_BowelUpperRight = m_BowelUpperRight;
    myObject.m_IsValidBowelUpperRight = m_IsValidBowelUpperRight;
    myObject.m_BowelUpperRightVolume = m_BowelUpperRightVolume;
    myObject.m_IsValidBowelUpperRightVolume = m_IsValidBowelUpperRightVolume;
    // The return type is object, so callers cast the result back to PresetType.
    return myObject;
  }

  /// <summary>
  /// Returns the same literal as the Namespace property and the class attribute, so the three must
  /// be changed together.
  /// </summary>
  protected override string TargetNamespace
  {
    get {
      return @"http://www.zalrevel.com/Scenario";
    }
  }
  /// <summary>
  /// The three always-present properties pass no IsValid name to the attribute, unlike every
  /// optional one. Their strings use the Preserve whitespace rule.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("myType", "",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string MyType
  {
    get { return m_MyType; }
    set {
      // The undo manager receives the old value and the incoming value before whitespace handling.
      // The recorded new value is therefore the raw argument rather than what ends up stored.
      UndoManagerAccess.UndoManager.OnChanged(this, "MyType", m_MyType, value);
      value = WhitespaceUtils.Preserve(value);
      m_MyType = value;
      // The notification is raised after the store, so a listener that reads MyType sees the new
      // value.
      NotifyPropertyChanged("MyType");}
  }

  [AttributeInfoPrimitiveAttribute("presetName", "",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string PresetName
  {
    get { return m_PresetName; }
    set {
      // The change is recorded even when the new name equals the current one. Every assignment
      // produces one undo entry and one notification.
      UndoManagerAccess.UndoManager.OnChanged(this, "PresetName", m_PresetName, value);
      value = WhitespaceUtils.Preserve(value);
      m_PresetName = value;
      NotifyPropertyChanged("PresetName");}
  }

  /// <summary>
  /// The int value uses the Collapse whitespace rule, and its setter has no whitespace call because
  /// the value is already numeric.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("typeIndex", "",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int TypeIndex
  {
    get { return m_TypeIndex; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "TypeIndex", m_TypeIndex, value);
      // With no validity flag, any assignment succeeds and any read returns the last stored
      // number, or 0 after Init.
      m_TypeIndex = value;
      NotifyPropertyChanged("TypeIndex");}
  }

  /// <summary>
  /// The attribute's third argument names IsValidHeartWholeArea as the flag paired with this
  /// property. The same three-string form appears on every optional slot below.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("heartWholeArea", "", "IsValidHeartWholeArea",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string HeartWholeArea
  {
    get {
      // A read before any assignment throws LtInvalidStateException even though the field holds ""
      // from Init. Test IsValidHeartWholeArea first when a slot may be missing.
      if (!m_IsValidHeartWholeArea)
        throw new LtInvalidStateException("The Property heartWholeArea is not valid. Set heartWholeAreaValid = true");
      return m_HeartWholeArea; }
    set {
      // The undo record is taken before the flag changes, so it sees the old value whether or not
      // the slot was present.
      UndoManagerAccess.UndoManager.OnChanged(this, "HeartWholeArea", m_HeartWholeArea, value);
      value = WhitespaceUtils.Preserve(value);
      // Assigning marks the slot present even when the new value is "". The only way to make the
      // slot absent again is to set IsValidHeartWholeArea to false.
      m_IsValidHeartWholeArea = true;
      m_HeartWholeArea = value;
      NotifyPropertyChanged("HeartWholeArea");}
  }

  public bool IsValidHeartWholeArea
  {
    get { return m_IsValidHeartWholeArea; }
    // Acts only when the flag actually changes, and wipes the value to "" in both directions.
    // Example: after HeartWholeArea = "x", setting the flag false and then true leaves it readable
    // as "", not "x". Setting the flag to its current value keeps "x".
    set { if (value != m_IsValidHeartWholeArea)
           { m_HeartWholeArea = ""; m_IsValidHeartWholeArea = value; }}
  }

  /// <summary>
  /// The int volume slots use the Collapse whitespace rule, while the string slots use Preserve.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("heartWholeVolume", "", "IsValidHeartWholeVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int HeartWholeVolume
  {
    get {
      if (!m_IsValidHeartWholeVolume)
        throw new LtInvalidStateException("The Property heartWholeVolume is not valid. Set heartWholeVolumeValid = true");
      return m_HeartWholeVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "HeartWholeVolume", m_HeartWholeVolume, value);
      // Example: setting HeartWholeVolume to 40 makes the getter return 40. Setting
      // IsValidHeartWholeVolume false resets it to 0 and the getter throws. Setting the flag true
      // again makes the getter return 0, not 40.
      m_IsValidHeartWholeVolume = true;
      m_HeartWholeVolume = value;
      NotifyPropertyChanged("HeartWholeVolume");}
  }

  public bool IsValidHeartWholeVolume
  {
    get { return m_IsValidHeartWholeVolume; }
    // A flag change is passed to neither the undo manager nor NotifyPropertyChanged. An undo of a
    // later value write restores only what OnChanged recorded.
    set { if (value != m_IsValidHeartWholeVolume)
           { m_HeartWholeVolume = 0; m_IsValidHeartWholeVolume = value; }}
  }

  [AttributeInfoPrimitiveAttribute("aorticArea", "", "IsValidAorticArea",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string AorticArea
  {
    get {
      // Same guard as HeartWholeArea: the read throws while IsValidAorticArea is false, and any
      // write sets the flag true.
      if (!m_IsValidAorticArea)
        throw new LtInvalidStateException("The Property aorticArea is not valid. Set aorticAreaValid = true");
      return m_AorticArea; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "AorticArea", m_AorticArea, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidAorticArea = true;
      m_AorticArea = value;
      NotifyPropertyChanged("AorticArea");}
  }

  public bool IsValidAorticArea
  {
    get { return m_IsValidAorticArea; }
    // Assigning "" to AorticArea keeps the slot present. Only clearing this flag makes it absent
    // again, and that also discards the stored text.
    set { if (value != m_IsValidAorticArea)
           { m_AorticArea = ""; m_IsValidAorticArea = value; }}
  }

  /// <summary>
  /// Nothing bounds the volume. Negative numbers and the int extremes are stored and returned as
  /// given.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("aorticVolume", "", "IsValidAorticVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int AorticVolume
  {
    get {
      if (!m_IsValidAorticVolume)
        throw new LtInvalidStateException("The Property aorticVolume is not valid. Set aorticVolumeValid = true");
      return m_AorticVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "AorticVolume", m_AorticVolume, value);
      m_IsValidAorticVolume = true;
      m_AorticVolume = value;
      NotifyPropertyChanged("AorticVolume");}
  }

  public bool IsValidAorticVolume
  {
    get { return m_IsValidAorticVolume; }
    // Turning the flag on without writing a value exposes 0 as a present volume. A reader cannot
    // tell that 0 apart from an explicit write of 0.
    set { if (value != m_IsValidAorticVolume)
           { m_AorticVolume = 0; m_IsValidAorticVolume = value; }}
  }

  [AttributeInfoPrimitiveAttribute("pulmonaryArea", "", "IsValidPulmonaryArea",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string PulmonaryArea
  {
    get {
      if (!m_IsValidPulmonaryArea)
        throw new LtInvalidStateException("The Property pulmonaryArea is not valid. Set pulmonaryAreaValid = true");
      return m_PulmonaryArea; }
    set {
      // There is no equality check. Writing the same value again still produces an undo record and
      // a change notification.
      UndoManagerAccess.UndoManager.OnChanged(this, "PulmonaryArea", m_PulmonaryArea, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidPulmonaryArea = true;
      m_PulmonaryArea = value;
      NotifyPropertyChanged("PulmonaryArea");}
  }

  public bool IsValidPulmonaryArea
  {
    get { return m_IsValidPulmonaryArea; }
    // Clearing the flag wipes PulmonaryArea to "" without a notification, so bound listeners keep
    // showing the old text until the next write.
    set { if (value != m_IsValidPulmonaryArea)
           { m_PulmonaryArea = ""; m_IsValidPulmonaryArea = value; }}
  }

  [AttributeInfoPrimitiveAttribute("pulmonaryVolume", "", "IsValidPulmonaryVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int PulmonaryVolume
  {
    get {
      // The exception is raised before the field is read, so a zero left by Init is never returned
      // as if it were data.
      if (!m_IsValidPulmonaryVolume)
        throw new LtInvalidStateException("The Property pulmonaryVolume is not valid. Set pulmonaryVolumeValid = true");
      return m_PulmonaryVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "PulmonaryVolume", m_PulmonaryVolume, value);
      m_IsValidPulmonaryVolume = true;
      m_PulmonaryVolume = value;
      NotifyPropertyChanged("PulmonaryVolume");}
  }

  public bool IsValidPulmonaryVolume
  {
    get { return m_IsValidPulmonaryVolume; }
    set { if (value != m_IsValidPulmonaryVolume)
           { m_PulmonaryVolume = 0; m_IsValidPulmonaryVolume = value; }}
  }

  [AttributeInfoPrimitiveAttribute("tricuspidArea", "", "IsValidTricuspidArea",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string TricuspidArea
  {
    get {
      if (!m_IsValidTricuspidArea)
        throw new LtInvalidStateException("The Property tricuspidArea is not valid. Set tricuspidAreaValid = true");
      return m_TricuspidArea; }
    set {
      // The property name appears as a string literal in both OnChanged and NotifyPropertyChanged.
      // A rename must update both literals, or undo entries and notifications will name the old
      // property.
      UndoManagerAccess.UndoManager.OnChanged(this, "TricuspidArea", m_TricuspidArea, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidTricuspidArea = true;
      m_TricuspidArea = value;
      NotifyPropertyChanged("TricuspidArea");}
  }

  public bool IsValidTricuspidArea
  {
    get { return m_IsValidTricuspidArea; }
    // Setting this flag true on an absent slot makes TricuspidArea readable as "" straight away,
    // with no undo entry recorded for that step.
    set { if (value != m_IsValidTricuspidArea)
           { m_TricuspidArea = ""; m_IsValidTricuspidArea = value; }}
  }

  /// <summary>
  /// The attribute's first argument is the lower-camel-case form of the property name. That string,
  /// not the property name, is what is passed to the runtime.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("tricuspidVolume", "", "IsValidTricuspidVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int TricuspidVolume
  {
    get {
      if (!m_IsValidTricuspidVolume)
        throw new LtInvalidStateException("The Property tricuspidVolume is not valid. Set tricuspidVolumeValid = true");
      return m_TricuspidVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "TricuspidVolume", m_TricuspidVolume, value);
      // The flag is set before the field is stored, but nothing reads between the two steps, so no
      // caller can see the flag true with the old value.
      m_IsValidTricuspidVolume = true;
      m_TricuspidVolume = value;
      NotifyPropertyChanged("TricuspidVolume");}
  }

  public bool IsValidTricuspidVolume
  {
    get { return m_IsValidTricuspidVolume; }
    set { if (value != m_IsValidTricuspidVolume)
           { m_TricuspidVolume = 0; m_IsValidTricuspidVolume = value; }}
  }

  /// <summary>
  /// The last valve area slot follows the same rules: absent until written, and reset to ""
  /// whenever its flag flips.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("mitralArea", "", "IsValidMitralArea",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string MitralArea
  {
    get {
      if (!m_IsValidMitralArea)
        throw new LtInvalidStateException("The Property mitralArea is not valid. Set mitralAreaValid = true");
      return m_MitralArea; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "MitralArea", m_MitralArea, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidMitralArea = true;
      m_MitralArea = value;
      NotifyPropertyChanged("MitralArea");}
  }

  public bool IsValidMitralArea
  {
    get { return m_IsValidMitralArea; }
    // Toggling the flag twice in a row, false then true, is a quick way to keep the slot present
    // while emptying its text.
    set { if (value != m_IsValidMitralArea)
           { m_MitralArea = ""; m_IsValidMitralArea = value; }}
  }

  [AttributeInfoPrimitiveAttribute("mitralVolume", "", "IsValidMitralVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int MitralVolume
  {
    get {
      if (!m_IsValidMitralVolume)
        throw new LtInvalidStateException("The Property mitralVolume is not valid. Set mitralVolumeValid = true");
      return m_MitralVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "MitralVolume", m_MitralVolume, value);
      // Any int is accepted, including 0, and marks the volume present. 0 therefore means "set to
      // zero" only while the flag is true.
      m_IsValidMitralVolume = true;
      m_MitralVolume = value;
      NotifyPropertyChanged("MitralVolume");}
  }

  public bool IsValidMitralVolume
  {
    get { return m_IsValidMitralVolume; }
    set { if (value != m_IsValidMitralVolume)
           { m_MitralVolume = 0; m_IsValidMitralVolume = value; }}
  }

  /// <summary>
  /// First of the lung lobe string slots. Each lobe string has its own flag, separate from the flag
  /// on the volume slot that follows it.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("leftUpperLobeAnteriorPresetLungsAudio", "", "IsValidLeftUpperLobeAnteriorPresetLungsAudio",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string LeftUpperLobeAnteriorPresetLungsAudio
  {
    get {
      // Reading a lobe string whose flag is false throws even when its volume slot is present; the
      // two pairs never share state.
      if (!m_IsValidLeftUpperLobeAnteriorPresetLungsAudio)
        throw new LtInvalidStateException("The Property leftUpperLobeAnteriorPresetLungsAudio is not valid. Set leftUpperLobeAnteriorPresetLungsAudioValid = true");
      return m_LeftUpperLobeAnteriorPresetLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "LeftUpperLobeAnteriorPresetLungsAudio", m_LeftUpperLobeAnteriorPresetLungsAudio, value);
      value = WhitespaceUtils.Preserve(value);
      // A listener reacting to the notification finds the flag already true, because the order is
      // undo record, whitespace rule, flag, store, then notify.
      m_IsValidLeftUpperLobeAnteriorPresetLungsAudio = true;
      m_LeftUpperLobeAnteriorPresetLungsAudio = value;
      NotifyPropertyChanged("LeftUpperLobeAnteriorPresetLungsAudio");}
  }

  public bool IsValidLeftUpperLobeAnteriorPresetLungsAudio
  {
    get { return m_IsValidLeftUpperLobeAnteriorPresetLungsAudio; }
    // Only a change of value takes effect here. Assigning true to a slot that is already valid
    // keeps the current string.
    set { if (value != m_IsValidLeftUpperLobeAnteriorPresetLungsAudio)
           { m_LeftUpperLobeAnteriorPresetLungsAudio = ""; m_IsValidLeftUpperLobeAnteriorPresetLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("leftUpperLobeAnteriorPresetVolumeLungsAudio", "", "IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int LeftUpperLobeAnteriorPresetVolumeLungsAudio
  {
    get {
      if (!m_IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio)
        throw new LtInvalidStateException("The Property leftUpperLobeAnteriorPresetVolumeLungsAudio is not valid. Set leftUpperLobeAnteriorPresetVolumeLungsAudioValid = true");
      return m_LeftUpperLobeAnteriorPresetVolumeLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "LeftUpperLobeAnteriorPresetVolumeLungsAudio", m_LeftUpperLobeAnteriorPresetVolumeLungsAudio, value);
      // Writing the volume leaves the lobe's string slot untouched, so a volume can be present
      // while the matching string still throws.
      m_IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio = true;
      m_LeftUpperLobeAnteriorPresetVolumeLungsAudio = value;
      NotifyPropertyChanged("LeftUpperLobeAnteriorPresetVolumeLungsAudio");}
  }

  public bool IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio
  {
    get { return m_IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio; }
    // Switching the flag off resets the volume to 0 whatever it held, so a later switch on will
    // not bring back the earlier number.
    set { if (value != m_IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio)
           { m_LeftUpperLobeAnteriorPresetVolumeLungsAudio = 0; m_IsValidLeftUpperLobeAnteriorPresetVolumeLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("leftLowerLobeAnteriorPresetLungsAudio", "", "IsValidLeftLowerLobeAnteriorPresetLungsAudio",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string LeftLowerLobeAnteriorPresetLungsAudio
  {
    get {
      // Every getter in this class checks its flag the same way, so the type can be read safely by
      // testing IsValid first and reading only when it returns true.
      if (!m_IsValidLeftLowerLobeAnteriorPresetLungsAudio)
        throw new LtInvalidStateException("The Property leftLowerLobeAnteriorPresetLungsAudio is not valid. Set leftLowerLobeAnteriorPresetLungsAudioValid = true");
      return m_LeftLowerLobeAnteriorPresetLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "LeftLowerLobeAnteriorPresetLungsAudio", m_LeftLowerLobeAnteriorPresetLungsAudio, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidLeftLowerLobeAnteriorPresetLungsAudio = true;
      m_LeftLowerLobeAnteriorPresetLungsAudio = value;
      NotifyPropertyChanged("LeftLowerLobeAnteriorPresetLungsAudio");}
  }

  public bool IsValidLeftLowerLobeAnteriorPresetLungsAudio
  {
    get { return m_IsValidLeftLowerLobeAnteriorPresetLungsAudio; }
    set { if (value != m_IsValidLeftLowerLobeAnteriorPresetLungsAudio)
           { m_LeftLowerLobeAnteriorPresetLungsAudio = ""; m_IsValidLeftLowerLobeAnteriorPresetLungsAudio = value; }}
  }

  /// <summary>
  /// This volume uses the Collapse rule like the other int slots. The setter applies no conversion
  /// of its own.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("leftLowerLobeAnteriorPresetVolumeLungsAudio", "", "IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int LeftLowerLobeAnteriorPresetVolumeLungsAudio
  {
    get {
      if (!m_IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio)
        throw new LtInvalidStateException("The Property leftLowerLobeAnteriorPresetVolumeLungsAudio is not valid. Set leftLowerLobeAnteriorPresetVolumeLungsAudioValid = true");
      return m_LeftLowerLobeAnteriorPresetVolumeLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "LeftLowerLobeAnteriorPresetVolumeLungsAudio", m_LeftLowerLobeAnteriorPresetVolumeLungsAudio, value);
      m_IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio = true;
      m_LeftLowerLobeAnteriorPresetVolumeLungsAudio = value;
      NotifyPropertyChanged("LeftLowerLobeAnteriorPresetVolumeLungsAudio");}
  }

  public bool IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio
  {
    get { return m_IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio; }
    // Toggling the flag is not recorded for undo, so an undo can restore a value while the slot
    // stays absent.
    set { if (value != m_IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio)
           { m_LeftLowerLobeAnteriorPresetVolumeLungsAudio = 0; m_IsValidLeftLowerLobeAnteriorPresetVolumeLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("leftUpperLobePosteriorPresetLungsAudio", "", "IsValidLeftUpperLobePosteriorPresetLungsAudio",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string LeftUpperLobePosteriorPresetLungsAudio
  {
    get {
      if (!m_IsValidLeftUpperLobePosteriorPresetLungsAudio)
        throw new LtInvalidStateException("The Property leftUpperLobePosteriorPresetLungsAudio is not valid. Set leftUpperLobePosteriorPresetLungsAudioValid = true");
      return m_LeftUpperLobePosteriorPresetLungsAudio; }
    set {
      // The undo manager gets the value that was stored before this write. For a slot still absent
      // after Init, that is "".
      UndoManagerAccess.UndoManager.OnChanged(this, "LeftUpperLobePosteriorPresetLungsAudio", m_LeftUpperLobePosteriorPresetLungsAudio, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidLeftUpperLobePosteriorPresetLungsAudio = true;
      m_LeftUpperLobePosteriorPresetLungsAudio = value;
      NotifyPropertyChanged("LeftUpperLobePosteriorPresetLungsAudio");}
  }

  public bool IsValidLeftUpperLobePosteriorPresetLungsAudio
  {
    get { return m_IsValidLeftUpperLobePosteriorPresetLungsAudio; }
    // Clearing the flag discards the string with no notification, so anything bound to this
    // property sees no event for the change.
    set { if (value != m_IsValidLeftUpperLobePosteriorPresetLungsAudio)
           { m_LeftUpperLobePosteriorPresetLungsAudio = ""; m_IsValidLeftUpperLobePosteriorPresetLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("leftUpperLobePosteriorPresetVolumeLungsAudio", "", "IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int LeftUpperLobePosteriorPresetVolumeLungsAudio
  {
    get {
      if (!m_IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio)
        throw new LtInvalidStateException("The Property leftUpperLobePosteriorPresetVolumeLungsAudio is not valid. Set leftUpperLobePosteriorPresetVolumeLungsAudioValid = true");
      return m_LeftUpperLobePosteriorPresetVolumeLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "LeftUpperLobePosteriorPresetVolumeLungsAudio", m_LeftUpperLobePosteriorPresetVolumeLungsAudio, value);
      m_IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio = true;
      // Storing a value does not affect Clone until Clone is called. The copy takes whatever the
      // field and flag hold at that moment.
      m_LeftUpperLobePosteriorPresetVolumeLungsAudio = value;
      NotifyPropertyChanged("LeftUpperLobePosteriorPresetVolumeLungsAudio");}
  }

  public bool IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio
  {
    get { return m_IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio; }
    set { if (value != m_IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio)
           { m_LeftUpperLobePosteriorPresetVolumeLungsAudio = 0; m_IsValidLeftUpperLobePosteriorPresetVolumeLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("leftLowerLobePosteriorPresetLungsAudio", "", "IsValidLeftLowerLobePosteriorPresetLungsAudio",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string LeftLowerLobePosteriorPresetLungsAudio
  {
    get {
      if (!m_IsValidLeftLowerLobePosteriorPresetLungsAudio)
        throw new LtInvalidStateException("The Property leftLowerLobePosteriorPresetLungsAudio is not valid. Set leftLowerLobePosteriorPresetLungsAudioValid = true");
      return m_LeftLowerLobePosteriorPresetLungsAudio; }
    set {
      // Each write passes through WhitespaceUtils.Preserve before storage, and the undo record
      // keeps the unprocessed argument.
      UndoManagerAccess.UndoManager.OnChanged(this, "LeftLowerLobePosteriorPresetLungsAudio", m_LeftLowerLobePosteriorPresetLungsAudio, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidLeftLowerLobePosteriorPresetLungsAudio = true;
      m_LeftLowerLobePosteriorPresetLungsAudio = value;
      NotifyPropertyChanged("LeftLowerLobePosteriorPresetLungsAudio");}
  }

  public bool IsValidLeftLowerLobePosteriorPresetLungsAudio
  {
    get { return m_IsValidLeftLowerLobePosteriorPresetLungsAudio; }
    set { if (value != m_IsValidLeftLowerLobePosteriorPresetLungsAudio)
           { m_LeftLowerLobePosteriorPresetLungsAudio = ""; m_IsValidLeftLowerLobePosteriorPresetLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("leftLowerLobePosteriorPresetVolumeLungsAudio", "", "IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int LeftLowerLobePosteriorPresetVolumeLungsAudio
  {
    get {
      if (!m_IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio)
        throw new LtInvalidStateException("The Property leftLowerLobePosteriorPresetVolumeLungsAudio is not valid. Set leftLowerLobePosteriorPresetVolumeLungsAudioValid = true");
      return m_LeftLowerLobePosteriorPresetVolumeLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "LeftLowerLobePosteriorPresetVolumeLungsAudio", m_LeftLowerLobePosteriorPresetVolumeLungsAudio, value);
      // The flag is never set false by a write. Absence is reached only through Init or the
      // IsValid setter.
      m_IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio = true;
      m_LeftLowerLobePosteriorPresetVolumeLungsAudio = value;
      NotifyPropertyChanged("LeftLowerLobePosteriorPresetVolumeLungsAudio");}
  }

  public bool IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio
  {
    get { return m_IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio; }
    set { if (value != m_IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio)
           { m_LeftLowerLobePosteriorPresetVolumeLungsAudio = 0; m_IsValidLeftLowerLobePosteriorPresetVolumeLungsAudio = value; }}
  }

  /// <summary>
  /// First of the right-side lobe slots. Its rules match the left-side slots one for one.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("rightUpperLobeAnteriorPresetLungsAudio", "", "IsValidRightUpperLobeAnteriorPresetLungsAudio",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string RightUpperLobeAnteriorPresetLungsAudio
  {
    get {
      if (!m_IsValidRightUpperLobeAnteriorPresetLungsAudio)
        throw new LtInvalidStateException("The Property rightUpperLobeAnteriorPresetLungsAudio is not valid. Set rightUpperLobeAnteriorPresetLungsAudioValid = true");
      return m_RightUpperLobeAnteriorPresetLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightUpperLobeAnteriorPresetLungsAudio", m_RightUpperLobeAnteriorPresetLungsAudio, value);
      value = WhitespaceUtils.Preserve(value);
      // Writing null is passed on to WhitespaceUtils.Preserve as it stands. What is stored then
      // depends on that call, and the slot is still marked present.
      m_IsValidRightUpperLobeAnteriorPresetLungsAudio = true;
      m_RightUpperLobeAnteriorPresetLungsAudio = value;
      NotifyPropertyChanged("RightUpperLobeAnteriorPresetLungsAudio");}
  }

  public bool IsValidRightUpperLobeAnteriorPresetLungsAudio
  {
    get { return m_IsValidRightUpperLobeAnteriorPresetLungsAudio; }
    // A repeated set to the same flag value returns without touching the stored text.
    set { if (value != m_IsValidRightUpperLobeAnteriorPresetLungsAudio)
           { m_RightUpperLobeAnteriorPresetLungsAudio = ""; m_IsValidRightUpperLobeAnteriorPresetLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("rightUpperLobeAnteriorPresetVolumeLungsAudio", "", "IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int RightUpperLobeAnteriorPresetVolumeLungsAudio
  {
    get {
      if (!m_IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio)
        throw new LtInvalidStateException("The Property rightUpperLobeAnteriorPresetVolumeLungsAudio is not valid. Set rightUpperLobeAnteriorPresetVolumeLungsAudioValid = true");
      return m_RightUpperLobeAnteriorPresetVolumeLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightUpperLobeAnteriorPresetVolumeLungsAudio", m_RightUpperLobeAnteriorPresetVolumeLungsAudio, value);
      m_IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio = true;
      // Each right-side volume keeps its own flag, so clearing the right upper anterior string
      // leaves this volume and its flag as they were.
      m_RightUpperLobeAnteriorPresetVolumeLungsAudio = value;
      NotifyPropertyChanged("RightUpperLobeAnteriorPresetVolumeLungsAudio");}
  }

  public bool IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio
  {
    get { return m_IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio; }
    set { if (value != m_IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio)
           { m_RightUpperLobeAnteriorPresetVolumeLungsAudio = 0; m_IsValidRightUpperLobeAnteriorPresetVolumeLungsAudio = value; }}
  }

  /// <summary>
  /// The middle-lobe anterior slot exists only on the right side. Code that walks the left and
  /// right lobe slots in parallel must allow for this unmatched pair.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("rightMiddleLobeAnteriorPresetLungsAudio", "", "IsValidRightMiddleLobeAnteriorPresetLungsAudio",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string RightMiddleLobeAnteriorPresetLungsAudio
  {
    get {
      // As with every flagged getter, the check comes first, and the "" that Init left behind is
      // never returned while the slot is absent.
      if (!m_IsValidRightMiddleLobeAnteriorPresetLungsAudio)
        throw new LtInvalidStateException("The Property rightMiddleLobeAnteriorPresetLungsAudio is not valid. Set rightMiddleLobeAnteriorPresetLungsAudioValid = true");
      return m_RightMiddleLobeAnteriorPresetLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightMiddleLobeAnteriorPresetLungsAudio", m_RightMiddleLobeAnteriorPresetLungsAudio, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidRightMiddleLobeAnteriorPresetLungsAudio = true;
      m_RightMiddleLobeAnteriorPresetLungsAudio = value;
      NotifyPropertyChanged("RightMiddleLobeAnteriorPresetLungsAudio");}
  }

  public bool IsValidRightMiddleLobeAnteriorPresetLungsAudio
  {
    get { return m_IsValidRightMiddleLobeAnteriorPresetLungsAudio; }
    // Both directions of a flag change empty the slot, so clearing and then restoring the flag is
    // not a way to hide and later reveal a value.
    set { if (value != m_IsValidRightMiddleLobeAnteriorPresetLungsAudio)
           { m_RightMiddleLobeAnteriorPresetLungsAudio = ""; m_IsValidRightMiddleLobeAnteriorPresetLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("rightMiddleLobeAnteriorPresetVolumeLungsAudio", "", "IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int RightMiddleLobeAnteriorPresetVolumeLungsAudio
  {
    get {
      if (!m_IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio)
        throw new LtInvalidStateException("The Property rightMiddleLobeAnteriorPresetVolumeLungsAudio is not valid. Set rightMiddleLobeAnteriorPresetVolumeLungsAudioValid = true");
      return m_RightMiddleLobeAnteriorPresetVolumeLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightMiddleLobeAnteriorPresetVolumeLungsAudio", m_RightMiddleLobeAnteriorPresetVolumeLungsAudio, value);
      // The right middle-lobe anterior volume becomes present on the first write and stays present
      // through later writes until its flag is cleared.
      m_IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio = true;
      m_RightMiddleLobeAnteriorPresetVolumeLungsAudio = value;
      NotifyPropertyChanged("RightMiddleLobeAnteriorPresetVolumeLungsAudio");}
  }

  public bool IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio
  {
    get { return m_IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio; }
    set { if (value != m_IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio)
           { m_RightMiddleLobeAnteriorPresetVolumeLungsAudio = 0; m_IsValidRightMiddleLobeAnteriorPresetVolumeLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("rightLowerLobeAnteriorPresetLungsAudio", "", "IsValidRightLowerLobeAnteriorPresetLungsAudio",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string RightLowerLobeAnteriorPresetLungsAudio
  {
    get {
      // The lower anterior string on the right guards its reads exactly like its left-side
      // counterpart.
      if (!m_IsValidRightLowerLobeAnteriorPresetLungsAudio)
        throw new LtInvalidStateException("The Property rightLowerLobeAnteriorPresetLungsAudio is not valid. Set rightLowerLobeAnteriorPresetLungsAudioValid = true");
      return m_RightLowerLobeAnteriorPresetLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightLowerLobeAnteriorPresetLungsAudio", m_RightLowerLobeAnteriorPresetLungsAudio, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidRightLowerLobeAnteriorPresetLungsAudio = true;
      m_RightLowerLobeAnteriorPresetLungsAudio = value;
      NotifyPropertyChanged("RightLowerLobeAnteriorPresetLungsAudio");}
  }

  public bool IsValidRightLowerLobeAnteriorPresetLungsAudio
  {
    get { return m_IsValidRightLowerLobeAnteriorPresetLungsAudio; }
    // Clearing the flag empties this slot and stops reads. No undo entry is made, so the undone
    // state may differ from the pre-clear state.
    set { if (value != m_IsValidRightLowerLobeAnteriorPresetLungsAudio)
           { m_RightLowerLobeAnteriorPresetLungsAudio = ""; m_IsValidRightLowerLobeAnteriorPresetLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("rightLowerLobeAnteriorPresetVolumeLungsAudio", "", "IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int RightLowerLobeAnteriorPresetVolumeLungsAudio
  {
    get {
      if (!m_IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio)
        throw new LtInvalidStateException("The Property rightLowerLobeAnteriorPresetVolumeLungsAudio is not valid. Set rightLowerLobeAnteriorPresetVolumeLungsAudioValid = true");
      return m_RightLowerLobeAnteriorPresetVolumeLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightLowerLobeAnteriorPresetVolumeLungsAudio", m_RightLowerLobeAnteriorPresetVolumeLungsAudio, value);
      // Reading and writing the volume touch only this slot's field and flag. No other slot
      // changes as a side effect.
      m_IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio = true;
      m_RightLowerLobeAnteriorPresetVolumeLungsAudio = value;
      NotifyPropertyChanged("RightLowerLobeAnteriorPresetVolumeLungsAudio");}
  }

  public bool IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio
  {
    get { return m_IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio; }
    set { if (value != m_IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio)
           { m_RightLowerLobeAnteriorPresetVolumeLungsAudio = 0; m_IsValidRightLowerLobeAnteriorPresetVolumeLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("rightUpperLobePosteriorPresetLungsAudio", "", "IsValidRightUpperLobePosteriorPresetLungsAudio",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string RightUpperLobePosteriorPresetLungsAudio
  {
    get {
      // The upper posterior string on the right throws on read until it is first written or its
      // flag is set true.
      if (!m_IsValidRightUpperLobePosteriorPresetLungsAudio)
        throw new LtInvalidStateException("The Property rightUpperLobePosteriorPresetLungsAudio is not valid. Set rightUpperLobePosteriorPresetLungsAudioValid = true");
      return m_RightUpperLobePosteriorPresetLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightUpperLobePosteriorPresetLungsAudio", m_RightUpperLobePosteriorPresetLungsAudio, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidRightUpperLobePosteriorPresetLungsAudio = true;
      m_RightUpperLobePosteriorPresetLungsAudio = value;
      NotifyPropertyChanged("RightUpperLobePosteriorPresetLungsAudio");}
  }

  public bool IsValidRightUpperLobePosteriorPresetLungsAudio
  {
    get { return m_IsValidRightUpperLobePosteriorPresetLungsAudio; }
    // Setting the flag true exposes "" as present text, which later serialization cannot tell
    // apart from an explicit empty write.
    set { if (value != m_IsValidRightUpperLobePosteriorPresetLungsAudio)
           { m_RightUpperLobePosteriorPresetLungsAudio = ""; m_IsValidRightUpperLobePosteriorPresetLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("rightUpperLobePosteriorPresetVolumeLungsAudio", "", "IsValidRightUpperLobePosteriorPresetVolumeLungsAudio",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int RightUpperLobePosteriorPresetVolumeLungsAudio
  {
    get {
      if (!m_IsValidRightUpperLobePosteriorPresetVolumeLungsAudio)
        throw new LtInvalidStateException("The Property rightUpperLobePosteriorPresetVolumeLungsAudio is not valid. Set rightUpperLobePosteriorPresetVolumeLungsAudioValid = true");
      return m_RightUpperLobePosteriorPresetVolumeLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightUpperLobePosteriorPresetVolumeLungsAudio", m_RightUpperLobePosteriorPresetVolumeLungsAudio, value);
      // The value written is stored exactly as given. Int slots receive no whitespace or range
      // processing in the setter.
      m_IsValidRightUpperLobePosteriorPresetVolumeLungsAudio = true;
      m_RightUpperLobePosteriorPresetVolumeLungsAudio = value;
      NotifyPropertyChanged("RightUpperLobePosteriorPresetVolumeLungsAudio");}
  }

  public bool IsValidRightUpperLobePosteriorPresetVolumeLungsAudio
  {
    get { return m_IsValidRightUpperLobePosteriorPresetVolumeLungsAudio; }
    set { if (value != m_IsValidRightUpperLobePosteriorPresetVolumeLungsAudio)
           { m_RightUpperLobePosteriorPresetVolumeLungsAudio = 0; m_IsValidRightUpperLobePosteriorPresetVolumeLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("rightLowerLobePosteriorPresetLungsAudio", "", "IsValidRightLowerLobePosteriorPresetLungsAudio",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string RightLowerLobePosteriorPresetLungsAudio
  {
    get {
      // This is the last lobe string slot. Its getter, setter and flag follow the same contract as
      // every earlier lobe slot.
      if (!m_IsValidRightLowerLobePosteriorPresetLungsAudio)
        throw new LtInvalidStateException("The Property rightLowerLobePosteriorPresetLungsAudio is not valid. Set rightLowerLobePosteriorPresetLungsAudioValid = true");
      return m_RightLowerLobePosteriorPresetLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightLowerLobePosteriorPresetLungsAudio", m_RightLowerLobePosteriorPresetLungsAudio, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidRightLowerLobePosteriorPresetLungsAudio = true;
      m_RightLowerLobePosteriorPresetLungsAudio = value;
      NotifyPropertyChanged("RightLowerLobePosteriorPresetLungsAudio");}
  }

  public bool IsValidRightLowerLobePosteriorPresetLungsAudio
  {
    get { return m_IsValidRightLowerLobePosteriorPresetLungsAudio; }
    // Only a real change of the flag clears the stored string; assigning the current value leaves
    // it alone.
    set { if (value != m_IsValidRightLowerLobePosteriorPresetLungsAudio)
           { m_RightLowerLobePosteriorPresetLungsAudio = ""; m_IsValidRightLowerLobePosteriorPresetLungsAudio = value; }}
  }

  [AttributeInfoPrimitiveAttribute("rightLowerLobePosteriorPresetVolumeLungsAudio", "", "IsValidRightLowerLobePosteriorPresetVolumeLungsAudio",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int RightLowerLobePosteriorPresetVolumeLungsAudio
  {
    get {
      if (!m_IsValidRightLowerLobePosteriorPresetVolumeLungsAudio)
        throw new LtInvalidStateException("The Property rightLowerLobePosteriorPresetVolumeLungsAudio is not valid. Set rightLowerLobePosteriorPresetVolumeLungsAudioValid = true");
      return m_RightLowerLobePosteriorPresetVolumeLungsAudio; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "RightLowerLobePosteriorPresetVolumeLungsAudio", m_RightLowerLobePosteriorPresetVolumeLungsAudio, value);
      // The last lobe volume. Its flag and value are reset by Init and copied by Clone like every
      // other slot.
      m_IsValidRightLowerLobePosteriorPresetVolumeLungsAudio = true;
      m_RightLowerLobePosteriorPresetVolumeLungsAudio = value;
      NotifyPropertyChanged("RightLowerLobePosteriorPresetVolumeLungsAudio");}
  }

  public bool IsValidRightLowerLobePosteriorPresetVolumeLungsAudio
  {
    get { return m_IsValidRightLowerLobePosteriorPresetVolumeLungsAudio; }
    set { if (value != m_IsValidRightLowerLobePosteriorPresetVolumeLungsAudio)
           { m_RightLowerLobePosteriorPresetVolumeLungsAudio = 0; m_IsValidRightLowerLobePosteriorPresetVolumeLungsAudio = value; }}
  }

  /// <summary>
  /// Whole-bowel string slot. It is independent of the four quadrant slots, which each keep their
  /// own flag.
  /// </summary>
  [AttributeInfoPrimitiveAttribute("bowel", "", "IsValidBowel",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string Bowel
  {
    get {
      // Reading the bowel string throws until it has been written or its flag has been turned on.
      if (!m_IsValidBowel)
        throw new LtInvalidStateException("The Property bowel is not valid. Set bowelValid = true");
      return m_Bowel; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "Bowel", m_Bowel, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidBowel = true;
      m_Bowel = value;
      NotifyPropertyChanged("Bowel");}
  }

  public bool IsValidBowel
  {
    get { return m_IsValidBowel; }
    // Toggling the whole-bowel flag leaves every quadrant slot as it was.
    set { if (value != m_IsValidBowel)
           { m_Bowel = ""; m_IsValidBowel = value; }}
  }

  [AttributeInfoPrimitiveAttribute("bowelVolume", "", "IsValidBowelVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int BowelVolume
  {
    get {
      if (!m_IsValidBowelVolume)
        throw new LtInvalidStateException("The Property bowelVolume is not valid. Set bowelVolumeValid = true");
      return m_BowelVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "BowelVolume", m_BowelVolume, value);
      // Any write, including 0, marks the whole-bowel volume present, and the only way back to
      // absent is through its flag.
      m_IsValidBowelVolume = true;
      m_BowelVolume = value;
      NotifyPropertyChanged("BowelVolume");}
  }

  public bool IsValidBowelVolume
  {
    get { return m_IsValidBowelVolume; }
    set { if (value != m_IsValidBowelVolume)
           { m_BowelVolume = 0; m_IsValidBowelVolume = value; }}
  }

  [AttributeInfoPrimitiveAttribute("bowelLowerLeft", "", "IsValidBowelLowerLeft",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string BowelLowerLeft
  {
    get {
      // The lower-left quadrant string is guarded like every other optional string, so test
      // IsValidBowelLowerLeft before reading.
      if (!m_IsValidBowelLowerLeft)
        throw new LtInvalidStateException("The Property bowelLowerLeft is not valid. Set bowelLowerLeftValid = true");
      return m_BowelLowerLeft; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "BowelLowerLeft", m_BowelLowerLeft, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidBowelLowerLeft = true;
      m_BowelLowerLeft = value;
      NotifyPropertyChanged("BowelLowerLeft");}
  }

  public bool IsValidBowelLowerLeft
  {
    get { return m_IsValidBowelLowerLeft; }
    // Changing this flag wipes the lower-left string to "" and records nothing with the undo
    // manager.
    set { if (value != m_IsValidBowelLowerLeft)
           { m_BowelLowerLeft = ""; m_IsValidBowelLowerLeft = value; }}
  }

  [AttributeInfoPrimitiveAttribute("bowelLowerLeftVolume", "", "IsValidBowelLowerLeftVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int BowelLowerLeftVolume
  {
    get {
      if (!m_IsValidBowelLowerLeftVolume)
        throw new LtInvalidStateException("The Property bowelLowerLeftVolume is not valid. Set bowelLowerLeftVolumeValid = true");
      return m_BowelLowerLeftVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "BowelLowerLeftVolume", m_BowelLowerLeftVolume, value);
      // The volume is present from the first write. Later writes replace the number, and each
      // produces one undo record and one notification.
      m_IsValidBowelLowerLeftVolume = true;
      m_BowelLowerLeftVolume = value;
      NotifyPropertyChanged("BowelLowerLeftVolume");}
  }

  public bool IsValidBowelLowerLeftVolume
  {
    get { return m_IsValidBowelLowerLeftVolume; }
    set { if (value != m_IsValidBowelLowerLeftVolume)
           { m_BowelLowerLeftVolume = 0; m_IsValidBowelLowerLeftVolume = value; }}
  }

  [AttributeInfoPrimitiveAttribute("bowelLowerRight", "", "IsValidBowelLowerRight",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string BowelLowerRight
  {
    get {
      // The lower-right quadrant string reads only while its flag is true. A value written earlier
      // is lost once the flag has been cleared.
      if (!m_IsValidBowelLowerRight)
        throw new LtInvalidStateException("The Property bowelLowerRight is not valid. Set bowelLowerRightValid = true");
      return m_BowelLowerRight; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "BowelLowerRight", m_BowelLowerRight, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidBowelLowerRight = true;
      m_BowelLowerRight = value;
      NotifyPropertyChanged("BowelLowerRight");}
  }

  public bool IsValidBowelLowerRight
  {
    get { return m_IsValidBowelLowerRight; }
    // As with the other flags, assigning the current value is ignored, and a real change empties
    // the slot.
    set { if (value != m_IsValidBowelLowerRight)
           { m_BowelLowerRight = ""; m_IsValidBowelLowerRight = value; }}
  }

  [AttributeInfoPrimitiveAttribute("bowelLowerRightVolume", "", "IsValidBowelLowerRightVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int BowelLowerRightVolume
  {
    get {
      if (!m_IsValidBowelLowerRightVolume)
        throw new LtInvalidStateException("The Property bowelLowerRightVolume is not valid. Set bowelLowerRightVolumeValid = true");
      return m_BowelLowerRightVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "BowelLowerRightVolume", m_BowelLowerRightVolume, value);
      // The lower-right volume takes any int, and its flag tells a stored 0 apart from an absent
      // value.
      m_IsValidBowelLowerRightVolume = true;
      m_BowelLowerRightVolume = value;
      NotifyPropertyChanged("BowelLowerRightVolume");}
  }

  public bool IsValidBowelLowerRightVolume
  {
    get { return m_IsValidBowelLowerRightVolume; }
    set { if (value != m_IsValidBowelLowerRightVolume)
           { m_BowelLowerRightVolume = 0; m_IsValidBowelLowerRightVolume = value; }}
  }

  [AttributeInfoPrimitiveAttribute("bowelUpperLeft", "", "IsValidBowelUpperLeft",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string BowelUpperLeft
  {
    get {
      // The upper-left quadrant string follows the common contract: the getter throws while
      // absent, and the setter marks it present.
      if (!m_IsValidBowelUpperLeft)
        throw new LtInvalidStateException("The Property bowelUpperLeft is not valid. Set bowelUpperLeftValid = true");
      return m_BowelUpperLeft; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "BowelUpperLeft", m_BowelUpperLeft, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidBowelUpperLeft = true;
      m_BowelUpperLeft = value;
      NotifyPropertyChanged("BowelUpperLeft");}
  }

  public bool IsValidBowelUpperLeft
  {
    get { return m_IsValidBowelUpperLeft; }
    // Clearing and then restoring this flag leaves the upper-left string readable as "", not as
    // the text it held before.
    set { if (value != m_IsValidBowelUpperLeft)
           { m_BowelUpperLeft = ""; m_IsValidBowelUpperLeft = value; }}
  }

  [AttributeInfoPrimitiveAttribute("bowelUpperLeftVolume", "", "IsValidBowelUpperLeftVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int BowelUpperLeftVolume
  {
    get {
      if (!m_IsValidBowelUpperLeftVolume)
        throw new LtInvalidStateException("The Property bowelUpperLeftVolume is not valid. Set bowelUpperLeftVolumeValid = true");
      return m_BowelUpperLeftVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "BowelUpperLeftVolume", m_BowelUpperLeftVolume, value);
      // The flag is set before the number is stored, and the notification is raised last, after
      // both steps.
      m_IsValidBowelUpperLeftVolume = true;
      m_BowelUpperLeftVolume = value;
      NotifyPropertyChanged("BowelUpperLeftVolume");}
  }

  public bool IsValidBowelUpperLeftVolume
  {
    get { return m_IsValidBowelUpperLeftVolume; }
    set { if (value != m_IsValidBowelUpperLeftVolume)
           { m_BowelUpperLeftVolume = 0; m_IsValidBowelUpperLeftVolume = value; }}
  }

  [AttributeInfoPrimitiveAttribute("bowelUpperRight", "", "IsValidBowelUpperRight",   Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public string BowelUpperRight
  {
    get {
      // The upper-right quadrant string is the final string slot, guarded exactly like the others.
      if (!m_IsValidBowelUpperRight)
        throw new LtInvalidStateException("The Property bowelUpperRight is not valid. Set bowelUpperRightValid = true");
      return m_BowelUpperRight; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "BowelUpperRight", m_BowelUpperRight, value);
      value = WhitespaceUtils.Preserve(value);
      m_IsValidBowelUpperRight = true;
      m_BowelUpperRight = value;
      NotifyPropertyChanged("BowelUpperRight");}
  }

  public bool IsValidBowelUpperRight
  {
    get { return m_IsValidBowelUpperRight; }
    // Flag changes here, like every IsValid setter in the class, raise no notification and leave
    // the undo history unchanged.
    set { if (value != m_IsValidBowelUpperRight)
           { m_BowelUpperRight = ""; m_IsValidBowelUpperRight = value; }}
  }

  [AttributeInfoPrimitiveAttribute("bowelUpperRightVolume", "", "IsValidBowelUpperRightVolume",   Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1 ,-1 , "", "", "", "", -1 ,-1, -1, null )]
  public int BowelUpperRightVolume
  {
    get {
      if (!m_IsValidBowelUpperRightVolume)
        throw new LtInvalidStateException("The Property bowelUpperRightVolume is not valid. Set bowelUpperRightVolumeValid = true");
      return m_BowelUpperRightVolume; }
    set {
      UndoManagerAccess.UndoManager.OnChanged(this, "BowelUpperRightVolume", m_BowelUpperRightVolume, value);
      // This is the last volume slot. A new slot added after it needs matching lines in Init,
      // Clone and a flag property to keep the pattern.
      m_IsValidBowelUpperRightVolume = true;
      m_BowelUpperRightVolume = value;
      NotifyPropertyChanged("BowelUpperRightVolume");}
  }

  public bool IsValidBowelUpperRightVolume
  {
    get { return m_IsValidBowelUpperRightVolume; }
    set { if (value != m_IsValidBowelUpperRightVolume)
           { m_BowelUpperRightVolume = 0; m_IsValidBowelUpperRightVolume = value; }}
  }

  /// <summary>
  /// Public counterpart of TargetNamespace. It returns the same literal, so both must be changed
  /// together with the class attribute.
  /// </summary>
  public override string Namespace
  {
    get {
      return  "http://www.zalrevel.com/Scenario" ;
    }
  }

  /// <summary>
  /// Returns the object itself, so it serves directly as its own XmlObjectBase without any wrapper.
  /// </summary>
  public override XmlObjectBase GetBase()
  {
    return this;
  }

}

}
