/*
 * Controls the main dialog: the constructor builds it and wires its events, and show loads the
 * recently checked hosts from the registry and runs the dialog as the application's message loop.
 * Starting checks in remote mode first requires a host name, moves that name to the newest end of
 * a list capped at 15 entries, writes the list back newest first, and then asks the app to trigger
 * the test tier. Keystrokes in the host combo box are filtered, with KeyDown setting flags that
 * the following KeyPress reads. Plugin state changes and plugin queries are passed on to the
 * dialog through Invoke or to the app's test server.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CatChecker.Library.Log;
using CatChecker.Library;
using CatChecker.UserInterface.Main;
using CatChecker.PluginLibrary;
using System.Collections;
using CatChecker.ServicesLibrary;
using StateViewer = CatChecker.Library.StateViewer;

namespace CatChecker.UserInterface.Main
{
    public class mainDialogController : AbstractController
    {
        private ILogger logger;
        private new App app;
        private mainDialog dialog;
        /// <summary>
        /// Held oldest to newest after show, so Add appends the newest host and RemoveAt(0) drops
        /// the oldest; it stays null until show runs.
        /// </summary>
        private ArrayList lastCheckedHosts;
        private Regex cboValidatorRegex;
        /// <summary>
        /// Set by KeyDown for Ctrl combinations and editing or navigation keys, so the KeyPress
        /// that follows skips the character filter.
        /// </summary>
        private bool controlButtonPressed;
        private bool enterButtonPressed;

        public override Form getDialog()
        {
            return dialog;
        }

        public override void setDialog(Form d)
        {
            dialog = (mainDialog)d;
        }

        public mainDialogController(App app)
        {
            logger = LoggerFactory.getInstance(typeof(mainDialogController));
            lastCheckedHosts = null; // remote host items
            // Matches any single character that is not a letter, digit, dot or hyphen; the
            // optional ".?" does not change whether a one-character string matches.
            cboValidatorRegex = new Regex("[^a-zA-Z0-9." + "\\-" + "]" + ".?", RegexOptions.None); // Validator for remote host combo
            controlButtonPressed = false;
            enterButtonPressed = false;
            this.app = app;
            setDialog(new mainDialog());
            dialog.mainDialogController = this;

            dialog.getRdbHostLocal().CheckedChanged += connectionTypeChanged;
            dialog.getRdbRemoteHost().CheckedChanged += connectionTypeChanged;
            dialog.getBtuStartChecks().Click += startChecks;
            dialog.getBtuStopChecks().Click += triggerStopTests;
            dialog.getCboRemoteHost().Leave += updateRemoteHost;
            dialog.getCboRemoteHost().KeyDown += filterRemoteHost_pre;
            dialog.getCboRemoteHost().KeyPress += filterRemoteHost;
            dialog.getChkDebugMode().CheckedChanged += triggerAppDebugMode;

            // Starts in remote-identity form, showing the logged-in user from the app's login
            // item.
            setIdentityStatusLabel(app.loginItem.user);
        }

        private void updateRemoteHost(object sender, System.EventArgs e)
        {
            // Runs when focus leaves the combo box, so surrounding spaces are removed both in the
            // app's remote host and in the visible text.
            string trimmedHostName = ((ComboBox)sender).Text.Trim();
            app.remoteHost = trimmedHostName;
            ((ComboBox)sender).Text = trimmedHostName;
        }

        private void filterRemoteHost_pre(object sender, KeyEventArgs e)
        {
            // Both flags are cleared on every KeyDown, so a flag from an earlier key never reaches
            // a later KeyPress.
            enterButtonPressed = false;
            controlButtonPressed = false;
            if (e.Control)
            {
                controlButtonPressed = true;
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Right:
                    case Keys.Down:
                    case Keys.Back:
                    case Keys.Tab:
                    case Keys.Return:
                        // Return also counts as a control key, so it passes the filter and is then
                        // used by filterRemoteHost to start the checks.
                        if (e.KeyCode == Keys.Return)
                        {
                            enterButtonPressed = true;
                        }

                        controlButtonPressed = true;
                        break;

                }
            }
        }

        private void filterRemoteHost(object sender, KeyPressEventArgs e)
        {
            if (!controlButtonPressed)
            {
                string str = e.KeyChar.ToString();
                MatchCollection matchCollection = cboValidatorRegex.Matches(str);
                // Example: "_" or a space matches, and Handled = true keeps the character out of
                // the box; "a", "7", "." or "-" do not match and are typed normally.
                if (matchCollection.Count > 0)
                {
                    e.Handled = true;
                }
            }
            else
            {
                if (enterButtonPressed)
                {
                    // Enter in the host box starts the checks the same way as the start button.
                    startChecks(sender, e);
                }
            }
        }

        // dynamic call main_dialog.show()
        public override void show()
        {
            System.Version ver = new System.Version(System.Windows.Forms.Application.ProductVersion);
            dialog.Text = string.Format(dialog.Text, ver.Major, ver.Minor, ver.Revision);
            // Letzte geprüften Rechner    
            this.lastCheckedHosts = RegistryService.getCheckedHostsList();
            // Items are added in registry order, newest first, so the newest host appears at the
            // top of the drop-down.
            dialog.getCboRemoteHost().Items.Clear();
            foreach (object item in this.lastCheckedHosts)
                dialog.getCboRemoteHost().Items.Add(item);
            // Stored newest first; in memory the list runs oldest to newest.
            this.lastCheckedHosts.Reverse();

            dialog.Focus();
            dialog.Activate();
            // Runs the dialog as the main form with its own message loop, so show blocks until the
            // form closes.
            System.Windows.Forms.Application.Run(dialog);
        }

        public override void shutdown()
        {
            dialog.Hide();
            dialog = null;
            // After hiding the dialog, shutdown of the whole application is handed on to app.
            app.shutdown();
        }

        public void triggerAppDebugMode(object sender, EventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            // The log path notice appears only when debug mode is switched on; app.debug follows
            // the box in both directions.
            if (c.Checked)
            {
                MessageBox.Show("Alle Logdateien werden in das Verzeichnis " + LoggerGlobals.LogPath + " geschrieben!", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            app.debug = c.Checked;
        }

        public void triggerStopTests(object sender, EventArgs e)
        {
            app.stopRunningTests();
        }

        public void setIdentityStatusLabel(string text)
        {
            // Example: port 5000 and text X give "TCP-Server Port: 5000; Aktuelle
            // Remote-Identität: X".
            dialog.setIdentityStatusLabel("TCP-Server Port: " + app.testTierServer.tcpPort + "; " + "Aktuelle Remote-Identität: " + text);
        }

        private void connectionTypeChanged(object sender, System.EventArgs e)
        {
            RadioButton rdbSelectedAction = (RadioButton)sender;
            // Switching radio buttons raises CheckedChanged on both of them, so the Checked test
            // makes only the newly checked button act; the buttons are told apart by their control
            // names, ignoring case.
            if (rdbSelectedAction.Name.ToLower() == "rdbhostlocal" & rdbSelectedAction.Checked == true)
            {
                app.connectRemote = false;
                setIdentityStatusLabel("Aktuell angemeldeter Benutzer (" + app.loginItem.user + ")");
            }
            else if (rdbSelectedAction.Name.ToLower() == "rdbremotehost" & rdbSelectedAction.Checked == true)
            {
                app.connectRemote = true;
                setIdentityStatusLabel(app.loginItem.user);
            }
        }

        private void startChecks(object sender, System.EventArgs e)
        {
            // In local mode the host handling is skipped and the checks start at once.
            if (app.connectRemote == true)//Remoteprüfung
            {
                if (!string.IsNullOrEmpty(dialog.getCboRemoteHost().Text.Trim()))
                {
                    bool cboValuesUpdated = false;
                    if ((!lastCheckedHosts.Contains(dialog.getCboRemoteHost().Text.Trim())) & app.connectRemote)
                    {
                        lastCheckedHosts.Add(dialog.getCboRemoteHost().Text.Trim());

                        // Example: a 16th distinct host raises Count to 16, the loop runs once for
                        // iCnt 0 and removes index 0, the oldest, leaving 15.
                        if (lastCheckedHosts.Count > 15)
                        {
                            for (int iCnt = 0; iCnt <= (lastCheckedHosts.Count - 16); iCnt++)
                            {
                                lastCheckedHosts.RemoveAt(0);
                            }
                        }

                        cboValuesUpdated = true;
                    }
                    else if (lastCheckedHosts.Contains(dialog.getCboRemoteHost().Text.Trim()))
                    {
                        // A host already in the list is moved to the newest end instead of being
                        // added twice.
                        int iCnt = lastCheckedHosts.IndexOf(dialog.getCboRemoteHost().Text.Trim());
                        lastCheckedHosts.RemoveAt(iCnt);
                        lastCheckedHosts.Add(dialog.getCboRemoteHost().Text.Trim());

                        cboValuesUpdated = true;
                    }

                    if (cboValuesUpdated)
                    {
                        // The list is reversed on a copy, so the in-memory order stays oldest to
                        // newest while the combo box and the registry get newest first.
                        ArrayList cloneList = (ArrayList)lastCheckedHosts.Clone();
                        cloneList.Reverse();
                        dialog.getCboRemoteHost().Items.Clear();

                        foreach (object item in cloneList)
                            dialog.getCboRemoteHost().Items.Add(item);

                        RegistryService.setCheckedHostsList(cloneList);
                    }

                    // The host handed to the app is trimmed and lower-cased; the list above keeps
                    // the text as it was typed, apart from trimming.
                    app.remoteHost = dialog.getCboRemoteHost().Text.Trim().ToLower().Trim();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Es wurde kein Hostname für eine Remoteüberprüfung angegeben!", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    // Returns before triggerTestTier, so no test run starts without a host name in
                    // remote mode.
                    return;
                }
            }

            // Switches to the first tab before the tests are triggered.
            dialog.getMainTab().SelectedIndex = 0;
            app.triggerTestTier();
        }

        // ---------------------------------------------------------------------------------
        // Delegation von Anwender-Ereignissen zu dialog
        // ---------------------------------------------------------------------------------

        public void setAllPluginStates(StateViewer.state state)
        {
            // Invoke runs the handler on the dialog's UI thread and waits until it is done.
            dialog.Invoke(new mainDialog.PluginStatesHandler(dialog.PluginStatesDelegateHandler), dialog.getMainTab(), state);
        }

        public void setPluginState(IPlugin plugin, bool useParamState = false, StateViewer.state state = 0)
        {
            // Normally the plugin's own state is shown; useParamState = true shows the given state
            // instead, and the default state 0 is the enum's zero value.
            StateViewer.state pluginState = plugin.state;
            if (useParamState)
            {
                pluginState = state;
            }

            dialog.Invoke(new mainDialog.PluginStateChangedHandler(dialog.pluginStateDelegateHandler_StateChanged), dialog.getMainTab(), plugin, pluginState);
        }

        // ---------------------------------------------------------------------------------
        // Delegate für Plugin
        // ---------------------------------------------------------------------------------
        /// <summary>
        /// Method designed to be used by plugins to register themselves for getting TEST SUITE"s running state notified
        /// </summary>
        /// <remarks></remarks>
        public void registerTestResultListenerFromPlugin(TestLibrary.TestResultListener listener)
        {
            // Passes the parameter by ref, so if the server replaces the reference, only this
            // method's local copy sees the change.
            app.testTierServer.registerTestResultListener(ref listener);
        }

        /// <summary>
        /// Method designed to be used by plugins to get the running test run"s defined test configuration by ID. If ID not found, method returns Nothing
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public TestLibrary.TestTierConfigurationEntry getTestConfigurationByIdForPlugin(int testID)
        {
            // RevComment bis 22.04.2010: Abruf-Methode für TestID Ergebnisse durch Plugins
            return app.testTierServer.getTestConfigurationById(testID);
        }

        /// <summary>
        /// Method designed to be used by plugins to get the result for an specific test called within the test session
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public TestLibrary.TestResult getTestResultByIdForPlugin(int testID)
        {
            // RevComment bis 22.04.2010: Neue Abruf-Methode für durch Plugins
            return app.testTierServer.getTestResultById(testID);
        }

    }// Schließe (Klasse mainDialogController)

}
