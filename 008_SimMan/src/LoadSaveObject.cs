/*
 * Declares a data holder with no behaviour: five public ArrayList collections, all created empty
 * with the object.
 */
namespace SimMan
{
    public class loadSaveObject
    {
        /// <summary>
        /// Because each list is initialized here, callers never meet null; ArrayList holds untyped
        /// objects, so readers must cast.
        /// </summary>
        public System.Collections.ArrayList filenames = new System.Collections.ArrayList();
        public System.Collections.ArrayList category = new System.Collections.ArrayList();
        public System.Collections.ArrayList displayNames = new System.Collections.ArrayList();
        public System.Collections.ArrayList timeInformation = new System.Collections.ArrayList();
        public System.Collections.ArrayList paths = new System.Collections.ArrayList();
    }
}
