/*
 * Builds the Programme tab of the main dialog and launches the programs or links listed in the
 * "exec" config section. initDialog, called from App.initPlugins once the main dialog exists,
 * parses the config, adds the execDialog control as a tab and waits for its handle. handleInitExec
 * then adds a group box with a description label and a button for each configured entry.
 * Everything a launch needs is packed into the button's Tag as fields joined by ";;".
 * handleExecute splits that Tag and either starts the executable with expanded parameters or
 * shell-starts the link.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Microsoft.VisualBasic;

using CatChecker.Library;
using CatChecker.Library.Log;
using CatChecker.UserInterface.Main;
using CatChecker.ServicesLibrary;


namespace CatChecker.UserInterface.Exec {
	public class execDialogController : AbstractController
	{
	    /// <summary>
	    /// Compared against the integer in each entry's execType setting: 1 launches a program, 2
	    /// opens a link.
	    /// </summary>
	    public enum execType {
	        executable = 1,
	        link = 2
	    }

		private readonly ILogger logger = LoggerFactory.getInstance(typeof(mainDialogController));

		private execDialog _control = null;

		public App app = null;

		private XMLConfParser _conf;
		public XMLConfParser conf
		{
			get { return _conf; }
			set { _conf = value; }
		}

		public execDialogController(App a) {
			app = a;
		}

		public void initDialog() {
			conf = new XMLConfParser("exec", false);
			_control = new execDialog();
			UserControl control = _control;
			((mainDialog)app.mainDialogController.getDialog()).addTabPage(ref control, "Exec", "Programme");
			// The buttons are built only once the control's window handle is created.
			_control.HandleCreated += new EventHandler(handleInitExec);
		}
		private void handleInitExec(object sender, EventArgs e)
		{
			try
			{
				IList<DictionaryEntry> availableExecutes = conf.getAvailableExecutes();

				// An empty list leaves the tab with only its empty Aktionen group box.
				if (availableExecutes.Count > 0)
				{

                    foreach (DictionaryEntry pi in availableExecutes)
                    {
                        Hashtable exec = (Hashtable)pi.Value;
                        var newGrpBox = new GroupBox();
                        // Control names are derived from the entry's name, upper-cased, for
                        // example grpTOOL and btuExecTOOL for the name tool.
                        newGrpBox.Name = "grp" + Convert.ToString(exec["name"]).ToUpper();
                        newGrpBox.Text = Convert.ToString(exec["caption"]);
                        newGrpBox.Size = new Size(200, 80);
                        var newFlp = new FlowLayoutPanel();
                        newFlp.Size = new Size(180, 60);
                        newFlp.Location = new Point(6, 19);
                        newGrpBox.Controls.Add(newFlp);

                        var newLabl = new Label();
                        newLabl.Text = Convert.ToString(exec["description"]);
                        newLabl.AutoSize = true;

                        newFlp.Controls.Add(newLabl);

                        var newBtn = new Button();
                        newBtn.Name = "btuExec" + Convert.ToString(exec["name"]).ToUpper();
                        // The Tag starts with the launch type; here int.Parse throws if execType
                        // is missing or not a number, which ends the loop through the catch below.
                        if (int.Parse(exec["execType"].ToString()) == (int)execType.executable)
                        {
                            newBtn.Tag = "exec" + ";;";
                        }
                        else if (int.Parse(exec["execType"].ToString()) == (int)execType.link)
                        {
                            newBtn.Tag = "link" + ";;";
                        }
                        newBtn.Tag = newBtn.Tag + exec["execPath"].ToString();
                        if (exec.ContainsKey("execParams"))
                        {
                            if (!String.IsNullOrEmpty(exec["execParams"].ToString()))
                            {
                                // Parameters and user level are appended only when execParams is
                                // present and non-empty, for example exec;;%WINDIR%\x.exe;;/a;;1,
                                // while an entry without parameters stays exec;;%WINDIR%\x.exe.
                                newBtn.Tag = newBtn.Tag + ";;" + exec["execParams"] + ";;" + exec["execUserLevel"];
                            }
                        }
                        newBtn.Text = "Ausführen...";
                        newBtn.Click += new EventHandler(handleExecute);
                        newFlp.Controls.Add(newBtn);
                        _control.getExecFlowLayoutPanel().Controls.Add(newGrpBox);
                    }
				}
			}
			catch (Exception ex)
			{
                App.getInstance().handleErrors(ex);
			}
		}

		private void handleExecute(object sender, EventArgs e) {
			// Host the program is aimed at: the remote host when connecting remotely, otherwise
			// this machine; it feeds the %COMPUTERNAME% placeholder.
			String useTargetSys = "";
			if (App.getInstance().connectRemote) {
				useTargetSys = App.getInstance().remoteHost;
			} else {
				useTargetSys = System.Environment.MachineName;
			}

			Button b = (Button)sender;
			try
			{
				if (!String.IsNullOrEmpty(b.Tag.ToString())) {
                    // Splitting exec;;%WINDIR%\x.exe;;/a;;1 yields four elements: type, path,
                    // parameters and user level.
                    String[] tagElements = b.Tag.ToString().Split(new string[] { ";;" }, StringSplitOptions.None);
                    if (tagElements[0] == "exec") {
                        String execFullPath = CatChecker.ServicesLibrary.RegistryService.getEnvReplacedString(tagElements[1]);
                        int userLevel = 0;
                        if (tagElements.Length > 5) {
	                        userLevel = int.Parse(tagElements[6]);
	                    } else {
	                    	userLevel = 0;
	                    }

                        String paramString = "";
                        // More than three elements means parameters were appended to the Tag;
                        // without them the process starts with no arguments.
                        if (tagElements.Length > 3) {
                            paramString = tagElements[2];
	                        // Replace placeholders
	                        paramString = paramString.Replace("%COMPUTERNAME%", (App.getInstance().connectRemote ? useTargetSys : System.Windows.Forms.SystemInformation.ComputerName.ToString()));
	                        paramString = CatChecker.ServicesLibrary.RegistryService.getEnvReplacedString(paramString);
	                    } else {
	                        paramString = "";
	                    }

						ProcessStartInfo info = new ProcessStartInfo();
						info.FileName = execFullPath;
						if (tagElements.Length > 3) {
							info.Arguments = paramString;
							// On Windows versions with major number 6 or higher the runas verb
							// asks the shell to start the program elevated; this is applied only
							// when parameters exist.
							if (System.Environment.OSVersion.Version.Major >= 6) info.Verb = "runas";
						}
				        info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
						info.WorkingDirectory = "C:\\Temp";
						info.CreateNoWindow = false;

						Process p = Process.Start(info);
						// Only the process handle is released; the started program keeps running.
						if (p != null) p.Dispose();
                    }
                    else {
                    	// Links and any other type are handed to the shell by path alone, so a URL
                    	// opens in its default handler.
                    	Process.Start(tagElements[1])?.Dispose();
                    }
                }
                else
                {
                    // Shown when the button carries an empty Tag.
                    Interaction.MsgBox("PluginExec: Kein ausführbares Argument übergeben!");
                }

			}
            catch (System.ComponentModel.Win32Exception w32ex)
            {
                App.getInstance().handleErrors(w32ex);
            }
			catch (Exception ex)
			{
                App.getInstance().handleErrors(ex);
			}
		}

		private void handleLinkClicked(object sender, LinkLabelLinkClickedEventArgs e){
		Process.Start(e.Link.LinkData.ToString());
		}

	}

}
