using HandyToolkit;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace HandyProcess
{
    /// <summary>
    /// Settings kept as a JSON file. A save writes a temporary file and swaps it in, then copies the
    /// result to the backup folder (and once a week to a dated copy there). Loading a damaged file
    /// with fallback support takes the newest backup instead.
    /// </summary>
    public abstract class SettingsBase<T> where T : SettingsBase<T>, new()
    {
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            // Lists filled by initializers are replaced by the file's, not appended to.
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new StringEnumConverter() }
        };

        private readonly object saveLock = new object();

        public event Action<Exception> SettingsSaveFailed;

        [Browsable(false), JsonIgnore]
        public string BackupFolder { get; private set; }

        [Browsable(false), JsonIgnore]
        public bool CreateBackup { get; set; }

        [Browsable(false), JsonIgnore]
        public bool CreateWeeklyBackup { get; set; }

        /// <summary>
        /// A null path gives defaults. A missing file is created with defaults. A file that cannot be
        /// read gives the newest readable backup when fallbackSupport is set, else defaults.
        /// </summary>
        public static T Load(string filePath, string backupFolder = null, bool fallbackSupport = true)
        {
            T settings = null;
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                settings = Read(filePath);
                if (settings == null && fallbackSupport && Directory.Exists(backupFolder))
                {
                    settings = new DirectoryInfo(backupFolder)
                        .GetFiles(Path.GetFileNameWithoutExtension(filePath) + "*" + Path.GetExtension(filePath))
                        .OrderByDescending(f => f.LastWriteTimeUtc)
                        .Select(f => Read(f.FullName))
                        .FirstOrDefault(s => s != null);
                }
            }
            bool created = settings == null && !string.IsNullOrEmpty(filePath) && !File.Exists(filePath);
            settings = settings ?? new T();
            settings.BackupFolder = backupFolder;
            if (created)
            {
                settings.Save(filePath);
            }
            return settings;
        }

        private static T Read(string path)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(path, Encoding.UTF8), JsonSettings);
            }
            catch (Exception e)
            {
                DebugHelper.WriteException(e, "Exception");
                return null;
            }
        }

        /// <summary>Writes the file; a failure raises SettingsSaveFailed and returns false. A null path saves nothing.</summary>
        public bool Save(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            lock (saveLock)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
                    string tempPath = filePath + ".temp";
                    File.WriteAllText(tempPath, JsonConvert.SerializeObject(this, Formatting.Indented, JsonSettings));
                    if (File.Exists(filePath))
                    {
                        File.Replace(tempPath, filePath, null);
                    }
                    else
                    {
                        File.Move(tempPath, filePath);
                    }
                    if (!string.IsNullOrEmpty(BackupFolder) && (CreateBackup || CreateWeeklyBackup))
                    {
                        Directory.CreateDirectory(BackupFolder);
                        string name = Path.GetFileNameWithoutExtension(filePath);
                        string extension = Path.GetExtension(filePath);
                        if (CreateBackup)
                        {
                            File.Copy(filePath, Path.Combine(BackupFolder, name + extension), true);
                        }
                        // ISO week: the week and its year are those of the week's Thursday.
                        DateTime thursday = DateTime.Today.AddDays(3 - ((int)DateTime.Today.DayOfWeek + 6) % 7);
                        int week = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(thursday, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                        string weekly = Path.Combine(BackupFolder, string.Format("{0}-{1}-W{2:D2}{3}", name, thursday.Year, week, extension));
                        if (CreateWeeklyBackup && !File.Exists(weekly))
                        {
                            File.Copy(filePath, weekly);
                        }
                    }
                    return true;
                }
                catch (Exception e)
                {
                    DebugHelper.WriteException(e, "Exception");
                    SettingsSaveFailed?.Invoke(e);
                    return false;
                }
            }
        }

        public Task<bool> SaveAsync(string filePath) => Task.Run(() => Save(filePath));

        /// <summary>The settings as JSON in a stream positioned at its start.</summary>
        public MemoryStream SaveToMemoryStream(bool indented) =>
            new MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this, indented ? Formatting.Indented : Formatting.None, JsonSettings)));

        /// <summary>Sets each property that carries a DefaultValue attribute to that value.</summary>
        public void ApplyDefaultPropertyValues()
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
            {
                if (property.Attributes[typeof(DefaultValueAttribute)] is DefaultValueAttribute attribute)
                {
                    property.SetValue(this, attribute.Value);
                }
            }
        }
    }
}
