// A small working replacement for EasyStorage, the XNA library that wrapped Xbox storage
// devices, which cannot be had for MonoGame. A PC has no device chooser: a save device is a
// folder under the user's data directory (one per player for PlayerSaveDevice), chosen on the
// component's next Update after PromptForDevice, and files are read and written for real.
// Removing a selected device's folder while the game runs is a disconnected device.
using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public enum Language
    {
        English
    }

    public static class EasyStorageSettings
    {
        /// <summary>
        /// The languages of the console's device chooser; a PC shows none.
        /// </summary>
        public static void SetSupportedLanguages(params Language[] languages)
        {
        }
    }

    public delegate void FileAction(Stream stream);

    public enum SaveDeviceEventResponse
    {
        Nothing,
        Prompt,
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public interface ISaveDevice
    {
        bool FileExists(string containerName, string fileName);
        void Delete(string containerName, string fileName);
        void Save(string containerName, string fileName, FileAction saveAction);
        void Load(string containerName, string fileName, FileAction loadAction);
    }

    public abstract class SaveDevice : IGameComponent, IUpdateable, ISaveDevice
    {
        private readonly string folder;
        private bool promptPending;
        private bool selected;

        public event EventHandler<EventArgs> DeviceSelected;
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
        public event EventHandler<EventArgs> EnabledChanged;
        public event EventHandler<EventArgs> UpdateOrderChanged;

        public bool Enabled
        {
            get { return true; }
        }

        public int UpdateOrder
        {
            get { return 0; }
        }

        protected SaveDevice(string deviceName)
        {
            string title = Assembly.GetEntryAssembly().GetName().Name;
            folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), title, deviceName);
        }

        public void Initialize()
        {
        }

        public void PromptForDevice()
        {
            promptPending = true;
        }

        public void Update(GameTime gameTime)
        {
            if (promptPending)
            {
                promptPending = false;
                Directory.CreateDirectory(folder);
                selected = true;
                if (DeviceSelected != null)
                {
                    DeviceSelected(this, EventArgs.Empty);
                }
            }
            else if (selected && !Directory.Exists(folder))
            {
                selected = false;
                if (DeviceDisconnected != null)
                {
                    DeviceDisconnected(this, new SaveDeviceEventArgs());
                }
            }
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(GetPath(containerName, fileName));
        }

        public void Delete(string containerName, string fileName)
        {
            File.Delete(GetPath(containerName, fileName));
        }

        public void Save(string containerName, string fileName, FileAction saveAction)
        {
            string path = GetPath(containerName, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Stream stream = File.Create(path))
            {
                saveAction(stream);
            }
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (Stream stream = File.OpenRead(GetPath(containerName, fileName)))
            {
                loadAction(stream);
            }
        }

        private string GetPath(string containerName, string fileName)
        {
            return Path.Combine(folder, containerName, fileName);
        }
    }

    /// <summary>
    /// The device that every player shares.
    /// </summary>
    public class SharedSaveDevice : SaveDevice
    {
        public SharedSaveDevice()
            : base("Shared")
        {
        }
    }

    /// <summary>
    /// One player's own device.
    /// </summary>
    public class PlayerSaveDevice : SaveDevice
    {
        public PlayerSaveDevice(PlayerIndex player)
            : base("Player" + ((int)player + 1))
        {
        }
    }
}
