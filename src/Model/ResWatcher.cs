using UnityFS;

namespace Model
{
    /// <summary>
    /// Logs what goes wrong in the resource manager.
    /// </summary>
    public class ResWatcher : IResourceManagerListener
    {
        public void OnError(string message)
        {
            Log.Error("resource manager: " + message);
        }
    }
}
