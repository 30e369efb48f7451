/*
 * Checks a local folder or a web address for a newer version of the application and, on request,
 * downloads its patch archive, stops the running application, unpacks the archive over the program
 * folder and starts the program again. The constructor starts GetUpdateFileAsync on a background
 * task, which reads list.json and passes it to CheckUpdates; CheckUpdates compares the list's
 * Version with the saved CurrentVersion, fills WhatsNew and enables the button. The Update command
 * then runs StartCopy, which first downloads every file in fList and, only if all downloads
 * succeed, kills the application and extracts each archive. BackGroundComplete reports the outcome
 * on the UI thread, saves the new version and relaunches the program. The window sees progress
 * only through the notifying properties, and the haveErrors flag carries failures from StartCopy
 * into BackGroundComplete.
 */
using CommonClasses;
using GlobalUpdater.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using FluentFTP;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace GlobalUpdater.ViewModels
{
    /// <summary>
    /// Most status and progress properties are set from background tasks, while the WhatsNew
    /// collection and the completion steps go through the stored dispatcher.
    /// </summary>
    internal class MainAppCore : INotifyPropertyChanged
    {
        private String comList;
        public string ComList
        {
            get { return comList; }
            set
            {
                comList = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ComList)));
            }
        }
        private ObservableCollection<WhatsNewLine> whatsNew;
        public ObservableCollection<WhatsNewLine> WhatsNew
        {
            get { return whatsNew; }
            set
            {
                whatsNew = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(WhatsNew)));
            }
        }

        private string firstStatusBar;
        public string FirstStatusBar
        {
            get { return firstStatusBar; }
            set
            {
                firstStatusBar = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FirstStatusBar)));
            }
        }

        private int firstProgress;
        public int FirstProgress
        {
            get { return firstProgress; }
            set
            {
                firstProgress = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FirstProgress)));
            }
        }

        /// <summary>
        /// Total steps for the second bar: two per file, one for its download and one for its
        /// extraction, which SecondProgress counts up to.
        /// </summary>
        private int secondMaxProgress;
        public int SecondMaxProgress
        {
            get { return secondMaxProgress; }
            set
            {
                secondMaxProgress = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SecondMaxProgress)));
            }
        }

        private int secondProgress;
        public int SecondProgress
        {
            get { return secondProgress; }
            set
            {
                secondProgress = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SecondProgress)));
            }
        }

        private bool isIndeterminate;
        public bool IsIndeterminate
        {
            get { return isIndeterminate; }
            set
            {
                isIndeterminate = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsIndeterminate)));
            }
        }

        private bool mainButtonEnabled;
        public bool MainButtonEnabled
        {
            get { return mainButtonEnabled; }
            set
            {
                mainButtonEnabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MainButtonEnabled)));
            }
        }

        //MainButtonClick
        private RelayCommand update;
        /// <summary>
        /// The command is created on first access and reused; its body hands StartCopy to the
        /// thread pool so the window keeps responding during the copy.
        /// </summary>
        public RelayCommand Update
        {
            get
            {
                return update ?? (update = new RelayCommand((obj) =>
                {
                    // One update at a time: the button stays off while the copy runs.
                    MainButtonEnabled = false;
                    Task.Run(StartCopy);
                }));
            }
        }
        /// <summary>
        /// Reset at the start of StartCopy, set by any failed download or extraction, and read by
        /// BackGroundComplete to decide whether to save the version and shut down.
        /// </summary>
        bool haveErrors = false;

        /// <summary>
        /// Copied from settings in the constructor; in HTTP mode list.json is appended with no
        /// separator, so the setting must end with a slash.
        /// </summary>
        string RemotePath;
        dynamic UpdatesProperties;
        /// <summary>
        /// Rebuilt by each CheckUpdates call; it holds the single patch archive when a newer
        /// version exists and stays empty otherwise.
        /// </summary>
        List<FilesForUpdate> fList;
        /// <summary>
        /// Written to settings only after an update finishes without errors.
        /// </summary>
        string NewVersion;

        Dispatcher dispatcher;
        Progress<double> progress = new Progress<double>(iProgress => {});
        /// <summary>
        /// Folder of the running assembly: downloads are saved here, archives are unpacked here and
        /// ExeForLaunch is started from here.
        /// </summary>
        string LocalPath;
        /// <summary>
        /// The dispatcher must belong to the UI thread, since the WhatsNew collection and the
        /// completion steps run through it.
        /// </summary>
        public MainAppCore(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
            FirstStatusBar = "Поиск обновлений...";
            MainButtonEnabled = false;
            IsIndeterminate = true;
            RemotePath = Properties.Settings.Default.RemotePath;
            var exePath = Assembly.GetExecutingAssembly().Location;
            LocalPath = Path.GetDirectoryName(Path.GetFullPath(exePath));
            // Not awaited; GetUpdateFileAsync catches its own errors and reports them in the
            // status bar.
            Task.Run(GetUpdateFileAsync);
        }

        private async Task GetUpdateFileAsync()
        {
            string fileContent;
            try
            {
                // Mode 0 reads the list directly from RemotePath as a file path; any other value
                // downloads it over HTTP.
                if (Properties.Settings.Default.TypeOFDownload == 0)
                {
                    // Line breaks are turned into spaces before the text is parsed as JSON.
                    fileContent = File.ReadAllText(RemotePath + "/list.json", Encoding.UTF8).Replace("\n", " ");
                    CheckUpdates(fileContent);
                }
                else
                {
                    // The list is saved as list.j in the current working directory, not LocalPath,
                    // and deleted once CheckUpdates returns.
                    await CopyFileHTTPAsync(RemotePath + "list.json", "list.j");
                    fileContent = File.ReadAllText("list.j", Encoding.UTF8).Replace("\n", " ");
                    CheckUpdates(fileContent);
                    File.Delete("list.j");
                }
            }
            catch (Exception ex)
            {
                // A missing or unreadable list ends the search instead of leaving it spinning.
                Logger.Log(@"[ОШИБКА ОБНОВЛЕНИЯ] " + ex.Message);
                FirstStatusBar = "Не удалось проверить обновления. Подробности в лог файле.";
                IsIndeterminate = false;
            }
        }

        private void CheckUpdates(string fileContent)
        {
            // The list is read dynamically and must be a JSON object with a Version string, a
            // Patch file name and a WhatsNew array of strings.
            UpdatesProperties = JObject.Parse(fileContent);
            fList = new List<FilesForUpdate>();
            NewVersion = (string)UpdatesProperties.Version;
            // Version.Parse throws on a malformed string, and these lines sit outside the local
            // try, so such an error reaches the catch in GetUpdateFileAsync. Example: a saved
            // "0.0" and a listed "1.2" give 1.2 > 0.0, so the update is offered; an equal or lower
            // version takes the else branch.
            Version currentV = Version.Parse(Properties.Settings.Default.CurrentVersion);
            Version newV = Version.Parse(this.NewVersion);
            try
            {
                if (newV > currentV)
                {
                    // Only RealName is used later, combined with RemotePath for the download and
                    // with LocalPath for the saved archive.
                    fList.Add(new FilesForUpdate { RealName = (string)UpdatesProperties.Patch, Path = "" });
                    List<string> wn = new List<string>();
                    for (int i = 0; i < UpdatesProperties.WhatsNew.Count; i++)
                        wn.Add((string)UpdatesProperties.WhatsNew[i]);
                    // The collection is built and assigned on the UI thread because WPF does not
                    // accept changes to a bound collection from other threads.
                    dispatcher.Invoke(() =>
                    {
                        WhatsNew = new ObservableCollection<WhatsNewLine>();
                        foreach (string s in wn) { WhatsNew.Add(new WhatsNewLine() { Event = s }); }
                    });
                    FirstStatusBar = "Найдено обновление. Текущая версия: " + Properties.Settings.Default.CurrentVersion + ". Версия обновления: " + this.NewVersion;
                    MainButtonEnabled = true;
                    // With the single patch file this gives a maximum of 2.
                    SecondMaxProgress = fList.Count * 2;
                    SecondProgress = 0;
                }
                else
                {
                    FirstStatusBar = "Программа не нуждается в обновлении.";
                }
            }
            catch (Exception ex)
            {
                Logger.Log(@"[ОШИБКА ОБНОВЛЕНИЯ] " + ex.Message);
                FirstStatusBar = "Не удалось проверить обновления. Подробности в лог файле.";
            }
            // Runs after either branch and after a caught error, so the bar stops spinning in
            // every case.
            IsIndeterminate = false;
        }

        private void CopyProgress(object sender, ProgressChangedEventArgs e)
        {
            FirstProgress = e.ProgressPercentage;
        }

        /// <summary>
        /// Every step runs on the UI thread because it touches settings, process start and
        /// Application.Current.
        /// </summary>
        void BackGroundComplete()
        {
            dispatcher.Invoke(() =>
            {
                FirstStatusBar = haveErrors ? "Обновление завершено с ошибками. Подробности в лог файле." : "Обновление завершено!";
                MainButtonEnabled = false;
              
                if (haveErrors == false)
                {
                    // Saving persists the user-scoped CurrentVersion, so the next check compares
                    // against the version just installed.
                    Properties.Settings.Default.CurrentVersion = NewVersion;
                    Properties.Settings.Default.Save();
                }
                try
                {
                    // The program is started whether or not errors occurred; a failure to start is
                    // only logged.
                    Process.Start(Path.Combine(LocalPath, Properties.Settings.Default.ExeForLaunch));
                }
                catch (Exception ex)
                {
                    Logger.Log(@"[ЗАВЕРШЕНИЕ] " + ex.Message);
                }
                if (haveErrors == false)
                {
                    // The updater closes only after a clean update; otherwise the window stays
                    // open showing the error message.
                    Application.Current.Shutdown();
                }
            });
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Works in two phases so that nothing is removed or killed until every file has
        /// downloaded.
        /// </summary>
        private async Task StartCopy()
        {
            FirstStatusBar = "Начинается копирование";
            haveErrors = false;

            try
            {
                foreach (FilesForUpdate f in fList)
                {
                    string from = string.Empty;
                    try
                    {
                        StringBuilder arg = new StringBuilder();
                        arg.Append("Скачивание: ");
                        arg.Append(f.RealName);
                        FirstStatusBar = arg.ToString();
                        from = Path.Combine(RemotePath, f.RealName);
                        // The archive is saved into LocalPath under its own name; in HTTP mode the
                        // source is RemotePath joined to the name as a URL.
                        await MultyCopyFileAsync(from, Path.Combine(LocalPath, f.RealName));
                        SecondProgress++;
                    }
                    catch (Exception ex)
                    {
                        haveErrors = true;
                        Logger.Log("[КОПИРОВАНИЕ] " + from + " " + ex.Message);
                    }
                }

                if (haveErrors)
                {
                    // A failed download leaves the running program and its files as they are.
                    FirstStatusBar = "Скачивание завершено с ошибками. Подробности в лог файле.";
                    return;
                }

                FirstStatusBar = "Закрытие приложения";
                // The application is stopped before extraction so its files can be overwritten.
                CloseApplication();

                foreach (FilesForUpdate f in fList)
                {
                    try
                    {
                        StringBuilder arg = new StringBuilder();
                        arg.Append("Обновление: ");
                        arg.Append(f.RealName);
                        FirstStatusBar = arg.ToString();
                        string path = Path.Combine(LocalPath, f.RealName);
                        // Entry names in the archive are decoded with code page 866.
                        using (ZipArchive zipArchive = ZipFile.Open(path, ZipArchiveMode.Read, Encoding.GetEncoding(866)))
                        {
                            ExtractToDirectory(zipArchive, LocalPath);
                        }
                        // The archive is deleted only after a successful extraction; after a
                        // failure it remains in the program folder.
                        File.Delete(path);
                        SecondProgress++;
                    }
                    catch (Exception ex) 
                    {
                        haveErrors = true;
                        Logger.Log("[ЗАМЕНА] [" + f.RealName + "]" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches anything the per-file handlers let through; the completion step below
                // still runs afterwards.
                MessageBox.Show(ex.ToString());
            }
            BackGroundComplete();
        }

        void ExtractToDirectory(ZipArchive archive, string destinationDirectoryName)
        {
            FirstProgress = 0;
            int length = archive.Entries.Count;
            int currentEl = 0;
            // The trailing separator stops a sibling folder such as "C:\AppOther" from passing the
            // prefix check for "C:\App".
            string destinationFullPath = Path.GetFullPath(destinationDirectoryName);
            if (!destinationFullPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                destinationFullPath += Path.DirectorySeparatorChar;

            foreach (var entry in archive.Entries)
            {
                FirstStatusBar = "Распаковка: " + entry.Name;
                var path = Path.GetFullPath(Path.Combine(destinationDirectoryName, entry.FullName));
                // Rejects entries such as "..\x" whose resolved path lies outside the destination
                // folder, which aborts this archive through StartCopy's catch.
                if (!path.StartsWith(destinationFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    throw new IOException("Элемент архива указывает за пределы каталога распаковки: " + entry.FullName);
                }
                var root = Path.GetDirectoryName(path);
                if (!Directory.Exists(root))
                {
                    Directory.CreateDirectory(root);
                }

                // Entries with an empty Name are folder entries, so only their folder is created;
                // existing files are overwritten.
                if (entry.Name != "")
                    entry.ExtractToFile(path, true);
                currentEl++;
                // With 4 entries the bar shows 25, 50, 75 and 100; an empty archive never reaches
                // this division because the loop does not run.
                FirstProgress = currentEl * 100 / length;
            }
        }

        /// <summary>
        /// Mode 0 copies from the file system and mode 2 downloads over HTTP; any other value
        /// copies nothing and raises no error.
        /// </summary>
        async Task MultyCopyFileAsync(string from, string to)
        {
            switch (Properties.Settings.Default.TypeOFDownload)
            {
                case 0:
                    CopyFileLocal(from, to);
                    break;
                case 2:
                    await CopyFileHTTPAsync(from, to);
                    break;
            }
        }

        void CloseApplication()
        {

            try
            {
                // AppName is matched as a process name without the .exe extension, and every
                // matching process is killed.
                Process[] ps = Process.GetProcessesByName(Properties.Settings.Default.AppName);
                foreach (Process p in ps)
                {
                    p.Kill();
                }
                // Kill does not wait for the process to exit, so the pause gives the killed
                // processes time to release their files; errors are only logged and extraction
                // goes on.
                System.Threading.Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                Logger.Log("[ЗАКРЫТИЕ] " + ex.ToString());
            }
        }

        void CopyFileFTP(string from, string to)
        {
            FtpClient f = new FtpClient();
            f.Credentials = new NetworkCredential("user", "password");
        }
        /// <summary>
        /// The address is logged before the download, each progress event updates the first bar,
        /// and the await ends once the file is fully written.
        /// </summary>
        async Task CopyFileHTTPAsync(string from, string to)
        {
            Uri u = new Uri(from);
            Logger.Log(u.ToString());
            using (WebClient c = new WebClient())
            {
                c.DownloadProgressChanged += webClient_DownloadProgressChanged;
                await c.DownloadFileTaskAsync(u, to);
            }
        }
        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            FirstProgress = e.ProgressPercentage;
        }
        /// <summary>
        /// FileMode.Create replaces an existing target; the source is copied in buffer-sized chunks
        /// until Read returns 0.
        /// </summary>
        void CopyFileLocal(string from, string to)
        {
            
            FileStream writeStream = new FileStream(Path.GetFullPath(to), FileMode.Create);
            FileStream readStream = new FileStream(Path.GetFullPath(from), FileMode.Open);
            byte[] bytesArray = new byte[1048756];
            int bytesRead;
            while ((bytesRead = readStream.Read(bytesArray, 0, bytesArray.Length)) > 0)
            {
                writeStream.Write(bytesArray, 0, bytesRead);
            }
            readStream.Close();
            writeStream.Close();
        }

        /// <summary>
        /// Opens the key under HKEY_LOCAL_MACHINE for writing, creates it when it does not exist,
        /// and stores the value as a string; writing there needs administrator rights.
        /// </summary>
        void SetRegistryKey(string key, string param, string value)
        {
            RegistryKey k = Registry.LocalMachine;
            RegistryKey sk1 = k.OpenSubKey(key, true);

            if (sk1 == null)
            {
                sk1 = k.CreateSubKey(key);
            }

            sk1.SetValue(param, value);
        }
    }
}
