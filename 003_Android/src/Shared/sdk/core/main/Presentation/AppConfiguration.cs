namespace Shared
{
    /// <summary>
    /// The app's configuration as the server delivered it; cleaned before each sign-in so that the next
    /// configuration call fills it afresh.
    /// </summary>
    public class AppConfiguration
    {
        private static AppConfiguration instance;

        public static AppConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AppConfiguration();
                }
                return instance;
            }
        }

        private AppConfiguration()
        {
        }

        public void CleanConfigurations()
        {
            SmartResolver.GetInstance<IApplicationLifecycleManager>()?.ClearAppConfiguration();
        }
    }
}
