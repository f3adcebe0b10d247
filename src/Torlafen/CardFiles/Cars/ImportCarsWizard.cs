/*
 * Drives a five-page wizard that imports vehicle data. Moving from the source page to the filter
 * page reads the file into mValues and sets up the filter. Moving on to the preview fills its
 * table from the prepared ImportCarData list, and entering the summary page arms Next to start the
 * import. Pressing Next there passes the preview's ImportList to a BackgroundWorker, which updates
 * matched vehicles and sends report text back to the form through ProgressChanged. The
 * mStartImoprt flag links page changing to the Next click, and Cancel stops a running worker
 * instead of closing the form.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Torlafen.CardFiles.Cars.ImportCars;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using Torlafen.Kernel;
using System.Windows.Forms;
using Torlafen.Devices;

namespace Torlafen.CardFiles.Cars
{
    /// <summary>
    /// WizardDialog wykorzystywanyu w trakcie importu danych
    /// </summary>
    public partial class ImportCarsWizard : Form
    {
        /// <summary>
        /// Lista przechowująca zaimportowane dane.
        /// </summary>
        List<List<string>> mValues = new List<List<string>>();

        public ImportCarsWizard()
        {
            // Builds the pages and controls and wires the wizard and worker handlers; it must run
            // before any handler touches a control.
            InitializeComponent();
        }

        /// <summary>
        /// Kliknięcie przcisku Dalej.
        /// </summary>
        private void WizardImport_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The flag is set only when entering the summary page from the preview. Clearing it
            // after the start stops a second click from calling RunWorkerAsync on a busy worker,
            // which throws.
            if(mStartImoprt)
            {
            // Back, Next and Finish stay disabled while the worker runs; RunWorkerCompleted
            // enables them again.
            ImportSummaryPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            ImportSummaryPage.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
                   ImportSummaryPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.False;
            RichTextBox1.Clear();
            // DoWork casts this argument back to List<ImportCarData> and treats null as nothing to
            // import.
            BGWorker1.RunWorkerAsync(ImportPreviewCanv.ImportList);
            mStartImoprt = false;
            }
            
        }

        private void WizardImport_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the event skips the wizard's own finish handling; setting DialogResult
            // closes a form shown with ShowDialog and returns OK.
            e.Cancel = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private DevComponents.DotNetBar.WizardPage mActivePage;

        /// <summary>
        /// Zmiana strony
        /// </summary>
        private void WizardImport_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
        {
            // Every page change disarms the import and restores the Next label, so only the
            // preview-to-summary branch below arms it again.
            mStartImoprt = false;
            WizardImport.NextButtonText = "Dalej >";
            if (e.OldPage == ImportSourcePage && e.NewPage == ImportFilterPage)
            {
                // ReadData fills mValues from the chosen source; a false result cancels the change
                // and keeps the user on the source page.
                if (!ImportSourceCanv.ReadData(mValues))
                {
                    e.Cancel = true;
                }
                else if (ImportSourceCanv.FileChanged)
                {
                    // Only a newly chosen file re-initialises the filter with the read rows, and
                    // FileChanged is then cleared. Otherwise the overload without rows gets just
                    // the identification and overwrite options.
                    ImportFilterCanv.Init(mValues, ImportSourceCanv.IdByVin, ImportSourceCanv.ReplaceData);
                    ImportSourceCanv.FileChanged = false;
                }
                else
                {
                    ImportFilterCanv.Init(ImportSourceCanv.IdByVin, ImportSourceCanv.ReplaceData);
                }

            }

            if (e.OldPage == ImportFilterPage && e.NewPage == ImportPreviewPage)
            {
                // CheckData must confirm that identifying data was chosen; otherwise a warning is
                // shown and the user stays on the filter page.
                if (!ImportFilterCanv.CheckData())
                {
                    TorlafenMessageBox.Show("Nie wybrano danych identyfikujących pojazd. ", LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    e.Cancel = true;
                }
                else
                {
                    // The preview table is filled from this list; the worker later receives
                    // ImportPreviewCanv.ImportList.
                    List<ImportCarData> items = ImportFilterCanv.PrepareImportData();
                    ImportPreviewCanv.FillTable(items);
                }
            }

            if (e.OldPage == ImportPreviewPage && e.NewPage == ImportSummaryPage)
            {
                ImportSummaryPage.NextButtonEnabled = eWizardButtonState.Auto;
                WizardImport.NextButtonText = "Importuj";
                mStartImoprt = true;
            }
        }

        bool mStartImoprt;

        private void BGWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs off the UI thread, so all report text and progress go through ReportProgress.
            var worker = sender as System.ComponentModel.BackgroundWorker;
            var data = e.Argument as List<ImportCarData>;

            if (data == null)
            {
                // Marks the run as cancelled; reporting 100 fills the bar with the message.
                e.Cancel = true;
                worker.ReportProgress(100, "Brak danych do importu");
                return;
            }


            // Each item that reports advances the bar by an equal share. With 4 items, step is 25
            // and progress goes 25.001, 50.001, 75.001, 100.001, which the int cast truncates to
            // 25, 50, 75, 100.
            double step = 100.0 / data.Count;


            double progress = 0.001;

            // count holds items not matched to exactly one vehicle; errs holds failed writes,
            // saved successful writes and diffnone vehicles without differences.
            int count = 0;
            int errs = 0;
            int saved = 0;
            int diffnone = 0;
            string msg = "";

            msg = string.Format("Rozpoczęto import danych dla pojazdów.\r\n");
            worker.ReportProgress((int)progress, msg);
            System.Threading.Thread.Sleep(10);

            foreach (ImportCarData item in data)
            {
                // Checked before each item, so an item already started still finishes before the
                // loop stops.
                if (worker.CancellationPending)
                {
                    worker.ReportProgress((int)progress, "Przerwano proces. ");
                    e.Cancel = true;
                    break;
                }

                // Only items matched to exactly one system vehicle are written, and both the old
                // and the new vehicle must be present.
                if (item.ConnectStatus == EConnectStatus.OkOneCar)
                {
                    if (item.vehNew != null && item.vehOld != null)
                    {
                        // A null or empty audit trail means nothing differs; the vehicle counts in
                        // diffnone and is not written.
                        AuditTrail trail = item.vehOld.Compare(item.vehNew);
                        if (trail == null || trail.ParamList == null || trail.ParamList.Count <= 0)
                        {
                            diffnone++;
                            msg = string.Format("\r\nPojazd: {0} - brak różnic.", item.vehNew.UniqName);
                            progress += step;
                            worker.ReportProgress((int)progress, msg);
                            System.Threading.Thread.Sleep(10);

                        }
                        else
                        {
                            // The audit trail is recorded only after Mod succeeds, so a failed
                            // write leaves no trail entry and counts in errs.
                            if (item.vehOld.Mod(item.vehNew, true))
                            {
                                trail.AddAuditTrail();
                                msg = string.Format("\r\nPojazd: {0} poprawny import OK >", item.vehNew.UniqName);
                                progress += step;
                                saved++;
                                worker.ReportProgress((int)progress, msg);
                                System.Threading.Thread.Sleep(10);
                            }
                            else
                            {
                                msg = string.Format("\r\nPojazd: {0} błąd danych podczas próby importu.", item.vehNew.UniqName);
                                progress += step;
                                errs++;
                                worker.ReportProgress((int)progress, msg);
                                System.Threading.Thread.Sleep(10);
                            }
                        }
                    }
                }
                else
                {
                    // Every unmatched item adds to count, but only None and ToManyCars also report
                    // a message and advance the bar.
                    count++;
                    if (item.ConnectStatus == EConnectStatus.None)
                    {
                        msg = string.Format("\r\nPojazd: {0} Pojazd importowany nie rozpoznany w systemie .", item.FileKeyText);
                        progress += step;
                        worker.ReportProgress((int)progress, msg);
                        System.Threading.Thread.Sleep(1);
                    }
                    else if(item.ConnectStatus == EConnectStatus.ToManyCars)
                    {
                        msg = string.Format("\r\nPojazd: {0} Pojazd importowany Ma powiązania z wieloma pojazdami w systemie .", item.FileKeyText);
                        progress += step;
                        worker.ReportProgress((int)progress, msg);
                        System.Threading.Thread.Sleep(1);
                    }
                }
            }
            // The closing summary lists the identification mode and overwrite option from the
            // source page, then the four counters.
            string identper = (ImportSourceCanv.IdByVin) ? "\r\nIdentyfikacja pojazdów: wg. numeru VIN " : "\r\nIdentyfikacja pojazdów: wg. numeru rejestracyjnego ";
            string fillpard = (ImportSourceCanv.ReplaceData) ? "\r\nNadpisywanie wypełnionych wcześniej pól: WŁĄCZONE " : "\r\nNadpisywanie wypełnionych wcześniej pól: WYŁĄCZONE  ";

            msg = string.Format("\r\n\r\n----------------------------------\r\nImport zakończony.{0}{1}\r\nIlość modyfikowanych pojazdów: {2} \r\nIlość błędów: {3}\r\nNiepowiązanych pojazdów: {4}\r\nBrak różnic w pojazdach: {5}", identper, fillpard, saved, errs, count, diffnone);
           
            worker.ReportProgress((int)progress, msg);
        }

        private void BGWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            string str = e.UserState as string;
            int prec = e.ProgressPercentage;

            // ProgressChanged runs on the thread that started the worker, so the controls can be
            // updated here.
            progressBarX1.Value = prec;
            progressBarX1.Text = string.Format("{0} %", prec);
            // A non-string or empty state only moves the bar. Text is appended, and the caret
            // moves to the end so the box scrolls to the newest line.
            if (!string.IsNullOrEmpty(str))
            {
                RichTextBox1.AppendText(str);
                RichTextBox1.SelectionStart = RichTextBox1.Text.Length;
                RichTextBox1.ScrollToCaret();
            }
        }

        private void BGWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Restores the buttons that the Next handler disabled, whether the run finished, was
            // cancelled or failed.
            ImportSummaryPage.NextButtonEnabled = eWizardButtonState.True;
            ImportSummaryPage.BackButtonEnabled = eWizardButtonState.True;
            ImportSummaryPage.FinishButtonEnabled = eWizardButtonState.Auto;
            // An exception thrown in DoWork arrives here as e.Error and is appended to the report;
            // cancellation needs no text here because DoWork reports it.
            if (e.Error != null)
            {
                RichTextBox1.AppendText(string.Format("\r\nBłąd importu: {0}", e.Error.Message));
                RichTextBox1.SelectionStart = RichTextBox1.Text.Length;
                RichTextBox1.ScrollToCaret();
            }

        }

        private void WizardImport_CancelButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While the worker runs, Cancel only requests a stop and keeps the form open; DoWork
            // sees the request at its next item. When idle, the form closes.
            if (BGWorker1.IsBusy)
            {
                BGWorker1.CancelAsync();
                e.Cancel = true;
                return;
            }
            Close();
        }


    }
}
