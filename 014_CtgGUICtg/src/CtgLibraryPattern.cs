namespace CtgGUI.Ctg
{
    /// <summary>
    /// One pattern of the CTG library: its id, its pattern XML and where it came from.
    /// </summary>
    public class CtgLibraryPattern : CtgBase_VM
    {
        private string _id = "";
        private string _data = "";
        private string _source = "";

        public string Id
        {
            get { return _id; }
            set { _id = value; NotifyPropertyChanged(() => Id); }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; NotifyPropertyChanged(() => Data); }
        }

        public string Source
        {
            get { return _source; }
            set { _source = value; NotifyPropertyChanged(() => Source); }
        }
    }
}
