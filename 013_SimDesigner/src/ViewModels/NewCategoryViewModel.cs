using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// View Model class for NewCategoryView
    /// </summary>
    public class NewCategoryViewModel : Screen, IEnterKey, IEscapeKey
    {
        ///<summary>
        /// Event handler delegate type
        ///</summary>
        ///<param name="sender">Event sender</param>
        ///<param name="category">Category event argument</param>
        public delegate void OkEventHandler(object sender, object category);
        ///<summary>
        ///OK event handler
        ///</summary>
        public event OkEventHandler OnOkEvent;

        ///<summary>
        /// Category Filter delegate type
        ///</summary>
        ///<param name="sender">Event sender</param>
        ///<param name="source">Sorce category</param>
        ///<returns>Sorted kategory</returns>
        public delegate IEnumerable<CategoryType> FilterHandler(object sender, IEnumerable<CategoryType> source);
        ///<summary>
        ///Category Filter event handler
        ///</summary>
        public event FilterHandler CategoryFilter;
        /// <summary>
        /// Default constructor
        /// </summary>
        public NewCategoryViewModel()
        {
        }

        /// <summary>
        /// Provide for pressing "return" to make a selection
        /// </summary>
        public void OnEnterKey()
        {
            this.Button_OK();
        }

        /// <summary>
        /// Provide for pressing "escape" to abort a window
        /// </summary>
        public void OnEscapeKey()
        {
            this.Close();
        }

        /// <summary>
        /// create new category or add selected event to existing category
        /// </summary>
        public void Button_OK()
        {
            // Without a subscriber nothing is returned, but the dialog still closes.
            if (OnOkEvent != null)
            {
                object category = null;
                // A chosen existing category takes priority over the typed name, so the handler
                // receives either a CategoryType or a string.
                if (CurrentNewCategory != null)
                    category = CurrentNewCategory;
                else
                    category = NewCategoryName;
                OnOkEvent(this, category);
            }
            this.Close();
        }

        /// <summary>
        /// Button cancel
        /// </summary>
        public void Close()
        {
            TryCloseAsync();
        }

        /// <summary>
        /// Provide a name for the context in which the operation was initiated
        /// e.g. Treatments, Sounds, etc.
        /// </summary>
        public string ContextName
        {
            get;
            set;
        }
        /// <summary>
        /// Select existing category
        /// </summary>
		public ICommand SelectCurrentNewCategoryCmd
        {
            get
            {
                return new DelegateCommand((object id) => SelectCurrentNewCategory(id));
            }
        }
        /// <summary>
        /// Select category chosen from the list
        /// </summary>
        /// <param name="item"></param>
        public void SelectCurrentNewCategory(object item)
        {
            if (item is CategoryType)
            {
                CurrentNewCategory = item;
                // Copies the chosen category's name into the edit box and refreshes it through
                // NewCategoryName.
                NewCategoryName = (CurrentNewCategory as CategoryType).DisplayName.PrimitiveValue;
                NotifyOfPropertyChange(() => NewCategoryName);
            }
        }

        /// <summary>
        /// New category name from the editbox
        /// </summary>
        public String NewCategoryName
        {
            get;
            set;
        }
        /// <summary>
        /// The selected category
        /// </summary>
        public Object CurrentNewCategory
        {
            get;
            set;
        }

        private IEnumerable<CategoryType> availableCategories;

        /// <summary>
        /// Provide an enumerable list of categories
        /// </summary>
        public IEnumerable<CategoryType> AvailableCategories
        {
            get
            {
                if (availableCategories == null)
                {
                    // Loaded and filtered only once, then cached; later library or filter changes
                    // are not picked up by this instance.
                    availableCategories = Globals.EventLibrary.GetCategoryList();
                    if (CategoryFilter != null)
                    {
                        // The filter may reorder or drop categories; only the first subscriber's
                        // result is kept when several are attached.
                        availableCategories = CategoryFilter(this, availableCategories);
                    }
                }
                return availableCategories;
            }
        }
    }
}
