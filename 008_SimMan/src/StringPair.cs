/*
 * An immutable pair of strings set once in the constructor. ToString returns only First, so
 * wherever the pair is turned into text, Second does not appear.
 */
namespace SimMan
{
	public class StringPair
	{
        private string first;

        private string second;


        public string First
        {
            get
            {
                return first;
            }

        }

        
        public string Second
        {
            get
            {
                return second;
            }
        }


        public StringPair(string _first, string _second)
		{
            first = _first;
            second = _second;
        }


        public override string ToString()
        {
            return first;
        }
    }
}
