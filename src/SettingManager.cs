/*
 * Loads, saves, resets, exports and imports two JSON configuration objects that live on Program,
 * and zips timestamped copies of the data file into a backup folder. Both configs go through
 * SettingsBase.Load with the shared backup folder and get backup flags switched on. Their save
 * failures all go to one handler that shows at most three dialogs per process. In sandbox mode
 * both config paths are null, and that null is what Load, Save and SaveAsync receive. Export
 * dereferences both objects with the null-forgiving operator, so a load must come first.
 */
namespace ICRSystem;

using FSLib.App.SimpleUpdater;
using HandyModule;
using HandyProcess;
using ICRSystem.Properties;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

internal static class SettingManager
{
    private const string ApplicationConfigFileName = "ApplicationConfig.json";
    private const string ParametersConfigFileName = "ParametersConfig.json";
    /// <summary>
    /// Once this many failure dialogs have appeared, later save failures are ignored for the rest
    /// of the process.
    /// </summary>
    private const int SettingsSaveFailWarningLimit = 3;

    /// <summary>
    /// Created unsignaled; the background task in LoadInitialSettings sets both, and this class
    /// never resets them.
    /// </summary>
    private static readonly ManualResetEvent settingsResetEvent = new(false);
    private static readonly ManualResetEvent parameterResetEvent = new(false);

    /// <summary>
    /// Returns null in sandbox mode; ResetSettings then sees File.Exists(null) as false and deletes
    /// nothing.
    /// </summary>
    private static string? ApplicationConfigFilePath
    {
        get
        {
            if (Program.Sandbox)
            {
                return null;
            }
            return Path.Combine(Program.PersonalFolder, SettingManager.ApplicationConfigFileName);
        }
    }
    private static string? ParametersConfigFilePath
    {
        get
        {
            if (Program.Sandbox)
            {
                return null;
            }
            return Path.Combine(Program.PersonalFolder, SettingManager.ParametersConfigFileName);
        }
    }
    /// <summary>
    /// Unlike the config paths, this is not sandbox-gated, so loads and Backup still use
    /// PersonalFolder in sandbox mode.
    /// </summary>
    public static string BackupFolder
    {
        get => Path.Combine(Program.PersonalFolder, "Backup");
    }
    /// <summary>
    /// Forwards to Program so the rest of the application works on the same instance this class
    /// loads and saves.
    /// </summary>
    private static ApplicationConfig? Settings
    {
        get => Program.Settings;
        set => Program.Settings = value;
    }
    private static ParametersConfig? Parameter
    {
        get => Program.Parameter;
        set => Program.Parameter = value;
    }
    /// <summary>
    /// Shared by both configs, so failures add up across them: two application failures and one
    /// parameter failure reach the limit of 3.
    /// </summary>
    private static int settingsSaveFailWarningCount = 0;

    /// <summary>
    /// Loads both configs synchronously, then, on a pool thread, signals the two events and builds
    /// an updater from Settings.CheckUpdateURL. It attaches handlers that show tips for error,
    /// no-update and update-available, and log install and finish.
    /// </summary>
    public static void LoadInitialSettings()
    {
        LoadApplicationConfig();
        LoadParametersConfig();

        // Fire-and-forget: an exception inside the task, such as a null CheckUpdateURL, never
        // reaches the caller.
        _ = Task.Run(() =>
        {
            settingsResetEvent.Set();
            parameterResetEvent.Set();

            Updater updater = Updater.CreateUpdaterInstance(Settings!.CheckUpdateURL!, "update_c.xml");
            updater.UpdateError += (s, args) =>
            {
                MessageBoxTips.ShowTips("更新发生了错误：" + updater.Context!.Exception!.Message);
                DebugHelper.WriteLine("An error occurred while updating." + updater.Context!.Exception!.Message);
            };
            updater.NoUpdatesFound += (s, args) =>
            {
                MessageBoxTips.ShowTips("没有新版本！");
                DebugHelper.WriteLine("No updates found");
            };
            updater.UpdatesAvailable += (s, args) =>
            {
                MessageBoxTips.ShowTips("发现了新版本：" + updater.Context!.UpdateInfo!.AppVersion);
                DebugHelper.WriteLine("Updates Available.");
            };
            updater.InstallUpdates += (s, args) =>
            {
                DebugHelper.WriteLine("Installing updates");
            };
            updater.UpdateFinished += (s, args) =>
            {
                DebugHelper.WriteLine("Update completed");
            };
        });
    }

    /// <summary>
    /// Each call replaces Program.Settings with a new instance and subscribes the handler on that
    /// instance only.
    /// </summary>
    public static void LoadApplicationConfig(bool fallbackSupport = false)
    {
        Settings = SettingsBase<ApplicationConfig>.Load(ApplicationConfigFilePath, BackupFolder, fallbackSupport);
        Settings.CreateBackup = true;
        Settings.CreateWeeklyBackup = true;
        Settings.SettingsSaveFailed += Settings_SettingsSaveFailed;
    }
    public static void LoadParametersConfig(bool fallbackSupport = false)
    {
        Parameter = SettingsBase<ParametersConfig>.Load(ParametersConfigFilePath, BackupFolder, fallbackSupport);
        Parameter.CreateBackup = true;
        Parameter.CreateWeeklyBackup = true;
        Parameter.SettingsSaveFailed += Settings_SettingsSaveFailed;
    }

    /// <summary>
    /// Access-denied and file-not-found errors get a resource text about antivirus or Controlled
    /// Folder Access; any other error shows its own message. The count rises only after a dialog:
    /// 0, 1 and 2 each show one, and at 3 the method returns early.
    /// </summary>
    private static void Settings_SettingsSaveFailed(Exception e)
    {
        if (settingsSaveFailWarningCount == SettingsSaveFailWarningLimit)
        {
            return;
        }

        string errorMessage;
        if (e is UnauthorizedAccessException or FileNotFoundException)
        {
            errorMessage = Resources.YourAntiVirusSoftwareOrTheControlledFolderAccessFeatureInWindows10CouldBeBlockingSystem;
        }
        else
        {
            errorMessage = e.Message;
        }

        MessageBoxTips.Show(errorMessage, Resources.FailedToSaveSettings, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        settingsSaveFailWarningCount++;
    }
    public static void LoadAllSettings()
    {
        LoadApplicationConfig();
        LoadParametersConfig();
    }
    /// <summary>
    /// Writes both synchronously, skipping whichever config has not been loaded.
    /// </summary>
    public static void SaveAllSettings()
    {
        Settings?.Save(ApplicationConfigFilePath);
        Parameter?.Save(ParametersConfigFilePath);
    }
    /// <summary>
    /// The task from SaveAsync is discarded, so callers cannot await or observe the save.
    /// </summary>
    public static void SaveApplicationConfigAsync()
    {
        Settings?.SaveAsync(ApplicationConfigFilePath);
    }
    public static void SaveParametersConfigAsync()
    {
        Parameter?.SaveAsync(ParametersConfigFilePath);
    }
    public static void SaveAllSettingsAsync()
    {
        SaveApplicationConfigAsync();
        SaveParametersConfigAsync();
    }
    /// <summary>
    /// Each file is deleted before its reload, so Load no longer finds the old file on disk.
    /// </summary>
    public static void ResetSettings()
    {
        if (File.Exists(ApplicationConfigFilePath))
        {
            File.Delete(ApplicationConfigFilePath!);
        }
        LoadApplicationConfig();
        if (File.Exists(ParametersConfigFilePath))
        {
            File.Delete(ParametersConfigFilePath!);
        }
        LoadParametersConfig();
    }

    /// <summary>
    /// With settings false the entry list stays empty and Compress is still called with it. The
    /// memory streams are disposed in finally, after compression, whether it succeeded or threw.
    /// Failures are logged and shown with the full exception text, and the method returns false.
    /// </summary>
    public static bool Export(string archivePath, bool settings)
    {
        MemoryStream? applicationSettingsStream = null;
        MemoryStream? parametersSettingsStream = null;

        try
        {
            List<ZipEntryInfo> entries = [];
            if (settings)
            {
                applicationSettingsStream = Settings!.SaveToMemoryStream(false);
                entries.Add(new ZipEntryInfo(applicationSettingsStream, ApplicationConfigFileName));

                parametersSettingsStream = Parameter!.SaveToMemoryStream(false);
                entries.Add(new ZipEntryInfo(parametersSettingsStream, ParametersConfigFileName));
            }

            ZipManager.Compress(archivePath, entries, CompressionLevel.Optimal);
            return true;
        }
        catch (Exception e)
        {
            DebugHelper.WriteException(e, "Exception");
            _ = MessageBoxTips.Show("Error while exporting backup:\r\n" + e, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
            applicationSettingsStream?.Dispose();
            parametersSettingsStream?.Dispose();
        }
        return false;
    }
    public static bool Import(string archivePath)
    {
        try
        {
            // Overwrites files in PersonalFolder, but only for entries with a json or xml
            // extension. The in-memory configs are not reloaded here, so they stay as they were
            // until a load method runs.
            _ = ZipManager.Extract(archivePath, Program.PersonalFolder, true,
                entry => Helpers.CheckExtension(entry.Name, new string[] { "json", "xml" }));
            return true;
        }
        catch (Exception e)
        {
            DebugHelper.WriteException(e, "Exception");
            _ = MessageBoxTips.Show("Error while importing backup:\r\n" + e, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        return false;
    }

    /// <summary>
    /// 备份数据库文件
    /// </summary>
    public static void Backup(string name = "ICRData")
    {
        try
        {
            DebugHelper.WriteLine("开始备份本地数据库文件." + name);

            // The backup name is the given name plus a local timestamp at second resolution, so two backups in the
            // same second share one name.
            string backupName = string.Format("{0}-{1:yyyyMMddHHmmss}", name, DateTime.Now);
            // The database is copied to the temp folder first, with overwrite, so compression
            // reads the copy rather than the data file itself.
            string tempFilePath = Path.Combine(Path.GetTempPath(), backupName + ".db");
            File.Copy(Program.DataFilePath, tempFilePath, true);

            if (!Directory.Exists(BackupFolder))
            {
                _ = Directory.CreateDirectory(BackupFolder);
            }
            string backupFilePath = Path.Combine(BackupFolder, backupName + ".zip");
            DebugHelper.WriteLine("压缩备份文件：" + backupFilePath);
            ZipManager.Compress(backupFilePath, new List<ZipEntryInfo> { new ZipEntryInfo(tempFilePath, null) }, CompressionLevel.Optimal);
            // Reached only when compression succeeds; if it throws, control jumps to the catch and
            // the temp copy is left behind.
            if (File.Exists(tempFilePath))
            {
                File.Delete(tempFilePath);
            }
            DebugHelper.WriteLine("本地数据库文件备份完成.");
        }
        catch (Exception ex)
        {
            // Logs the class's full name and the current method name from the stack frame, plus
            // the exception text. The exception is swallowed, so the caller gets no sign of
            // failure.
            DebugHelper.WriteException(($"Position {MethodBase.GetCurrentMethod().ReflectedType.FullName}.{new StackTrace().GetFrame(0).GetMethod().Name}" + "  " + ex.ToString()), ex.GetType().ToString());
        }
    }
}
