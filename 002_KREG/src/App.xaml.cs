/*
 * Sets up the desktop application's shared state and startup behaviour. OnStartup lets only one
 * instance run. Init then builds the StructureMap container and resolves settings and the session
 * handler from it, opens a session, and begins connecting the measurement board on a background
 * thread. It also prepares an autosave timer that follows changes to the session and makes sure
 * the images folder holds the logo file. Most members are static, so the rest of the program
 * reaches the container, session, settings and unit of work through this class after Init has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using KREG.Common;
using KREG.Common.Settings;
using KREG.DataLayer.Context;
using KREG.DPI;
using KREG.Models;
using KREG.Repository;
using KREG.Repository.Interfaces;
using KREG.Services;
using KREG.Services.Interfaces;
using KREG.View;
using KREG.View.Login;
using KREG.View.Overlays;
using KREG.ViewModels.Common;
using KREG.ViewModels.Common.Interfaces;
using StructureMap;
using Logger;
using LoggerService = KREG.Services.LoggerService;

namespace KREG
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application, IDisposable
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Set in OnStartup. The static field keeps the named mutex reachable for as long as the
        /// process runs, so other instances keep seeing it as taken.
        /// </summary>
        private static Mutex _mutex;

        private const string Localhost = "localhost";
        private const string DatabasSaknas = "Kreg saknar lokal databas. Klonläge kan fortfarande användas.";
        private const string AutosaveNotOk = "Fel vid autobackup av KREG:s databas \n";

        public static MainWindow MainWindow;
        public static IUnitOfWork UnitOfWork;
        public static StructureMap.IContainer Contanier;
        public static IMeasurementBoardsService MeasurementBoardsService;
        public static string AutosaveInterval;
        /// <summary>
        /// Created in Init, so SetAutosave can only run after Init.
        /// </summary>
        private static DispatcherTimer AutosaveTimer;

        public static IKregSettings KregSettings { get; set; }

        public static ISessionHandler SessionHandler { get; set; }

        public static bool EnableHighlights { get; set; }

        /// <summary>
        /// Listan som sparats i ramen för Sjukdom/Symptom
        /// </summary>
        public static List<AdwSymptomsjukdom> SavedSjukdomsSymptom { get; set; }

        /// <summary>
        /// The order matters: the container must exist before settings and the session handler are
        /// resolved from it, and CreateSession and the board connection both read those statics. A
        /// session change only reaches SetAutosave once the handler is attached at the end, so the
        /// timer stays off until then.
        /// </summary>
        public static void Init(MainWindow mainWindow)
        {
            // True only when a keyboard reported through WMI mentions USB.
            EnableHighlights = GetKeyboardPresent();
            MainWindow = mainWindow;
            MainWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            DisableWpfTabletSupport();
            Contanier = DPI.IoC.Initialize();
            KregSettings = Contanier.GetInstance<KregSettings>();
            SessionHandler = Contanier.GetInstance<SessionHandler>();
            CreateSession(true);

            InitMeasuremantBoard();

            AutosaveInterval = KregSettings.DefaultAutosaveInterval;
            // The autosave follows the session: it runs while a user is signed in.
            AutosaveTimer = new DispatcherTimer();
            AutosaveTimer.Tick += Autosave;
            ((SessionHandler)SessionHandler).PropertyChanged += (sender, e) => SetAutosave();

            InitImgagesFiles();
        }

        /// <summary>
        /// Runs the autosave every AutosaveInterval minutes while a user is signed in; 0 minutes
        /// turns it off. A new interval from Admin starts the count again.
        /// </summary>
        public static void SetAutosave()
        {
            // AutosaveInterval is a string of minutes: "5" gives 5 minutes. A null string converts
            // to 0, which turns the timer off. Non-numeric text throws a FormatException.
            var interval = TimeSpan.FromMinutes(Convert.ToDouble(AutosaveInterval));
            // Assigning only a changed value stops unrelated session changes from restarting a
            // running countdown, because setting Interval on an enabled DispatcherTimer restarts
            // it.
            if (AutosaveTimer.Interval != interval) AutosaveTimer.Interval = interval;
            AutosaveTimer.IsEnabled = SessionHandler.User != null && interval > TimeSpan.Zero;
        }

        /// <summary>
        /// Backs the database up into the Autosave folder under the backup folder, as Admin tells
        /// the user; a failure is logged, so the work on screen is not interrupted.
        /// </summary>
        private static void Autosave(object sender, EventArgs e)
        {
            // The tick arrives on the dispatcher thread, so the backup runs on the UI thread while
            // the busy state is shown.
            HandleCursor.SetBusyState();
            var kregBackupDatabaseService = Contanier.GetInstance<IKregBackupDatabaseService>();
            var autosavePath = Path.Combine(KregSettings.DefaultPathBackupImportedDatabase, "Autosave");
            Directory.CreateDirectory(autosavePath);
            // An empty string returned from Backup means success. Any other text is the error
            // reported by the backup service.
            var backupMessage = kregBackupDatabaseService.Backup(Path.Combine(autosavePath, kregBackupDatabaseService.CreateDefaultFilename()), SessionHandler.KregCurrentConnectionString);
            if (backupMessage != string.Empty) LogError(AutosaveNotOk + backupMessage, null, nameof(App), nameof(Autosave));
        }

        private static void InitImgagesFiles()
        {
            // A new KregSettings object is used here instead of the injected KregSettings.
            var defaultPath = new KregSettings().DefaultPathImages;

            if (!Directory.Exists(defaultPath))
            {
                Directory.CreateDirectory(defaultPath);    
            }

            var targetPath = Path.Combine(defaultPath, "teldevex_logo_webb.png");

            // Copying only when the file is missing leaves an existing image untouched. It also
            // keeps File.Copy, which does not overwrite, from throwing.
            if (File.Exists(targetPath))
            {
                return;    
            }

            File.Copy(AppDomain.CurrentDomain.BaseDirectory + "\\icons\\teldevex_logo_webb.png", targetPath);
        }

        public static void InitMeasuremantBoard()
        {
            // The service is resolved on a worker thread, so startup does not wait for the board
            // connection.
            var backgroundThread = new BackgroundWorker();
            backgroundThread.DoWork += new DoWorkEventHandler(ConnectMeasurementBoard);
            backgroundThread.RunWorkerAsync();
        }

        public static void SetDbAndDependentComponents(IKregDbContext context)
        {
            // The cast requires the concrete KregDbContext. Any other IKregDbContext
            // implementation throws InvalidCastException.
            UnitOfWork = new UnitOfWork((KregDbContext)context);
        }

        public void Dispose()
        {
            Contanier.Dispose();
        }

        /// <summary>
        /// A failed database connection does not stop the method. The user sees a modal message and
        /// the error is logged, then the method goes on to the splash screen (showSplash true) or
        /// to the login banner.
        /// </summary>
        public static void CreateSession(bool showSplash)
        {
            SessionHandler.ResetSession();
            try
            {
                var encryptionService = Contanier.GetInstance<EncryptionService>();

                DbConnector.InitializeLocalDbConnection(SessionHandler, KregSettings, encryptionService);
            } 
            catch (Exception e)
            {
                var ipaddress = SessionHandler.IpAdress;
                // When the session has no IP address, the message names localhost instead.
                var address = string.IsNullOrEmpty(ipaddress) ? Localhost : ipaddress;
                var message = $"Kunde inte ansluta till kreg databasen på {address}" + $"\n\n{DatabasSaknas}" + $"\n\n{e.Message}";
                var overlay = new MessageOverlay(message)
                {
                    ShowInTaskbar = false,
                    Height = 400
                };
                overlay.ShowDialog();
                var currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = MethodBase.GetCurrentMethod()?.Name;
                LogError(message, e, currentClass, currentMethod);
            }

            if (showSplash)
            {
                ContentSwitcher.ToSplashScreen();
                return;
            }

            var shutdownHandler = Contanier.GetInstance<IHandleApplicationShutdown>();
            ContentSwitcher.BannerTransition(new LoginBanner(SessionHandler, shutdownHandler, KregSettings));

        }

        public static void ClearContext() 
        {
            Contanier.GetInstance<KregFiskeService>().Clear();
        }

        internal static bool IsMeasurementboardConnected()
        {
            // True once the service has been resolved, whatever the state of the hardware.
            return MeasurementBoardsService != null;
        }
        private static void ConnectMeasurementBoard(object o, DoWorkEventArgs e)
        {
            if (IsMeasurementboardConnected())
            {
                return;
            }
            MeasurementBoardsService = Contanier.GetInstance<IMeasurementBoardsService>();
        }

        /// <summary>
        /// LoggerService takes a list of log posts, so the one message is wrapped in a single-item
        /// list.
        /// </summary>
        private static void LogError(string message, Exception ex, string currentClass, string currentMethod)
        {
            var logPost = new LogPost
            {
                Message = message
            };
            var logpostList = new List<LogPost>{logPost};
            Contanier.GetInstance<LoggerService>().LogError(logpostList, currentClass, currentMethod, ex);
        }

        private static bool GetKeyboardPresent()
        {
            var keyboardPresent = false;

            // Each property value of every Win32_Keyboard object is read as a string. The inner
            // break only ends the search within one keyboard.
            var searcher = new System.Management.ManagementObjectSearcher("Select * from Win32_Keyboard");
            foreach (ManagementObject currentObj in searcher.Get())
            {
                foreach (var property in currentObj.Properties)
                {
                    if (Convert.ToString(property.Value).Contains("USB"))
                    {
                        keyboardPresent = true;
                        break;
                    }
                }
            }

            return keyboardPresent;
        }
 
        /// <summary>
        /// Denna metoden stänger av touch på stets accel kort
        /// </summary>
        private static void DisableWpfTabletSupport()
        {
            // Get a collection of the tablet devices for this window.  
            var devices = Tablet.TabletDevices;

            // With no tablet devices there is nothing to remove, so the non-public stylus code is
            // never touched.
            if (devices.Count <= 0) return;

            var inputManagerType = typeof(InputManager);
            // StylusLogic is a non-public InputManager property, so it is reached through
            // reflection. The method stops if it returns null.
            var stylusLogic = inputManagerType.InvokeMember("StylusLogic", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty, null, InputManager.Current, null);

            if (stylusLogic == null) return;

            // The loop always removes index 0. It ends only if each OnTabletRemoved call makes
            // Tablet.TabletDevices shrink.
            var stylusLogicType = stylusLogic.GetType();

            // Loop until there are no more devices to remove.  
            while (devices.Count > 0)
            {
                // Remove the first tablet device in the devices collection.  
                stylusLogicType.InvokeMember("OnTabletRemoved", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, stylusLogic, new object[] { (uint)0 });
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            //Only enable the program to run if it is the only program instance.
            //When the mutex is created it is given a specific name.
            _mutex = new Mutex(true, "KREG_3f29a1d4-8b7c-4d6b-9aef-2c9f1b5d7c8e", out var createdNew);
            // createdNew is false when another process already holds the named mutex.
            if (!createdNew)
            {
                //If the mutex already existed, there is another instance.
                //So, we bring that instance to the front and immediately close this instance.
                var currentProcess = Process.GetCurrentProcess();

                // The other instance is found by matching the process name and excluding this
                // process's own Id.
                var existing = Process.GetProcessesByName(currentProcess.ProcessName)
                    .FirstOrDefault(p => p.Id != currentProcess.Id);

                if (existing != null)
                {
                    var hWnd = existing.MainWindowHandle;
                    // A process with no main window has a zero handle, so no window is brought
                    // forward in that case.
                    if (hWnd != IntPtr.Zero)
                        SetForegroundWindow(hWnd);
                }
                // This instance shuts down before base.OnStartup, so it does not start further.
                Shutdown();
                return;
            }

            base.OnStartup(e);
        }
    }
}
