/*
 * Extends Caliburn.Micro's Screen for the application's view models with localized window titles,
 * registration on the shared selection stack, an editing flag and remembered window size and
 * position.
 */
using Caliburn.Micro;
using System.Windows;

namespace SimDesigner.ViewModels
{
    public class ViewModelBase : Screen, ISelectable
    {
        private string displayNameEdit;
        private bool isEditingNow = false;

        /// <summary>
        /// Looked up lazily from the key "WindowTitle_&lt;type name&gt;_Edit"; setting null makes
        /// the next read look it up again.
        /// </summary>
        public virtual string DisplayNameEdit
        {
            get
            {
                if (displayNameEdit == null)
                {
                    displayNameEdit = Localization.Translate("WindowTitle_" + GetType().Name + "_Edit");
                }
                return displayNameEdit;
            }
            set
            {
                if (value != displayNameEdit)
                {
                    displayNameEdit = value;
                    NotifyOfPropertyChange(() => DisplayNameEdit);
                }
            }
        }

        /// <summary>
        /// Screen's default display name is the type's full name. While it still is, the title is
        /// replaced by the translation of "WindowTitle_&lt;type name&gt;", so a name set explicitly
        /// wins.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (base.DisplayName == GetType().FullName)
                {
                    base.DisplayName = Localization.Translate("WindowTitle_" + GetType().Name);
                }

                return base.DisplayName;
            }
            set
            {
                base.DisplayName = value;
            }
        }

        /// <summary>
        /// Children are pushed as inner entries and all others as outer entries of the shared
        /// selection stack.
        /// </summary>
        public void Select(bool isChild)
        {
            if (isChild)
            {
                Globals.SelectionStack.AddInner(this);
            }
            else
            {
                Globals.SelectionStack.AddOuter(this);
            }
        }

        public bool IsEditingNow
        {
            get { return isEditingNow; }
            set
            {
                if (isEditingNow != value)
                {
                    isEditingNow = value;
                    NotifyOfPropertyChange(() => IsEditingNow);
                }
            }
        }

        public Size LastWindowSize { get; set; }

        public Point LastWindowPosition { get; set; }
    }
}
