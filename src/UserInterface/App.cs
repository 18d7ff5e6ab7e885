/*
 * Coordinates startup and test runs through one lazily created App instance. run builds state in a
 * fixed order: Windows credentials, UI config, the test tier server (which needs those
 * credentials), the dialog controllers, and then plugins parented to the main dialog. After that
 * it shows a modal splash, starts a background watchdog thread and shows the main dialog.
 * triggerTestTier resets plugin UIs, opens a net use connection when a remote host is targeted and
 * starts the test server; the watchdog's WorkerFinished event later moves plugins to their
 * finished states. Errors are logged, and are also shown in a message box once the main dialog's
 * handle exists.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Collections;
using System.Collections.Generic;
using System.Security.Principal;
using System.Windows.Forms;

using CatChecker.Library;
using CatChecker.Library.Log;

using CatChecker.TestLibrary;
using CatChecker.TestTier;
using CatChecker.UserInterface.Splash;
using CatChecker.UserInterface.Main;
using CatChecker.UserInterface.Exec;
using CatChecker.UserInterface.Logon;
using CatChecker.ServicesLibrary;
using CatChecker.PluginLibrary;

using CatChecker.Library.StateViewer;
using System.Threading;

namespace CatChecker.UserInterface
{
	public class App
	{
		private static ILogger logger;

		private mainDialogController _mainDialogController = null;
        private logonDialogController _logonDialogController = null;
        private execDialogController _execDialogController = null;
        private AbstractController _startupUseCase = null;
        private PluginLoader _pluginLoader = null;
		private WorkerWatchdog _workerWatchdog = null;
		private Thread _workerWatchdogThread = null;
		/// <summary>
		/// UNC root (\\host) of the current net use connection, kept so the same string can be
		/// handed to NetUseDel before the next run or at shutdown.
		/// </summary>
		private string _actualNetUseAuthStr = "";
		/// <summary>
		/// True only while a connection opened by triggerTestTier is still open; it guards each
		/// NetUseDel call so one is made only when a connection exists.
		/// </summary>
		private bool _b_NetUseActive = false;

		private static App _instance = null;

		public XMLConfParser conf = null;
		public TestTierServer testTierServer = null;

		public execDialogController execDialogController
		{
			get { return _execDialogController; }
			set { _execDialogController = value; }
		}

		public mainDialogController mainDialogController
		{
			get { return _mainDialogController; }
			set { _mainDialogController = value; }
		}

		public logonDialogController logonDialogController
		{
			get { return _logonDialogController; }
			set { _logonDialogController = value; }
		}

		public Boolean debug
		{
			get { return _debug; }
			// Forwarded to the test tier server only once it exists; while the constructor runs,
			// testTierServer is still null, so only the field changes.
			set { _debug = value;
				if (testTierServer != null) {
					testTierServer.debug = value;
				}
			}
		}
		public Boolean connectRemote
		{
			get { return _connectRemote; }
			set { _connectRemote = value; }
		}

		public String remoteHost
		{
			get { return _remoteHost; }
			set { _remoteHost = value; }
		}

		public LoginItem loginItem
		{
			get { return _loginItem; }
		}

		public void setLoginItem(String user, String pw) {
			string[] userSegments = user.Split('\\');
			if (userSegments.Length == 2) {
				_loginItem.user = userSegments[1];
				_loginItem.domain = userSegments[0];
				_loginItem.pass = pw;
			} else {
				throw new FormatException("User without domain: " + user);
			}
		}

		private Boolean _debug = false;

        public readonly String localHost = System.Environment.MachineName;
        public readonly WindowsIdentity applicationStartupIdentity = WindowsIdentity.GetCurrent();

		private LoginItem _loginItem;

		private Boolean _connectRemote = false;

		private string _remoteHost;

		/// <summary>
		/// The instance is created on the first call; every later call, including the ones inside
		/// the static handleErrors, reaches that same instance.
		/// </summary>
		public static App getInstance()
		{
			if (_instance == null)
			{
				_instance = new App();
			}
			return _instance; 
		}

		private App()
		{
			try
			{
				debug = false;
			
				initLogger();

				// Makes Thread.CurrentPrincipal resolve to the Windows user running the process.
				AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
        	}
        	catch (Exception ex)
        	{
				// initLogger may have thrown before assigning logger, so one is fetched here
				// before logging.
				if (logger == null) logger = LoggerFactory.getInstance(typeof(App));
				logger.error(ex.ToString());
        	}
		}

		public void run() {
			try
			{
                // Order matters: initTestTier reads loginItem, initPlugins needs the main dialog
                // and execDialogController from initUseCases, and the watchdog needs both
                // testTierServer and the main dialog.
                initUserCredentials(); 

				initConf();

                initTestTier(); // TestLibrary *needs* user credentials from UI
                initUseCases();
                initPlugins();

                // ShowDialog blocks until the splash closes, so the watchdog and the main dialog
                // start only afterwards.
                showSplashScreen();
                initRunningTestCounterWatchdog();
                _startupUseCase.show();
			}
			catch (Exception ex)
			{
                // A message box appears only once the main dialog's window handle exists; failures
                // before that are only logged.
                if (mainDialogController != null) {
                    if (_mainDialogController.getDialog() != null && _mainDialogController.getDialog().IsHandleCreated) {
                        MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
				logger.error(ex.ToString());
			}

		}

		private void initLogger() {
			DirectoryInfo logDir = new DirectoryInfo(LoggerGlobals.LogPath);

			if (!logDir.Exists)
			{
				logDir.Create();
			}

			LoggerImpl.doLogRotation(logDir, "CatChecker_", ".log", "yyyy_MM_dd", 30);
			// One file per day: the name joins CatChecker_, the current date as year_month_day and
			// .log, so every start on the same day writes to the same file.
			String logFilename = logDir.FullName + "CatChecker_" + DateTime.Now.ToString("yyyy_MM_dd") + ".log";

			LoggerFactory.InitializeLoggerInstance(logFilename, "CAT-Checker", 0, "GUI");

			// Init internal logger with UI as top-level context
			logger = LoggerFactory.getInstance(typeof(App));
			logger.LoggingActive = true;
            logger.PrintDebugMessages = true;
		}

		private void showSplashScreen() {
			CatChecker.UserInterface.Splash.frmSplash frm = new CatChecker.UserInterface.Splash.frmSplash();
			frm.ShowDialog();
		}

		private void initRunningTestCounterWatchdog() {
			_workerWatchdog = new WorkerWatchdog(testTierServer, (mainDialog)mainDialogController.getDialog());
			// When a run's worker finishes, plugins get their final states through setPluginStates
			// with its defaults.
			_workerWatchdog.WorkerFinished += setFinishedPluginStates;
			_workerWatchdogThread = new Thread(_workerWatchdog.run);
            // A background thread, so it does not keep the process alive after the UI exits.
            _workerWatchdogThread.IsBackground = true;
			_workerWatchdogThread.Start();
		}

		private void initUseCases() {
            _mainDialogController = new mainDialogController(this);
            _logonDialogController = new logonDialogController(this);
            _execDialogController = new execDialogController(this);
			_startupUseCase = _mainDialogController;
		}

		private void initPlugins() {
            if (conf.initialized)
            {
                _pluginLoader = new PluginLoader();
                // Each pluginInstances entry maps a plugin name to its PluginDescriptor; every
                // loaded plugin's StateChanged is then routed to the main dialog's handler.
                _pluginLoader.pluginsToLoad = (List<DictionaryEntry>)conf.availablePlugins;
                _pluginLoader.parentContainer = _mainDialogController.getDialog();
                _pluginLoader.loginItem = loginItem;
                _pluginLoader.loadPlugins();

				var ui = (CatChecker.UserInterface.Main.mainDialog)_mainDialogController.getDialog();
				foreach (DictionaryEntry pi in _pluginLoader.pluginInstances)
				{
					((PluginDescriptor)pi.Value).getPlugin(pi.Key.ToString()).StateChanged += ui.pluginStateHandler_StateChanged;
				}

                // The Exec tab is added only after the plugins load, and only when the UI config
                // was initialized.
                _execDialogController.initDialog();
            }
            else
            {
                // Uses the static overload, which reaches the dialog through _instance, already
                // set by getInstance.
                handleErrors("Plugins konnten aufgrund eines Problems mit der config.xml nicht geladen werden!", true);
            }
		}

		private void initConf() {
			conf = new XMLConfParser("ui", true);
		}

		private void initUserCredentials() {
            _loginItem = new LoginItem();
            _loginItem.user = Environment.UserName;
            _loginItem.pass = "";
            _loginItem.domain = Environment.UserDomainName;
		}

		private void initTestTier() {
            TestSetup testSetup = new TestSetup();
			testSetup.connectRemote = connectRemote;
			if (!connectRemote) {
                testSetup.hostName = localHost;
			} else {
				testSetup.hostName = remoteHost;
			}
            testSetup.loginItem = loginItem;
            // Test definitions come from their own "tests" config section, separate from the "ui"
            // section parsed in initConf.
            testTierServer = new TestTierServer(new TestTierBuilder(new TestTierConfiguration(new XMLConfParser("tests", true))), testSetup);
		}

		public void triggerTestTier() {
			try
			{
				resetPluginUIs();
				setWorkingPluginStates();

				// Any connection left from the previous run is dropped first, so switching hosts
				// or going back to local leaves no session open.
				if (_b_NetUseActive) {
					NetUseService.NetUseDel(ref _actualNetUseAuthStr, "", NetUseService.ForceCond.FORCE_CLOSE_SESS);
					_b_NetUseActive = false;
				}

				// A fresh TestSetup for each run picks up changes to connectRemote and remoteHost
				// made since startup.
				TestSetup testSetup = new TestSetup();
				testSetup.connectRemote = connectRemote;
				if (!connectRemote) {
					testSetup.hostName = localHost;
				} else {
					testSetup.hostName = remoteHost;
					// For example, remote host srv01 gives \\srv01, the UNC root that is connected
					// with the stored user, domain and password.
					_actualNetUseAuthStr = "\\\\" + testSetup.hostName;
					NetUseService.NetUseWithCredentials(_actualNetUseAuthStr, _loginItem.user, _loginItem.domain, _loginItem.pass);
					_b_NetUseActive = true;
				}
				testSetup.loginItem = loginItem;
				// Taken from the server itself so the setup carries the port it listens on.
				testSetup.tcpServerPort = testTierServer.tcpPort;

				testTierServer.testSetup = testSetup;


				testTierServer.run();
			}
			catch (Exception ex)
			{
                this.handleErrors(ex);
			}
		}

		private void setWorkingPluginStates() {
			setPluginStates(true, state.working); 
		}

		private void setFinishedPluginStates() {
			setPluginStates();
		}

		/// <summary>
		/// With the defaults, every plugin is set to the error state without the parameter.
		/// setWorkingPluginStates passes working explicitly; the plugins' finished event runs only
		/// without it, once a run is over.
		/// </summary>
		private void setPluginStates(Boolean useParamState = false, state state = state.error) {

			try
			{
				Hashtable pluginDataTable = _pluginLoader.pluginInstances;

				// Nothing happens unless a plugin keyed Basisinfo was loaded.
				if (pluginDataTable["Basisinfo"] != null) {
					foreach (DictionaryEntry pi in pluginDataTable) {
						// The Exec entry is skipped here, unlike in resetPluginUIs.
						if (pi.Key.ToString() != "Exec") {
							var pd = (PluginDescriptor)pi.Value;
							// Only the finished path, which has no explicit state, raises each
							// plugin's overall finished event before its state is set.
							if (!useParamState) ((AbstractPlugin)pd.getPlugin(pi.Key.ToString())).triggerOverallFinishedEvent();
							_mainDialogController.setPluginState(pd.getPlugin(pi.Key.ToString()), useParamState, state);
						}
					}
				}
			}
			catch (Exception ex)
			{
                this.handleErrors(ex);
			}
		}
        
        public void resetPluginUIs() {
			Hashtable pluginDataTable = _pluginLoader.pluginInstances;

            // Every plugin, Exec included, has its UI reset and its state set explicitly to error,
            // the same guard on Basisinfo applying.
            if (pluginDataTable["Basisinfo"] != null) {
                foreach (DictionaryEntry pi in pluginDataTable)
                {
                    var pd = (PluginDescriptor)pi.Value;
					pd.getPlugin(pi.Key.ToString()).resetUI();
					_mainDialogController.setPluginState(pd.getPlugin(pi.Key.ToString()), true, state.error);
                }
            }
        }

		public void handleErrors(Exception ex, Boolean showInMessagebox = true) {
            if (mainDialogController != null)
            {
                if (_mainDialogController.getDialog() != null && _mainDialogController.getDialog().IsHandleCreated)
                {
                    MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
			logger.error(ex.ToString());
		}

		public static void handleErrors(String errorMessage, Boolean showInMessagebox = true) {
            // Reads _instance, so getInstance must have run before this static overload is called.
            if (_instance._mainDialogController != null)
            {
                if (showInMessagebox && _instance._mainDialogController.getDialog() != null && _instance._mainDialogController.getDialog().IsHandleCreated)
                {
                    MessageBox.Show(errorMessage, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
			logger.error(errorMessage);
		}

		public void stopRunningTests() {
			try
			{
				testTierServer.stopRunningTests();
			}
			catch (Exception ex)
			{
                this.handleErrors(ex);
			}
		}

		public void shutdown () {
			try
			{
				if (_b_NetUseActive) {
					// The open net use connection is dropped before the test tier shuts down.
					NetUseService.NetUseDel(ref _actualNetUseAuthStr, "", NetUseService.ForceCond.FORCE_CLOSE_SESS);
					_b_NetUseActive = false;
				}
                testTierServer.shutdown();
			}
			catch (Exception ex)
			{
                this.handleErrors(ex);
			}
		}

	}

}
