using HandyProcess;
using HandyProcess.Models;
using ICRSystem.Models;
using System;
using System.IO;
using System.Windows.Forms;

namespace ICRSystem
{
    internal static class Program
    {
        /// <summary>The production database, open after Start.</summary>
        public static DBManager Manager { get; private set; }

        public static ParametersConfig Parameter { get; set; }

        public static ApplicationConfig Settings { get; set; }

        /// <summary>When set, settings are neither read from nor written to files.</summary>
        public static bool Sandbox { get; set; }

        /// <summary>Settings, backups, data and code packages live here.</summary>
        public static string PersonalFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ICRSystem");

        public static string DataFolder => Path.Combine(PersonalFolder, "Data");

        public static string DataFilePath => Path.Combine(DataFolder, "ICRData.db");

        public static string CodeFolder => Path.Combine(PersonalFolder, "Code");

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Start();
            Application.Run(new MainForm());
        }

        /// <summary>Loads the settings, opens the database and brings its tables up to date.</summary>
        public static void Start()
        {
            Directory.CreateDirectory(DataFolder);
            Directory.CreateDirectory(CodeFolder);
            SettingManager.LoadInitialSettings();
            Manager = new DBManager(DataFilePath);
            ProductionDatabaseMigrator.Sync(Manager);
            Manager.Instance.CodeFirst.SyncStructure(typeof(WorkOrder), typeof(DataPackage), typeof(PackageImportRecord));
            SqlitePerformanceIndexes.Ensure(Manager);
        }
    }
}
