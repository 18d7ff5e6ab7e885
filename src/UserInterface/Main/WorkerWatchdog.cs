/*
 * Polls the test server every 500 ms and mirrors the number of running external test processes in
 * the main dialog's status label and control states. While any process runs, the start and host
 * controls are disabled and Stop is enabled; when the count is zero the reverse holds, with the
 * remote host box enabled only in remote mode. A running-to-idle transition raises WorkerFinished
 * once. run never returns on its own, so it has to be given its own thread, and it writes to the
 * dialog through Invoke.
 */
using CatChecker.Library.Log;
using CatChecker.Library;
using System.Threading;
using CatChecker.TestTier;

namespace CatChecker.UserInterface.Main
{
    public class WorkerWatchdog
    {
        public delegate void WorkerFinishedEventHandler();
        /// <summary>
        /// Raised only when a poll finds zero processes after an earlier poll found at least one;
        /// it is not raised while idle from the start.
        /// </summary>
        public event WorkerFinishedEventHandler WorkerFinished;
        
        private TestTier.TestTierServer _tServer;
        private mainDialog _dialog;
        /// <summary>
        /// Remembers that a previous poll saw running processes, so the idle branch can tell a
        /// finished run from a steady idle state.
        /// </summary>
        private bool _bTestsRunning = false;

        public WorkerWatchdog(TestTier.TestTierServer ts, mainDialog md)
        {
            _tServer = ts;
            _dialog = md;
        }

        public void run()
        {
            try
            {
                while (true)
                {
                    try
                    {
                        // Invoke needs a window handle, so polls before the dialog's handle exists
                        // are skipped and tried again after the next sleep.
                        if (_dialog.IsHandleCreated)
                        {
                            int runningProcessCount = _tServer.getRunningTestProzessCount();
                            string runningTestStatus = "";
                            // Example texts: 0 gives "Kein externer Test Prozess aktiv", 1 the
                            // singular form, 3 "Aktuell 3 laufende externe Test Prozesse".
                            if (runningProcessCount == 0)
                            {
                                runningTestStatus = "Kein externer Test Prozess aktiv";
                            }
                            else if (runningProcessCount == 1)
                            {
                                runningTestStatus = "Aktuell 1 laufender externer Test Prozess";                                
                            }
                            else
                                runningTestStatus = "Aktuell " + runningProcessCount.ToString() + " laufende externe Test Prozesse";

                            _dialog.setMainStatusLabel(runningTestStatus);

                            if (runningProcessCount > 0)
                            {
                                _bTestsRunning = true;

                                _dialog.enableLoadingIcon();
                                
                                // Each Invoke runs UpdateControlEnabled on the dialog's UI thread
                                // and waits for it to finish before the next control is updated.
                                _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getRdbHostLocal(), false);
                                _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getRdbRemoteHost(), false);
                                _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getCboRemoteHost(), false);
                                _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getBtuStartChecks(), false);
                                _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getBtuStopChecks(), true);
                            }
                            else
                            {
                                _dialog.disableLoadingIcon();
                                
                                _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getRdbHostLocal(), true);
                                _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getRdbRemoteHost(), true);

                                // RevComment bis 17.05.2010: Textbox zur Remoteüberprüfung nur aktiviert wen Testvorgang tatsächlich auf Remotesystem läuft
                                if (_dialog.getRdbRemoteHost().Checked)
                                    _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getCboRemoteHost(), true);
                                else
                                    _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getCboRemoteHost(), false);

                                // RevComment bis 22.04.2010: Checkboxen in dieser Routine aktivieren und deaktivieren (Name unverändert da zu viel refactoring)
                                _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getBtuStartChecks(), true);
                                _dialog.Invoke(new mainDialog.UpdateControlEnabledHandler(_dialog.UpdateControlEnabled), _dialog.getBtuStopChecks(), false);

                                if (_bTestsRunning)
                                {
                                    // Reset before raising the event, so a following idle poll
                                    // does not raise it again.
                                    _bTestsRunning = false;

                                    if (WorkerFinished != null)
                                    {
                                        WorkerFinished();
                                    }
                                }
                            }

                            _dialog.setMainStatusLabel(runningTestStatus);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // An error in one poll is shown in a message box, and the loop goes on
                        // with the next poll.
                        Microsoft.VisualBasic.Interaction.MsgBox("WorkerWatchdogError: " + ex.Message + "; " + ex.ToString(), Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
                    }
                    // The sleep sits outside the inner try, so an abort during it goes to the
                    // outer ThreadAbortException catch and ends the method without a message.
                    Thread.Sleep(500);
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (System.Exception ex)
            {
                Microsoft.VisualBasic.Interaction.MsgBox("WorkerWatchdogError: " + ex.Message + "; " + ex.ToString(), Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
            }
        }
    }
}
