using System;

namespace HxRemoting
{
    /// <summary>
    /// What the update service answers to UpdateAvailable and takes back in DownloadFile. It is
    /// Serializable so it passes by value.
    /// </summary>
    [Serializable]
    public class UpdateInfo
    {
    }
}
