/*
 * Reports every edition as including the drug, whatever number is passed.
 */
namespace UtilLib
{
		
    public class DrugConfiguration{
        public static bool getIsDrugInCurrentEdition(int edition){
            return true;
        }
    }
}
