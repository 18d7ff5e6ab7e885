/*
 * A user control holding the Aktionen group box and its flow layout panel, exposed through getters
 * so execDialogController can add one group box per configured program.
 */
using System.Windows.Forms;

using CatChecker.Library;
using CatChecker.Library.Log;
using CatChecker.TestLibrary;
using CatChecker.TestTier;
using CatChecker.ServicesLibrary;
using CatChecker.PluginLibrary;

using CatChecker.Library.StateViewer;
using CatChecker.UserInterface.Main;


namespace CatChecker.UserInterface.Exec
{
	public partial class execDialog : UserControl
	{
        public execDialog()
		{
			InitializeComponent();
        }

        public GroupBox getExecGrpBox() {
        	return grpExec;
        }

        public FlowLayoutPanel getExecFlowLayoutPanel() {
        	return flpExec;
        }
	}

}
