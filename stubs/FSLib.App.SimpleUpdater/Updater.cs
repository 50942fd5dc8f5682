// Stands in for FSLib.App.SimpleUpdater: reads the update-info file and reports whether a newer version exists; installs nothing.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace FSLib.App.SimpleUpdater
{
    /// <summary>
    /// Only the first AppVersion element of the update-info document is read, over HTTP(S), from a
    /// file: URI or from a plain path, and it is compared with the entry assembly's version; the
    /// rest of the document is ignored.
    /// </summary>
    public class UpdateInfo
    {
        public string AppVersion { get; set; }
    }

    public class UpdateContext
    {
        /// <summary>Where the update-info file is read from: the URL template with {0} replaced by its name.</summary>
        public string UpdateInfoFileUrl { get; internal set; }

        public Version CurrentVersion { get; internal set; }

        public UpdateInfo UpdateInfo { get; internal set; }

        public Exception Exception { get; internal set; }
    }

    public class Updater
    {
        private static readonly object Gate = new object();

        public static Updater Instance { get; private set; }

        public UpdateContext Context { get; }

        public event EventHandler UpdateError;
        public event EventHandler NoUpdatesFound;
        public event EventHandler UpdatesAvailable;
#pragma warning disable CS0067 // Raised only by an install, which this stand-in never runs.
        public event EventHandler InstallUpdates;
        public event EventHandler UpdateFinished;
#pragma warning restore CS0067

        private Updater(string templateUrl, string xmlFileName)
        {
            Version version = (Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()).GetName().Version;
            Context = new UpdateContext { UpdateInfoFileUrl = string.Format(templateUrl, xmlFileName), CurrentVersion = version };
        }

        /// <summary>Creates the one updater of the process; a second call throws.</summary>
        public static Updater CreateUpdaterInstance(string templateUrl, string xmlFileName)
        {
            lock (Gate)
            {
                if (Instance != null) throw new InvalidOperationException("Updater instance already created.");
                return Instance = new Updater(templateUrl, xmlFileName);
            }
        }

        /// <summary>Checks on a worker thread and raises NoUpdatesFound, UpdatesAvailable or UpdateError.</summary>
        public void BeginCheckUpdateInProcess() => Task.Run(() => CheckUpdate());

        private void CheckUpdate()
        {
            EventHandler result;
            try
            {
                string url = Context.UpdateInfoFileUrl;
                string xml;
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (var client = new WebClient())
                        xml = client.DownloadString(url);
                }
                else
                {
                    xml = File.ReadAllText(url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url);
                }
                XElement version = XDocument.Parse(xml).Descendants().FirstOrDefault(e => e.Name.LocalName == "AppVersion")
                    ?? throw new InvalidDataException("AppVersion not found in " + url);
                Context.UpdateInfo = new UpdateInfo { AppVersion = version.Value.Trim() };
                result = new Version(Context.UpdateInfo.AppVersion) > Context.CurrentVersion ? UpdatesAvailable : NoUpdatesFound;
            }
            catch (Exception e)
            {
                Context.Exception = e;
                result = UpdateError;
            }
            result?.Invoke(this, EventArgs.Empty);
        }
    }
}
