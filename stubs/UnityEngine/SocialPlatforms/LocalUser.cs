// Stand-in for Unity's UnityEngine.SocialPlatforms user API (plain C# replacement, not Unity; no sign-in service).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        Texture2D image { get; }
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    /// <summary>The player on this machine: signing in succeeds when the network is reachable and names them after the OS account.</summary>
    internal class LocalUser : ILocalUser
    {
        private bool m_Authenticated;
        private Texture2D m_Image;

        public string userName
        {
            get { return m_Authenticated ? Environment.UserName : string.Empty; }
        }

        /// <summary>A blank avatar placeholder.</summary>
        public Texture2D image
        {
            get { return m_Authenticated ? (m_Image ?? (m_Image = new Texture2D(64, 64))) : null; }
        }

        public bool authenticated
        {
            get { return m_Authenticated; }
        }

        public void Authenticate(Action<bool> callback)
        {
            m_Authenticated = UnityHost.Online;
            Debug.Log(m_Authenticated ? "Social: local user " + userName + " signed in" : "Social: sign-in failed, network not reachable");
            callback?.Invoke(m_Authenticated);
        }
    }
}
