namespace SimMan
{
    /// <summary>
    /// Converts one item's attribute string between the two formats and reports what changed
    /// through the properties below.
    /// </summary>
    public abstract class ItemConverter
     {
        protected string oldID = string.Empty;																								//Before conversation
        protected string description = string.Empty;
        protected ConverterNotificationObject.NotificationTypes notification = ConverterNotificationObject.NotificationTypes.NONE;

        public ItemConverter()
        { }
        /// <summary>
        /// This is the key: the name of the converter in string format. This value is returned via the getActionName() method 
        /// in any concrete subclass.
        /// </summary>
        public abstract string getClassName();

        /// <summary>
        /// Each call is expected to set oldID, description and notification; callers read them
        /// right after the call.
        /// </summary>
        public abstract string SimBaby_to_SimMan(string _attributeString, string _oldID);

        public abstract string SimMan_to_SimBaby(string _attributeString, string _oldID);

        public string IDBeforeConversion
        {
            get
            {
                return oldID;
            }
        }
        public string ConversionDescription
        {
            get
            {
                return description;
            }
        }
        /// <summary>
        /// NONE means nothing needs to be reported; any other value causes a log entry.
        /// </summary>
        public ConverterNotificationObject.NotificationTypes Notification
        {
            get
            {
                return notification;
            }
        }
    }
}
