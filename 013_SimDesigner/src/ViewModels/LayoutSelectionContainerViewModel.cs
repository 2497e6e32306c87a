/*
 * Exposes the layout methods for a selection popup and tracks the one chosen. Every read of the
 * list calls Tools.GetNames over LayoutMethodEnum again. Setting the selection raises change
 * notification even when the value is unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using System.Xml.Serialization;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// View model for the layout method selection popup.
	/// </summary>
	public class LayoutSelectionContainerViewModel : ViewModelBase
	{
		private LayoutMethodEnum methodEnum;

		public LayoutMethodEnum SelectedMethodItem
		{
			get { return methodEnum; }
			set
			{
				methodEnum = value;
				NotifyOfPropertyChange(() => SelectedMethodItem);
			}
		}

		#region Properties

		public List<LayoutMethodEnum> MethodItems
		{
			get
			{
				return Tools.GetNames<LayoutMethodEnum>();
			}
		} 

		#endregion

	}
}
