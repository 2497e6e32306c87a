using SapsCommonResources;

namespace SimMan{
	/// <summary>
	/// Summary description for ActionStruct.
	/// </summary>
	public class ActionStruct{

		/// <summary>
		/// Stores the 4 action info elements
		/// </summary>
		public string actionName = "";
		/// <summary>
		/// New actions start with abcCategory "!" and one23Category "T", so hasActionCategory is
		/// already true for both on a fresh instance. Only a setter or clearOthers empties them.
		/// </summary>
		public string abcCategory = "!";
		public string one23Category = "T";
		public string userCategory = "";

		/// <summary>
		/// Order ids for the different categories
		/// </summary>
		public int abcOrderId = 0;
		public int one23OrderId = 0;
		public int userOrderId = 0;

		public string docParam = "";

		public string tag = "";

		public string route = "";

		public string toggleEvent = "";

		public string autoEvent = "";

		/// <summary>
		/// The unified action name; only used when initially reading themostrecentmotherlode v2.0 files
		/// </summary>
		public string unifiedName = "";

		/// <summary>
		/// These are the only categoryType keys the accessors recognize. Any other string sets
		/// nothing, getActionCategoryName returns "" and hasActionCategory returns false.
		/// </summary>
		private string[] actionType = {"ABCAction", "One23Action", "UserAction"};

		/// <summary>
		/// Creates an empty action
		/// </summary>
		public ActionStruct(){}

		/// <summary>
		/// Returns the action name
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			// List boxes display items through ToString, so they show the translated name while
			// the raw actionName is what gets matched and saved.
			return Translator.gettextTranslate( actionName, false );
		}

		/// <summary>
		/// Copies an ActionStruct element to a new element
		/// </summary>
		public ActionStruct Clone() {
			// unifiedName is not copied, so a clone always has it as "".
			return new ActionStruct() {
																  actionName = this.actionName,
																  abcCategory = this.abcCategory,
																  abcOrderId = this.abcOrderId,
																  one23Category = this.one23Category,
																  one23OrderId = this.one23OrderId,
																  userCategory = this.userCategory,
																  userOrderId = this.userOrderId,
																  docParam = this.docParam,
																  tag = this.tag,
																  route = this.route,
																  toggleEvent = this.toggleEvent,
																  autoEvent = this.autoEvent
			                                                  };
		}


		/// <summary>
		/// Sets the action category to category name
		/// </summary>
		/// <param name="categoryName"></param>
		/// <param name="categoryType"></param>
		public void setActionCategoryName(string categoryName, string categoryType){
			setActionCategoryName(categoryName, categoryType, false);
		}

		/// <summary>
		/// Sets the action category to category name
		/// </summary>
		/// <param name="categoryName"></param>
		/// <param name="categoryType"></param>
		/// <param name="clearOthers"></param>
		public void setActionCategoryName(string categoryName, string categoryType, bool clearOthers){
			// With clearOthers set, only the matching category keeps a value. With an unknown
			// categoryType, all three categories end up empty.
			if (clearOthers){
				abcCategory = "";
				one23Category = "";
				userCategory = "";
			}
			if (categoryType == actionType[0]){
				abcCategory = categoryName;
			}
			if (categoryType == actionType[1]){
				one23Category = categoryName;
			}
			if (categoryType == actionType[2]){
				userCategory = categoryName;
			}
		}

		/// <summary>
		/// Gets the action category name from the param categoryType
		/// </summary>
		/// <param name="categoryType"></param>
		/// <returns></returns>
		public string getActionCategoryName(string categoryType){
			if (categoryType == actionType[0]){
				return abcCategory;
			}
			if (categoryType == actionType[1]){
				return one23Category;
			}
			if (categoryType == actionType[2]){
				return userCategory;
			}
			return "";
		}

		/// <summary>
		/// Returns true if the category of the param categoryType is not an empty string
		/// </summary>
		/// <param name="categoryType"></param>
		/// <returns></returns>
		public bool hasActionCategory(string categoryType){
			// An empty string counts as no category.
			if (categoryType == actionType[0] && abcCategory != ""){
				return true;
			}
			if (categoryType == actionType[1] && one23Category != ""){
				return true;
			}
			if (categoryType == actionType[2] && userCategory != ""){
				return true;
			}
			return false;
		}

	}
}
