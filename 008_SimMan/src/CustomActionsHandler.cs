using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SimMan{
	/// <summary>
	/// This class reads the custom actions from the actions folder and creates
	/// action structures of them. The structures are then acceccsed via methods.
	/// </summary>
	public class CustomActionsHandler {

		#region Member variables
		/// <summary>
		/// The single shared instance, created on the first call to get().
		/// </summary>
		private static CustomActionsHandler instance;

		public const string CUSTOM_ACTION_LIST = "ZalrevelCustomAction.customaction";

		/// <summary>
		/// Starts empty and is replaced by a new list on every loadActionList call.
		/// </summary>
		List<ActionStruct> customActions;

		#endregion

		#region Getters/setters and constructors
		/// <summary>
		/// Gets the CustomActionsHandler instance.
		/// </summary>
		/// <returns></returns>
		public static CustomActionsHandler get() {
			if (instance == null) {
				instance = new CustomActionsHandler();
			}
			return instance;
		}

		/// <summary>
		/// Constructor that creates an empty action list.
		/// </summary>
		private CustomActionsHandler(){ 
			customActions = new List<ActionStruct>();
		}

        /// <summary>
        /// Reads the custom action file and returns one action for each text node in it.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public List<ActionStruct> loadActionListFromFileName(string filename){
            ActionStruct tActionStruct = null;
            List<ActionStruct> tActionList = new List<ActionStruct>();
            // A missing file yields an empty list rather than an exception.
            if (!File.Exists(filename)) {
                return tActionList;
            }
            XmlTextReader tReader = new XmlTextReader(filename);
            // With no resolver, external DTDs and entities are not fetched while reading.
            tReader.XmlResolver = null;

            try {
                while (tReader.Read()) {
                    // Every text node becomes an action, whatever its element or nesting depth.
                    // Indentation arrives as whitespace nodes, so it is skipped. Text "Intubate"
                    // gives docParam "Intubate/main" and tag "Intubate/CustomAction".
                    if (tReader.NodeType == XmlNodeType.Text) {
                        tActionStruct = new ActionStruct();
                        tActionStruct.docParam = tReader.Value.ToString() + "/main";
                        tActionStruct.actionName = tReader.Value.ToString();
                        tActionStruct.tag = tActionStruct.actionName + "/CustomAction";
                        tActionStruct.autoEvent = "false";
                        tActionList.Add(tActionStruct);
                    }
                }
            } catch (Exception) {
                //OK to ignore bad files.
            }
            tReader.Close();
            return tActionList;

        }



        /// <summary>
		/// This method reads the custom action file from the actions directory.
		/// </summary>
		public void loadActionList(){
			string actionPath = CommonActionsHandler.get().GetDefaultActionsPath();
			string fileName = actionPath + Path.DirectorySeparatorChar + CUSTOM_ACTION_LIST;
            // Replacing the list means ActionStruct objects handed out earlier are no longer in
            // customActions.
            customActions = loadActionListFromFileName(fileName);
		}

		/// <summary>
		/// Returns the current custom action list
		/// </summary>
		/// <returns>The actions</returns>
		public List<ActionStruct> getCustomActionList() {
			//always reload actions in case of a new library file loaded.
			loadActionList();
			// Each call rereads the file and returns the new list.
			return customActions;
		}

        /// <summary>
        /// Returns an ActionStruct corresponding to the tag param
        /// The tag str is returned by for example the menu item click events
        /// </summary>
        /// <param name="tag">The tag to search for</param>
        /// <returns>The action</returns>
		public ActionStruct getCustomActionFromTag(string tag){
			// Searches the last loaded list without reloading it. The first matching tag wins, and
			// no match returns a fresh empty ActionStruct, never null.
			foreach (ActionStruct tAction in customActions){
				if (tAction.tag == tag ){
					return tAction;
				}
			}
			
			//if no event is found, return an empty instance
			return new ActionStruct();
		}	

		#endregion

	}
}
