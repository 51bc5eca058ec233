namespace Shared
{
    public class DummyAppUnload : IAppUnloader
    {
        public void Unload()
        {
            // Not supported on android
        }
    }
}
