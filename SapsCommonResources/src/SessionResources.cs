namespace SapsCommonResources
{
    /// <summary>
    /// The resources of one application session. There is one instance per process, so every view
    /// model that hands it to its view binds to the same object.
    /// </summary>
    public class SessionResources
    {
        private static readonly SessionResources instance = new SessionResources();

        private SessionResources()
        {
        }

        public static SessionResources Get()
        {
            return instance;
        }
    }
}
