/*
 * Runs a queue of tasks that either copy data from removable memory cards into a work directory or
 * send the files found there to a server, showing each task as a row in LvTasks. The Read and Send
 * buttons clear state, queue one seed task, set mStartTime and call NextTask. NextTask dequeues
 * the next task, shows it and dispatches it; CheckDiscs and PrepareSend then append ReadDisk or
 * SendFile tasks. MemoryCardManager and MMCSender2 report through events, which the handlers
 * marshal to the UI thread with BeginInvoke before updating mActTask and advancing. A run ends in
 * EndProcess, ErrorProcess or StopProcess, each re-enabling the buttons and raising ModuleClosed
 * to match the ModuleOpened raised at the start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Data;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.CommonComp;
using Torlafen.MMCModule;
using Torlafen.Plugins;
using FentaTo.Log;

namespace Torlafen.Devices
{
	public partial class FMMCManager : System.Windows.Forms.Form, ILocalizable, IFormPlugin, IContentNotify, IFormCommunication
	{
		/// <summary>
		/// Each delegate has the same signature as one worker event handler below, so that handler
		/// can post itself back onto the UI thread through BeginInvoke.
		/// </summary>
		private delegate void ProgressReadDelegate(long sectorsReaded);
		private delegate void ProgressSendDelegate(int percent, int filePercent);
		private delegate void ReadErrorDelegate(ReadErrorCodes errCode);
		private delegate void SendErrorDelegate(SendErrorCodes errCode);
		private delegate void SendFileDelegate(string fName);
		private delegate void DeletingStartDelegate();
		private delegate void EndReadDelegate();
		private delegate void EndSendDelegate();

		/// <summary>
		/// Localize runs after InitializeComponent because it writes the texts of controls created
		/// there. The color schemes set here replace the ones set in the designer. mTasks must
		/// exist before Clear, which empties it.
		/// </summary>
		public FMMCManager()
		{
			InitializeComponent();
			Localize();
			ReadProgressBar.ColorSchema = new BlueGrayProgressBar();
			SendProgressBar.ColorSchema = new BlueGrayStdProgressBar();
			mTasks = new List<MMCMngrTask>();
			Clear();
		}

		/// <summary>
		/// Pauses both workers and the read animation while the confirmation dialog is open. If the
		/// answer is not Yes, everything resumes and false is returned; if it is Yes, StopProcess
		/// ends the run and true is returned. OnFormClosing uses this result to decide whether
		/// closing is cancelled.
		/// </summary>
		private bool StopTask()
		{
			if (mSender != null)
				mSender.Pause();

			if (mReader != null)
				mReader.Pause();

			if (ReadProgressBar.Visible)
				ReadProgressBar.StopAnimation();

			if (TorlafenMessageBox.Show(LC.Localizer["Devices.MMCMngrStopQuestion"], "", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIconA.Question) != System.Windows.Forms.DialogResult.Yes)
			{
				if (mSender != null)
					mSender.Resume();

				if (mReader != null)
					mReader.Resume();

				if (ReadProgressBar.Visible)
					ReadProgressBar.StartAnimation();

				return false;
			}

			StopProcess();
			return true;
		}

		/// <summary>
		/// Appends the task to the end of the queue only; it gets a list row when NextTask dequeues
		/// it.
		/// </summary>
		private MMCMngrTask AddTask(MMCMngrTaskType type, string name)
		{
			MMCMngrTask npTask = new MMCMngrTask(type, name);
			mTasks.Add(npTask);
			return npTask;
		}

		/// <summary>
		/// Stores the index of the new row in ViewIndex, which UpdateTask uses to find it again.
		/// This class only ever appends rows, so the stored index keeps pointing at the same row.
		/// </summary>
		private void ShowTask(MMCMngrTask task)
		{
			System.Windows.Forms.ListViewItem aItem = LvTasks.Items.Add(task.TaskName);
			aItem.SubItems.Add("");
			aItem.SubItems.Add(LC.Localizer["Message.Waiting"]);
			task.ViewIndex = aItem.Index;
			aItem.EnsureVisible();
			UpdateTask(task);
		}

		/// <summary>
		/// The time column shows the stop time once the task has ended, otherwise the time elapsed
		/// since it started. Hours come from TotalHours, so they can exceed 24: 1 h 5 min 3 s gives
		/// "01:05:03", and 26 h gives "26:00:00".
		/// </summary>
		private void UpdateTask(MMCMngrTask task)
		{
			System.Windows.Forms.ListViewItem aItem = LvTasks.Items[task.ViewIndex];
			if (task.StopTime != null)
			{
				aItem.SubItems[1].Text = task.StopTime.Value.ToString();
			}
			else
			{
				if (task.StartTime != null)
				{
					TimeSpan anExpireTime = (DateTime.Now - task.StartTime.Value);
					aItem.SubItems[1].Text = String.Format("{0:D2}:{1:D2}:{2:D2}", (int)anExpireTime.TotalHours, anExpireTime.Minutes, anExpireTime.Seconds);
				}
			}
			// An explicit description wins; only when it is empty is a progress text chosen, by
			// task type and, for reads, by whether the reader is scanning or deleting.
			if (task.Description != "")
			{
				aItem.SubItems[2].Text = task.Description;
			}
			else
			{
				if (task.StartTime != null)
				{
					if (task.TaskType == MMCMngrTaskType.ReadDisk)
					{
						if (task.ReadingActivity == MMCMngrReadTaskActivity.Scan)
							aItem.SubItems[2].Text = String.Format(LC.Localizer["Devices.MMCReadProgress"], task.Progress);
						else
							aItem.SubItems[2].Text = String.Format(LC.Localizer["Devices.MMCDeleteProgress"], task.Progress);

					}
					else
						aItem.SubItems[2].Text = String.Format(LC.Localizer["Devices.MMCSendProgress"], task.Progress);
				}
			}
			// The numeric status is used as an index into ProcessImgLst, so the status values must
			// follow the order of its four images.
			aItem.ImageIndex = (int)task.Status;
			switch (task.TaskType)
			{
				case MMCMngrTaskType.CheckDisks:
					LProcessStatus.Text = LC.Localizer["Devices.MMCScanDisks"];
					break;
				case MMCMngrTaskType.ReadDisk:
					LProcessStatus.Text = LC.Localizer["Devices.MMCReadDisks"];
					break;
				case MMCMngrTaskType.PrepareSend:
					LProcessStatus.Text = LC.Localizer["Devices.MMCSendPrepare"];
					break;
				case MMCMngrTaskType.SendFile:
					LProcessStatus.Text = LC.Localizer["Devices.MMCSend"];
					break;
				default:
					break;
			}
			// mStartTime must already be set, or reading Value throws; both button handlers set it
			// before calling NextTask.
			TimeSpan anExpireAllTime = (DateTime.Now - mStartTime.Value);
			LExpireTimeVal.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", (int)anExpireAllTime.TotalHours, anExpireAllTime.Minutes, anExpireAllTime.Seconds);
		}

		/// <summary>
		/// Resets the queue, current task, bars and labels for a new run; it clears neither the
		/// rows already in LvTasks nor the worker references.
		/// </summary>
		private void Clear()
		{
			mActTask = null;
			mTasks.Clear();
			SendProgressBar.Value = 0;
			ReadProgressBar.Value = 0;
			LProcessStatus.Text = LC.Localizer["Devices.MMCStartWaiting"];
			LRemainingTimeVal.Text = "-";
			LExpireTimeVal.Text = "-";
		}

		/// <summary>
		/// User-requested stop: the current task is marked as an error, both workers get StopJob
		/// and are released, and the buttons return to their idle state.
		/// </summary>
		private void StopProcess()
		{
			if (mActTask != null)
			{
				mActTask.Status = MMCMngrTaskStatus.Error;
				mActTask.Description = LC.Localizer["Devices.MMCUserProcessBreak"];
				UpdateTask(mActTask);
			}

			if (mReader != null)
			{
				mReader.StopJob();
				mReader = null;
			}
			if (mSender != null)
			{
				mSender.StopJob();
				mSender = null;
			}
			ReadProgressBar.Value = 0;
			ReadProgressBar.StopAnimation();

			BtnStop.Enabled = false;
			BtnSend.Enabled = true;
			BtnRead.Enabled = true;
			LProcessStatus.Text = LC.Localizer["Devices.MMCUserProcessBreak"];

			if (OnContentNotify != null)
				OnContentNotify(this, new ContentNotifyArgs(-1, EContentNotifyType.ModuleClosed));
		}

		/// <summary>
		/// Reached when NextTask finds the queue empty, so the overall bar is set to full, the
		/// remaining time to zero and the elapsed time is taken from mStartTime.
		/// </summary>
		private void EndProcess()
		{
			mActTask = null;
			SendProgressBar.Value = 100;
			LProcessStatus.Text = LC.Localizer["Devices.MMCEndProcess"];
			LRemainingTimeVal.Text = "00:00:00";
			TimeSpan anExpireAllTime = (DateTime.Now - mStartTime.Value);
			LExpireTimeVal.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", (int)anExpireAllTime.TotalHours, anExpireAllTime.Minutes, anExpireAllTime.Seconds);
			BtnStop.Enabled = false;
			BtnSend.Enabled = true;
			BtnRead.Enabled = true;
			ReadProgressBar.Value = 0;
			ReadProgressBar.StopAnimation();

			if (OnContentNotify != null)
				OnContentNotify(this, new ContentNotifyArgs(-1, EContentNotifyType.ModuleClosed));
		}

		/// <summary>
		/// Unlike StopProcess, this does not call StopJob on the workers; it only releases the
		/// references and puts the buttons and labels into the error state.
		/// </summary>
		private void ErrorProcess()
		{
			if (mReader != null)
			{
				mReader = null;
			}
			if (mSender != null)
			{
				mSender = null;
			}
			BtnStop.Enabled = false;
			BtnSend.Enabled = true;
			BtnRead.Enabled = true;
			LProcessStatus.Text = LC.Localizer["Devices.MMCErrorProcess"];
			ReadProgressBar.Value = 0;
			ReadProgressBar.StopAnimation();

			if (OnContentNotify != null)
				OnContentNotify(this, new ContentNotifyArgs(-1, EContentNotifyType.ModuleClosed));
		}

		/// <summary>
		/// The queue is first in, first out. Refresh repaints the new row before CheckDiscs or
		/// PrepareSend run their synchronous work on the UI thread. SendFile tasks fall to the
		/// default branch: they are only shown and made current, because mSender does the transfer
		/// and OnEndSendFile advances to the next file.
		/// </summary>
		private void NextTask()
		{
			if (mTasks.Count == 0)
			{
				EndProcess();
				return;
			}
			MMCMngrTask aTask = mTasks[0];
			mTasks.RemoveAt(0);
			aTask.StartTime = DateTime.Now;
			aTask.Status = MMCMngrTaskStatus.Process;
			ShowTask(aTask);
			this.Refresh();
			mActTask = aTask;
			switch (aTask.TaskType)
			{
				case MMCMngrTaskType.CheckDisks:
					CheckDiscs(aTask);
					break;
				case MMCMngrTaskType.ReadDisk:
					ReadDisc(aTask);
					break;
				case MMCMngrTaskType.PrepareSend:
					PrepareSend(aTask);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Runs synchronously. The MemoryCardManager is made only to list the disks and is dropped
		/// again, so ReadDisc later creates one with its events attached. Disks whose DevType is
		/// None are skipped; for a disk with letter E the queued task name ends in "[E:\]". With no
		/// usable disk the run ends in ErrorProcess; otherwise NextTask starts the first ReadDisk
		/// task.
		/// </summary>
		private void CheckDiscs(MMCMngrTask task)
		{
			try
			{
				mReader = new MemoryCardManager();
				List<RemovebleDiskInfo> anInfos = mReader.GetRemovableDiskInfo();
				mReader = null;
				int count = 0;
				if (anInfos != null)
				{
					foreach (RemovebleDiskInfo anInfo in anInfos)
					{
						if (anInfo.DevType != Torlafen.DataTypes.DeviceType.None)
						{
							MMCMngrTask aNPTask = AddTask(MMCMngrTaskType.ReadDisk, string.Format("{0} {1} [{2}:\\]",
								LC.Localizer["Devices.MMCTaskRead"], anInfo.Label, anInfo.Letter));
							aNPTask.TaskData = anInfo;
							count++;
						}
					}
				}
				if (count > 0)
				{
					task.EndTask(String.Format(LC.Localizer["Devices.MMCDisksFound"], count), MMCMngrTaskStatus.Ok, 100);
				}
				else
				{
					task.EndTask(LC.Localizer["Devices.MMCDisksNotFound"], MMCMngrTaskStatus.Error, 0);
					UpdateTask(task);
					ErrorProcess();
					return;
				}
				UpdateTask(task);
				this.Refresh();
				NextTask();
			}
			catch (Exception exc)
			{
				Logs.Log(Logs.LogLevel.Error, exc);
				task.EndTask(LC.Localizer["Devices.MMCDisksScanErr"], MMCMngrTaskStatus.Error);
				UpdateTask(task);
				ErrorProcess();
				return;
			}
		}

		/// <summary>
		/// A reader created here is kept for the following ReadDisk tasks, so its events are
		/// subscribed only once per run. StartReadFile only starts the work; the outcome arrives
		/// through OnReadEndProcess or OnReadError.
		/// </summary>
		private void ReadDisc(MMCMngrTask task)
		{
			try
			{
				if (mReader == null)
				{
					mReader = new MemoryCardManager();
					mReader.EndProcessEvent += new MemoryCardManager.EndProcess(OnReadEndProcess);
					mReader.ErrorProcessEvent += new MemoryCardManager.ErrorProcess(OnReadError);
					mReader.ProgressEvent += new MemoryCardManager.Progress(OnReadProgress);
					mReader.DeletingStartEvent += new MemoryCardManager.DeletingProcessStart(OnDeletingStart);
				}
				RemovebleDiskInfo anInfo = (RemovebleDiskInfo) task.TaskData;
				mReader.StartReadFile(anInfo.Letter, AGS.Config.GetValue("/Main/MMCManager/WorkDir", AGS.MmcDir));
				UpdateTask(task);
			}
			catch (Exception exc)
			{
				Logs.Log(Logs.LogLevel.Error, exc);
				task.EndTask(LC.Localizer["Devices.MMCDisksReadErr"], MMCMngrTaskStatus.Error);
				UpdateTask(task);
				ErrorProcess();
				return;
			}
		}

		/// <summary>
		/// Stops with a configuration error when the work and move directories are the same.
		/// Otherwise each file becomes one SendFile task in the order given by sorting the
		/// MMCFileInfo list, the events are subscribed before sending starts, and the move
		/// directory is passed only when MoveFiles is set.
		/// </summary>
		private void PrepareSend(MMCMngrTask task)
		{
			try
			{
				if (AGS.Config.GetValue("/Main/MMCManager/WorkDir", AGS.MmcDir) == AGS.Config.GetValue("/Main/MMCManager/MoveDir", AGS.MmcSendedCopyDir))
				{
					TorlafenMessageBox.Show(LC.Localizer["Devices.MMCConfigDirDupl"], LC.Localizer["ConfigTools.FormConfig"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Warning);
					task.EndTask(LC.Localizer["Devices.MMCConfigError"], MMCMngrTaskStatus.Error, 0);
					UpdateTask(task);
					ErrorProcess();
					return;
				}
				if (mSender == null)
				{
					mSender = new MMCSender2();
				}
				System.IO.FileInfo[] anInfos = mSender.CheckDirectory(AGS.Config.GetValue("/Main/MMCManager/WorkDir", AGS.MmcDir));
				if (anInfos.Length > 0)
				{
					List<MMCFileInfo> anInfosSort = new List<MMCFileInfo>();
					foreach (FileInfo anInfo in anInfos)
					{
						MMCFileInfo aNPInfo = new MMCFileInfo();
						aNPInfo.FullName = anInfo.FullName;
						aNPInfo.Name = anInfo.Name;
						aNPInfo.Size = anInfo.Length;
						aNPInfo.CreateTime = anInfo.CreationTime;
						anInfosSort.Add(aNPInfo);
					}
					anInfosSort.Sort();
					foreach (MMCFileInfo anInfo in anInfosSort)
					{
						string aName = System.IO.Path.GetFileNameWithoutExtension(anInfo.FullName);
						// Size is shown in megabytes with two decimals: 5,242,880 bytes gives
						// "5.00 MB".
						MMCMngrTask aNPTask = AddTask(MMCMngrTaskType.SendFile, string.Format("{0} [{1:F2} MB]", aName, anInfo.Size / 1024.0F / 1024.0F));
						aNPTask.TaskData = anInfo;
					}
					mSender.SetUserAuthorizationData(AGS.LicenseKey.DocumentText, AGS.Glob.User.Login, AGS.CurrentDBName);
					mSender.EndProcessEvent += new MMCSender2.EndProcess(OnEndSendProcess);
					mSender.EndSendFileEvent += new MMCSender2.EndSendFile(OnEndSendFile);
					mSender.ErrorProcessEvent += new MMCSender2.ErrorProcess(OnSendError);
					mSender.ProgressEvent += new MMCSender2.Progress(OnSendProgress);
					if (!AGS.Config.GetValue("/Main/MMCManager/MoveFiles", false))
						mSender.StartSendFiles(AGS.ACAddress, AGS.Config.Server.MMCPort, AGS.Config.GetValue("/Main/MMCManager/WorkDir", AGS.MmcDir), AGS.Config.GetValue("/Main/MMCManager/CompressFiles", true));
					else
						mSender.StartSendFiles(AGS.ACAddress, AGS.Config.Server.MMCPort, AGS.Config.GetValue("/Main/MMCManager/WorkDir", AGS.MmcDir), AGS.Config.GetValue("/Main/MMCManager/MoveDir", AGS.MmcSendedCopyDir), AGS.Config.GetValue("/Main/MMCManager/CompressFiles", true));
				}
				// An empty directory ends the run with an error; otherwise NextTask shows the
				// first SendFile task while mSender works.
				if (anInfos.Length > 0)
				{
					task.EndTask(String.Format(LC.Localizer["Devices.MMCFilesToSend"], anInfos.Length), MMCMngrTaskStatus.Ok, 100);
				}
				else
				{
					task.EndTask(LC.Localizer["Devices.MMCFilesNotFound"], MMCMngrTaskStatus.Error, 0);
					UpdateTask(task);
					ErrorProcess();
					return;
				}
				UpdateTask(task);
				this.Refresh();
				NextTask();
			}
			catch (ArgumentException arg)
			{
				Logs.Log(Logs.LogLevel.Error, arg);
				task.EndTask(LC.Localizer["Devices.MMCConfigError"], MMCMngrTaskStatus.Error);
				UpdateTask(task);
				ErrorProcess();
				return;
			}
			catch (AuthorizationException exA)
			{
				Logs.Log(Logs.LogLevel.Error, exA);
				// A status not listed here leaves the task without EndTask, yet the run still ends
				// through ErrorProcess.
				switch (exA.Status)
				{
					case Shared.Communication3.AuthorizationStatus.NoPermissionForModule:
						task.EndTask(LC.Localizer["Devices.MMCSendError"], MMCMngrTaskStatus.Error);
						break;
					case Shared.Communication3.AuthorizationStatus.LicenseExpiration:
						task.EndTask(LC.Localizer["Message.AuthLicenseExpiration"], MMCMngrTaskStatus.Error);
						break;
					case Shared.Communication3.AuthorizationStatus.LicenseFail:
						task.EndTask(LC.Localizer["Message.AuthLicenseFail"], MMCMngrTaskStatus.Error);
						break;
					case Shared.Communication3.AuthorizationStatus.ModuleAccessFail:
						task.EndTask(LC.Localizer["Message.AuthModuleAccessFail"], MMCMngrTaskStatus.Error);
						break;
					case Shared.Communication3.AuthorizationStatus.TooManyCopies:
						task.EndTask(LC.Localizer["Message.AuthTooManyCopies"], MMCMngrTaskStatus.Error);
						break;
					case Shared.Communication3.AuthorizationStatus.UnknownClientId:
						task.EndTask(LC.Localizer["Message.AuthUnknownClientID"], MMCMngrTaskStatus.Error);
						break;
					case Shared.Communication3.AuthorizationStatus.UnknownUser:
						task.EndTask(LC.Localizer["Message.AuthUnknownUser"], MMCMngrTaskStatus.Error);
						break;
					default:
						break;
				}

				UpdateTask(task);
				ErrorProcess();
				return;
			}
			catch (Shared.Communication3.ConnCloseException comC)
			{
				Logs.Log(Logs.LogLevel.Error, comC);
				task.EndTask(LC.Localizer["Message.BreakConnError"], MMCMngrTaskStatus.Error);
				UpdateTask(task);
				ErrorProcess();
				return;
			}
			catch (TimeoutException exT)
			{
				Logs.Log(Logs.LogLevel.Error, exT);
				task.EndTask(LC.Localizer["Message.TimeoutConnError"], MMCMngrTaskStatus.Error);
				UpdateTask(task);
				ErrorProcess();
				return;
			}
			catch (Exception ce)
			{
				Logs.Log(Logs.LogLevel.Error, ce);
				task.EndTask(LC.Localizer["Devices.MMCSendError"], MMCMngrTaskStatus.Error);
				UpdateTask(task);
				ErrorProcess();
				return;
			}
		}

		/// <summary>
		/// Progress keeps the reported count cast to int, and the MMCReadProgress text formats that
		/// value.
		/// </summary>
		void OnReadProgress(long sectorsReaded)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ProgressReadDelegate(OnReadProgress), new object[] { sectorsReaded });
				return;
			}
			mActTask.Progress = (int)sectorsReaded;
			UpdateTask(mActTask);
		}

		/// <summary>
		/// Switching ReadingActivity to Deleting makes UpdateTask use the MMCDeleteProgress text,
		/// and progress restarts at 0.
		/// </summary>
		void OnDeletingStart()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new DeletingStartDelegate(OnDeletingStart), new object[] { });
				return;
			}
			mActTask.ReadingActivity = MMCMngrReadTaskActivity.Deleting;
			mActTask.Progress = 0;
			UpdateTask(mActTask);
		}

		/// <summary>
		/// The message key is built from the enum name, so UserBreak looks up
		/// "Devices.MMCMsgUserBreak". RecordsNotFound moves on to the next task; UserBreak ends the
		/// run. Other codes only mark the task as an error, and if OnReadEndProcess follows, that
		/// status sends it to ErrorProcess.
		/// </summary>
		void OnReadError(ReadErrorCodes errCode)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ReadErrorDelegate(OnReadError), new object[] { errCode });
				return;
			}
			Logs.Log(Logs.LogLevel.Error, "MMCManager: Błąd odczytu danych - " + errCode.ToString());
			mActTask.EndTask(LC.Localizer["Devices.MMCMsg" + errCode.ToString()], MMCMngrTaskStatus.Error);
			UpdateTask(mActTask);
			if (errCode == ReadErrorCodes.RecordsNotFound)
			{
				mActTask.Progress = 100;
				UpdateTask(mActTask);
				NextTask();
			}
			if (errCode == ReadErrorCodes.UserBreak)
			{
				ErrorProcess();
			}
		}

		/// <summary>
		/// Only a task still in Process counts as read successfully, and its last progress value
		/// goes into the end message; any other state ends the run through ErrorProcess.
		/// </summary>
		void OnReadEndProcess()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EndReadDelegate(OnReadEndProcess), new object[] { });
				return;
			}
			if (mActTask != null && mActTask.Status == MMCMngrTaskStatus.Process)
			{
				mActTask.EndTask(String.Format(LC.Localizer["Devices.MMCReadEnd"], mActTask.Progress), MMCMngrTaskStatus.Ok, 100);
				UpdateTask(mActTask);
				NextTask();
				return;
			}

			ErrorProcess();
		}

		/// <summary>
		/// Remaining time is estimated from the whole run: elapsed divided by the completed
		/// fraction, minus elapsed. At 60 s and 25 % this gives 60 / 0.25 − 60 = 180 s, shown as
		/// "00:03:00". At 0 % the estimate stays 0, and negative results are clamped to 0.
		/// filePercent drives only the current file's row.
		/// </summary>
		void OnSendProgress(int percent, int filePercent)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ProgressSendDelegate(OnSendProgress), new object[] { percent, filePercent });
				return;
			}

			// Wyliczanie czasu pozostającego do zakończenia procesu.
			TimeSpan expiryTime = DateTime.Now - mStartTime.Value;
			TimeSpan remainingTime;

			double totalSeconds = 0;
			if (percent > 0)
				totalSeconds = expiryTime.TotalSeconds / (percent / 100.0) - expiryTime.TotalSeconds;

			if (totalSeconds < 0)
				totalSeconds = 0;
			remainingTime = TimeSpan.FromSeconds(totalSeconds);

			LRemainingTimeVal.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", (int)remainingTime.TotalHours, remainingTime.Minutes, remainingTime.Seconds);
			SendProgressBar.Value = percent;

			if (mActTask != null)
			{
				mActTask.Progress = filePercent;
				UpdateTask(mActTask);
			}
		}

		/// <summary>
		/// UserBreak stops the sender and ends the run. Other codes only mark the current file as
		/// an error; OnEndSendProcess later sees that status and calls ErrorProcess.
		/// </summary>
		void OnSendError(SendErrorCodes errCode)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new SendErrorDelegate(OnSendError), new object[] { errCode });
				return;
			}
			Logs.Log(Logs.LogLevel.Error, "MMCManager: Błąd wysyłania danych - " + errCode.ToString());
			mActTask.EndTask(LC.Localizer["Devices.MMCMsg" + errCode.ToString()], MMCMngrTaskStatus.Error);
			UpdateTask(mActTask);
			if (errCode == SendErrorCodes.UserBreak)
			{
				if (mSender != null)
				{
					mSender.Stop();
					mSender = null;
				}
				ErrorProcess();
			}
		}

		/// <summary>
		/// Marks the finished file as sent; NextTask then shows the next file, or calls EndProcess
		/// when none are left.
		/// </summary>
		void OnEndSendFile(string fName)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new SendFileDelegate(OnEndSendFile), new object[] { fName });
				return;
			}
			mActTask.EndTask(LC.Localizer["Devices.MMCFileSended"], MMCMngrTaskStatus.Ok, 100);
			UpdateTask(mActTask);
			NextTask();
		}

		/// <summary>
		/// After the last file, OnEndSendFile has already reached EndProcess and cleared mActTask,
		/// so nothing more happens here. A task that is no longer in Process means a send error,
		/// which ends the run as failed.
		/// </summary>
		void OnEndSendProcess()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EndSendDelegate(OnEndSendProcess), new object[] { });
				return;
			}
			if (mSender != null)
			{
				mSender.Stop();
				mSender = null;
			}
			if (mActTask != null)
			{
				if (mActTask.Status != MMCMngrTaskStatus.Process)
				{
					ErrorProcess();
					return;
				}
				NextTask();
			}
		}
		#region ILocalizable Members
		/// <summary>
		/// Metoda przetłumaczenia wszystkich opisów obsługiwanych przez moduł.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer == null)
				return;
			BtnStop.Text = LC.Localizer["Common.Button_Break"];
			BtnRead.Text = LC.Localizer["Common.Button_Read"];
			BtnSend.Text = LC.Localizer["Common.Button_Send"];
			LExpireTime.Text = LC.Localizer["Messages.Expire"];
			LRemainingTime.Text = LC.Localizer["Messages.Remaining"];
			ColTask.Text = LC.Localizer["Common.Task"];
			ColDescription.Text = LC.Localizer["Common.LabelDesc"];
			ColEndTime.Text = LC.Localizer["Devices.MMCTaskEndTime"];
			FormLogo.SetCancelLabel(LC.Localizer["Common.LabelClose"]);
		}
		#endregion

		#region IFormPlugin Members
		/// <summary>
		/// The order matters: Clear must run before the seed task is queued, and mStartTime must be
		/// set before NextTask because UpdateTask reads it. The read bar is set to full and
		/// animated rather than showing a percentage.
		/// </summary>
		private void OnBtnReadClick(object sender, EventArgs e)
		{
			BtnRead.Enabled = false;
			BtnSend.Enabled = false;
			BtnStop.Enabled = true;
			if (OnContentNotify != null)
				OnContentNotify(this, new ContentNotifyArgs(-1, EContentNotifyType.ModuleOpened));
			Clear();
			SendProgressBar.Visible = false;
			LRemainingTimeVal.Visible = false;
			LRemainingTime.Visible = false;
			ReadProgressBar.Visible = true;
			ReadProgressBar.Value = 100;
			ReadProgressBar.StartAnimation();
			AddTask(MMCMngrTaskType.CheckDisks, LC.Localizer["Devices.MMCScanDisks"]);
			mStartTime = DateTime.Now;
			NextTask();
		}

		/// <summary>
		/// Same sequence as reading, but it shows the percentage bar and the remaining-time labels
		/// and hides the animated bar.
		/// </summary>
		private void OnBtnSendClick(object sender, EventArgs e)
		{
			BtnRead.Enabled = false;
			BtnSend.Enabled = false;
			BtnStop.Enabled = true;
			if (OnContentNotify != null)
				OnContentNotify(this, new ContentNotifyArgs(-1, EContentNotifyType.ModuleOpened));
			Clear();
			SendProgressBar.Visible = true;
			LRemainingTime.Visible = true;
			LRemainingTimeVal.Visible = true;
			ReadProgressBar.Visible = false;
			ReadProgressBar.StopAnimation();
			AddTask(MMCMngrTaskType.PrepareSend, LC.Localizer["Devices.MMCSendPrepare"]);
			mStartTime = DateTime.Now;
			NextTask();
		}

		private void OnBtnStopClick(object sender, EventArgs e)
		{
			StopTask();
		}

		/// <summary>
		/// A temporary sender is used only to check whether files are still waiting in the work
		/// directory. An ArgumentException is logged and otherwise ignored, and the reference is
		/// released either way.
		/// </summary>
		private void OnFormShown(object sender, EventArgs e)
		{
			mSender = new MMCSender2();
			try
			{
				System.IO.FileInfo[] anInfos = mSender.CheckDirectory(AGS.Config.GetValue("/Main/MMCManager/WorkDir", AGS.MmcDir));
				if (anInfos.Length > 0)
					TorlafenMessageBox.Show(LC.Localizer["Devices.MMCFileWaitingForSend"], LC.Localizer["Messages.Info"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Information);
			}
			catch (ArgumentException arg)
			{
				Logs.Log(Logs.LogLevel.Error, arg);
			}
			mSender = null;
		}

		/// <summary>
		/// BtnStop is enabled only while a run is active, so closing when idle goes ahead. During a
		/// run the user must confirm the stop, or the close is cancelled.
		/// </summary>
		private void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (!BtnStop.Enabled)
				return;
			if (!StopTask())
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// While a run is active the close button only minimizes the form, so the workers keep
		/// going.
		/// </summary>
		private void OnCancelClick(object sender, EventArgs e)
		{
			if (BtnStop.Enabled)
			{
				this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			}
			else
			{
				this.Close();
			}
		}

		private void OnHelpClick(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FMMCManager");
		}

		/// <summary>
		/// Static, so every instance of the form shares the same FormInfo, and setting Info on one
		/// changes it for all.
		/// </summary>
		private static FormInfo mFormInfo = null;
		private MMCSender2 mSender;
		private MemoryCardManager mReader;
		private List<MMCMngrTask> mTasks;
		/// <summary>
		/// Start of the current run; the elapsed and remaining times are measured from it.
		/// </summary>
		private DateTime? mStartTime;
		/// <summary>
		/// Task currently running. It is null before a run and after EndProcess, which the send-end
		/// handler relies on.
		/// </summary>
		private MMCMngrTask mActTask;
		public FormInfo Info
		{
			get
			{
				return mFormInfo; 
			}
			set
			{
				mFormInfo = value;
			}
		}

		public System.Drawing.Icon FormIcon
		{
			get 
			{
				return this.Icon;
			}
		}

		/// <summary>
		/// No extra images are provided; callers get null.
		/// </summary>
		public Dictionary<EFormImage, Image> FormImages
		{
			get 
			{
				return null;
			}
		}

		public event ContentNotifyHandler OnContentNotify;
		#endregion

		#region IContentNotify Members
		/// <summary>
		/// Always reports -1, and the setter ignores the value.
		/// </summary>
		public int ActIndex
		{
			get
			{
				return -1;
			}
			set
			{
			}
		}

		public ContentNotifyArgs ActState
		{
			get 
			{
				return null;
			}
		}
		#endregion

		#region IFormCommunication Members

		/// <summary>
		/// Declared for the interface; nothing in this class raises it.
		/// </summary>
		public event FormMessageHandler OnFormMessage;

		public FormMessageHandler FormMessageInt
		{
			get
			{
				return null;
			}
		}

		public FormMessageHandler FormMessage
		{
			get
			{
				return null;
			}
		}
		#endregion
	}
}
