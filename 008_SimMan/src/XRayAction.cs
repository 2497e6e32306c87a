namespace SimMan
{
	/// <summary>
	/// The media dialog opened from the X-ray tool: the same dialog as MediaAction, starting on
	/// the radiology page, under the X-ray name. Saved X-ray frames load back as MediaAction.
	/// </summary>
	public class XRayAction : MediaAction
	{
		public XRayAction()
			: base(ScenEdit.Get())
		{
			this.Name = "XRayAction";
		}
	}
}
