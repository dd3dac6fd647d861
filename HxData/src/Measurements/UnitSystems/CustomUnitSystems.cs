using System;
using System.IO;

namespace Measurements.UnitSystems
{
    /// <summary>
    /// A custom unit set kept in its own file (FileName) in the custom unit system folder
    /// (CustomUnitSystem.FilePath): one shared instance, read from that file when first used and
    /// written back there by Serialize().
    /// </summary>
    [Serializable]
    public abstract class StoredUnitSystem<T> : CustomUnitSystem where T : StoredUnitSystem<T>, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    T loaded = new T();
                    loaded.Deserialize();
                    instance = loaded;
                }
                return instance;
            }
        }

        private string PathOrDefault(string filePath)
        {
            return String.IsNullOrEmpty(filePath) ? Path.Combine(GetLocalFilePath(), FileName) : filePath;
        }

        public override void Serialize(string filePath)
        {
            Serialize<T>((T)this, PathOrDefault(filePath));
        }

        public override bool CanDeserialize(string filePath)
        {
            return CanDeserialize<T>(PathOrDefault(filePath));
        }

        public override void Deserialize(string filePath)
        {
            T temp = Deserialize<T>(PathOrDefault(filePath), (T)this);
            if (temp != null)
                UnitSystem.CopyTo(temp, this);
        }
    }

    /// <summary>
    /// The user's own units for input.
    /// </summary>
    [Serializable]
    public class CustomInputUnitSystem : StoredUnitSystem<CustomInputUnitSystem>
    {
    }

    /// <summary>
    /// The user's own units for reports and results.
    /// </summary>
    [Serializable]
    public class CustomOutputUnitSystem : StoredUnitSystem<CustomOutputUnitSystem>
    {
        protected override string FileName
        {
            get { return "CustomOutputUnitSystem.xml"; }
        }
    }
}
