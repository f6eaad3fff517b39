// Stand-in for Microsoft.Xna.Framework.Storage, the console's storage device, which MonoGame does
// not serve. It holds only the members the game calls. A device is a folder on disk: each container
// is a folder under the root, which is the GAME_STORAGE_ROOT environment variable when it is set.
// The asynchronous calls finish at once.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        private string m_root;

        private StorageDevice(string root)
        {
            m_root = root;
            Directory.CreateDirectory(m_root);
        }

        /// <summary>
        /// There is one device, so the selector chooses it without asking.
        /// </summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            string root = Environment.GetEnvironmentVariable("GAME_STORAGE_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SavedGames");
            }
            return new CompletedResult(new StorageDevice(root), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public bool IsConnected
        {
            get { return Directory.Exists(m_root); }
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return new CompletedResult(new StorageContainer(Path.Combine(m_root, displayName)), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }

        private class CompletedResult : IAsyncResult
        {
            public object Value;
            private object m_state;
            private ManualResetEvent m_done = new ManualResetEvent(true);

            public CompletedResult(object value, AsyncCallback callback, object state)
            {
                Value = value;
                m_state = state;
                if (callback != null)
                {
                    callback(this);
                }
            }

            public object AsyncState { get { return m_state; } }
            public WaitHandle AsyncWaitHandle { get { return m_done; } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public class StorageContainer : IDisposable
    {
        private string m_folder;

        internal StorageContainer(string folder)
        {
            m_folder = folder;
            Directory.CreateDirectory(m_folder);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(m_folder, file));
        }

        /// <summary>
        /// A missing file opened with FileMode.Open throws FileNotFoundException.
        /// </summary>
        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(m_folder, file), fileMode);
        }

        public void Dispose()
        {
        }
    }
}
