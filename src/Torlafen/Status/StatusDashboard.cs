/*
 * Polls the selected monitored object on a timer and feeds speed, engine speed, voltage, fuel
 * percentage, ignition and distance into the dashboard control, redrawing only when the packet
 * differs from the last one shown. RefreshData reads the object's parameters under
 * StatusWorker.StatusLocker and starts two background workers: one reads the tank capacity used
 * for the fuel percentage and caches it per object, the other reads the photo of the worker named
 * by an RFID parameter. Their completion handlers check that the selection has not moved on before
 * updating the packet or the photo box. Nothing refreshes until InitContent starts the timer.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils;

using Torlafen.Devices;
using Torlafen.DataTypes;
using Torlafen.FuelAgregationDefs;
using Torlafen.CardFiles;
using Torlafen.ResData;

using FentaTo.Log;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;


namespace Torlafen.Status
{
	public partial class StatusDashboard : DockContent, IFormInitialize, ILocalizable
	{
		/// <summary>
		/// Set from outside; any value of zero or below means no object is selected.
		/// </summary>
		public int SelectedMOIndex = -1;
		private int LastSelectedMOIndex = -1;
		private int SelectedWorkerIndex = -1;
		private int LastSelectedWorkerIndex = -1;
		/// <summary>
		/// mPacketNew is filled each tick and mPacketOld holds what the dashboard last got, so
		/// Equals between them decides whether to redraw.
		/// </summary>
		private DashboardPacket mPacketNew = new DashboardPacket();
		private DashboardPacket mPacketOld = new DashboardPacket();
		/// <summary>
		/// Tank capacity per object index; a stored null means the lookup found none, so no
		/// percentage is computed and no reload is started for that object.
		/// </summary>
		private Dictionary<int, double?> mDictFuel = new Dictionary<int, double?>();
		BackgroundWorker PhotoLoader = new BackgroundWorker();
		/// <summary>
		/// Worker whose photo PhotoLoader is reading, compared on completion to detect that the
		/// selection changed meanwhile.
		/// </summary>
		private int mPhotoWorkerIndex = -1;
		BackgroundWorker FuelCapacityLoader = new BackgroundWorker();

		public StatusDashboard()
		{
			InitializeComponent();
			Localize();
			ClearContent();

			PhotoLoader.DoWork += new DoWorkEventHandler(PhotoLoading);
			PhotoLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(PhotoLoadComplete);
			FuelCapacityLoader.DoWork += new DoWorkEventHandler(FuelCapacityLoading);
			FuelCapacityLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FuelCapacityLoadComplete);
		}

		public void Localize()
		{
			if (LC.Localizer != null)
				Text = LC.Localizer["StatusMod.StatusDashboard"];
		}

		public virtual bool InitContent()
		{
			RefreshTimer.Start();
			return true;
		}

		private void ClearContent()
		{
			ClearContent(true);
		}

		private void ClearContent(bool clearImg)
		{
			mPacketNew.Speed = 0;
			mPacketNew.Fuel = 0;
			mPacketNew.Voltage = 0;
			mPacketNew.EngineSpeed = 0;
			// Copying the zeroed packet into mPacketOld makes the next comparison start from this
			// zero state.
			dashBoard1.Start(mPacketNew);
			mPacketOld.Set(mPacketNew);

			if (clearImg)
				PBoxPhoto.Image = ResData.Properties.Resources.photoStand;
		}

		/// <summary>
		/// The product is taken before dividing so the ratio is not lost to integer truncation,
		/// e.g. w=86, a=120, b=180 gives 15480/120 = 129.
		/// </summary>
		public int Proportional(int w, int a, int b)
		{
			if (a == 0)
				return 0;

			int res = (int)(((w * b) / a) + 0.5);
			return res;
		}

		public void RefreshData()
		{
			bool mContentCleared = false;

			// Выходим, если не выбрано МО
			if (SelectedMOIndex <= 0)
			{
				// Clears only on the change to no selection, not on every tick.
				if (SelectedMOIndex != LastSelectedMOIndex)
				{
					LastSelectedMOIndex = SelectedMOIndex;
					ClearContent();
				}

				return;
			}

			lock (StatusWorker.StatusLocker)
			{
				// On a new object the worker tracking is reset so its RFID triggers a fresh photo
				// load, and mContentCleared lets the end of the method redraw zeros if the new
				// packet matches the reset one.
				if (SelectedMOIndex != LastSelectedMOIndex)
				{
					LastSelectedMOIndex = SelectedMOIndex;
					SelectedWorkerIndex =
                    LastSelectedWorkerIndex = -1;

					mPacketNew.Set(null);
					mPacketOld.Set(null);
					mContentCleared = true;
					SetDefaultWorkerPhoto();
				}

				MOInfo mCurrMO;
				// If the object is missing from the list nothing is updated this tick.
				if (!SGP.StatusEngine.MOList.TryGetValue(SelectedMOIndex, out mCurrMO))
					mCurrMO = null;

				if (mCurrMO != null)
				{
					mPacketNew.Ignition = GetIgnitionValue(mCurrMO);

					ParameterFloat mFloat = null;
					foreach (Parameter mParam in mCurrMO.ParamList.Values)
					{
						switch (mParam.ParamType)
						{
							case ParamTypes.Speed:
								mPacketNew.Speed = (mFloat = mParam as ParameterFloat).Value;
								break;
							case ParamTypes.EngineSpeed:
								mPacketNew.EngineSpeed = (mFloat = mParam as ParameterFloat).Value;
								break;
							case ParamTypes.FuelLevel:
								mFloat = mParam as ParameterFloat;
								GetFuel(mFloat.Value, mFloat.ID);
								break;
							case ParamTypes.Voltage:
								mPacketNew.Voltage = (mFloat = mParam as ParameterFloat).Value;
								break;
						}
						// Any RFID parameter sets the worker; the photo is reloaded only when that
						// worker differs from the last one.
						ParameterRFID mRFID = mParam as ParameterRFID;
						if( mRFID != null)
						{
							SelectedWorkerIndex = mRFID.IdWorker;
							if (SelectedWorkerIndex != LastSelectedWorkerIndex)
							{
								GetPhoto(SelectedWorkerIndex);
								LastSelectedWorkerIndex = SelectedWorkerIndex;
							}
						}
					}

					mPacketNew.Distance = GetDistance(mCurrMO);

					if (!mPacketNew.Equals(mPacketOld))
					{
						mPacketOld.Set(mPacketNew);
						dashBoard1.Start(mPacketNew);
					}
					else if (mContentCleared)
						ClearContent(false);
				}
			}
		}

		private void SetDefaultWorkerPhoto()
		{
			// читаем фотографию по умолчанию
			Bitmap mBmp = FEditPerson.GetDefaultImg("");

			// отображаем Бмп
			PaintPhotoOnDashBoard(mBmp);
		}

		/// <summary>
		/// Priority: odometer synced in km, then work timer synced in hours, then any initialized
		/// odometer, then any initialized work timer, otherwise 0.
		/// </summary>
		private double GetDistance(MOInfo moInfo)
		{
			// пробег из блока отслеживания по одометру
			if (moInfo.Odometer.Parameter != null
				&& moInfo.Odometer.Parameter.Initialized
				&& moInfo.Odometer.SynchIsInKm)
				return moInfo.Odometer.Odometer;

			// моточасы из блока отслеживания в часах
			if (moInfo.WorkTimer.Parameter != null
				&& moInfo.WorkTimer.Parameter.Initialized
				&& moInfo.WorkTimer.SynchIsInHours)
				return moInfo.WorkTimer.WorkTime;

			// пробег
			if (moInfo.Odometer.Parameter != null
				&& moInfo.Odometer.Parameter.Initialized)
				return moInfo.Odometer.Odometer;

			// моточасы
			if (moInfo.WorkTimer.Parameter != null
				&& moInfo.WorkTimer.Parameter.Initialized)
				return moInfo.WorkTimer.WorkTime;

			return 0;
		}

		private bool GetIgnitionValue(MOInfo moi)
		{
			if (moi.IgnitionOn == null)
				return false;
			return moi.IgnitionOn.Value;
		}

		/// <summary>
		/// With a cached capacity of 60 and a level of 30 the gauge gets 50. With no cache entry a
		/// load is started if the loader is idle; if it is busy, later ticks retry because the key
		/// is still missing.
		/// </summary>
		private void GetFuel(double value, int idParam)
		{
			mPacketNew.FuelValue = value;
			double? mTankCapacity;
			if (!mDictFuel.TryGetValue(SelectedMOIndex, out mTankCapacity))
			{
				if (!FuelCapacityLoader.IsBusy)
					FuelCapacityLoader.RunWorkerAsync(
						new FuelCapacityLoaderEventArgs(idParam, SelectedMOIndex, value));
			}
			else if (mTankCapacity != null)
			{
				if (mTankCapacity != 0)
					mPacketNew.Fuel = value / mTankCapacity.Value * 100;
			}
		}

		private void UpdateFuelCapacityDictionary(int selectedMoIndex, double? tank)
		{
			// Only the first result for an index is kept.
			if (!mDictFuel.ContainsKey(selectedMoIndex))
				try { mDictFuel.Add(selectedMoIndex, tank); }
				catch (Exception ex) { Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex); }
		}

		private float? GetFuelCupFromDb(int idParam)
		{
			float? tankCapacity = null;

			AggregationFuel mAF = new AggregationFuel();
			if (mAF.Read(idParam, true))
			{
				FuelAlgXMLConfig mAFConfig = new FuelAlgXMLConfig("FuelTorlafen");
				mAFConfig.LoadXML(mAF.ParamsXml);
				tankCapacity = mAFConfig.MainParameters.Capacity;
			}

			return tankCapacity;
		}

		/// <summary>
		/// Runs off the UI thread; on an exception Result stays null, so no cache entry is added
		/// and a later tick tries again.
		/// </summary>
		private void FuelCapacityLoading(object sender, DoWorkEventArgs e)
		{
			try
			{
				FuelCapacityLoaderEventArgs args = e.Argument as FuelCapacityLoaderEventArgs;
				if (args != null)
				{
					double? tankCapacity = GetFuelCupFromDb(args.IdParam);
					args.TankCapacity = tankCapacity == null ? null : (double?)tankCapacity;
                    e.Result = args;
				}
			}
			catch (Exception ex)
			{
                Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
			}
		}

		private void FuelCapacityLoadComplete(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Result == null)
				return;

            FuelCapacityLoaderEventArgs args = e.Result as FuelCapacityLoaderEventArgs;
            if (args != null)
			{
				UpdateFuelCapacityDictionary(args.SelectedIndex, args.TankCapacity);
                // The capacity is always cached, but the gauge is updated only if the same object
                // is still selected.
                if (SelectedMOIndex == args.SelectedIndex && args.TankCapacity != null && args.TankCapacity != 0)
					mPacketNew.Fuel = args.FuelValue / args.TankCapacity.Value * 100;
			}
		}

		/// <summary>
		/// The placeholder shows at once; if the loader is busy the request is dropped here and
		/// PhotoLoadComplete picks up the newer worker.
		/// </summary>
		private void GetPhoto(int idWorker)
		{
			PBoxPhoto.Image = ResData.Properties.Resources.photoStand;
			if (!PhotoLoader.IsBusy)
			{
				mPhotoWorkerIndex = idWorker;
				PhotoLoader.RunWorkerAsync(idWorker);
			}
		}

		private void PhotoLoading(object sender, DoWorkEventArgs e)
		{
			try
			{
				int mIdOper = (int)e.Argument;

				// читаем фотографию
                Bitmap mBmp = BasePersonalRead.GetImagePersonPhoto(mIdOper);

				e.Result = mBmp;
			}
			catch (Exception ex)
			{
				Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
			}
		}

		private void PhotoLoadComplete(object sender, RunWorkerCompletedEventArgs e)
		{
			// A result for a worker no longer selected is discarded and the current worker's photo
			// is loaded instead; -1 means no worker.
			if (mPhotoWorkerIndex != LastSelectedWorkerIndex)
			{
				if (LastSelectedWorkerIndex != -1)
					GetPhoto(LastSelectedWorkerIndex);
				return;
			}

			if (e.Result == null)
				return;

			Bitmap mBmp = e.Result as Bitmap;

			// отображаем Бмп
			PaintPhotoOnDashBoard(mBmp);
		}

		/// <summary>
		/// Scales to fit the box width minus 4, then its height, and centres the result. For a
		/// 90x135 box and a 172x258 photo: width becomes 86, height 86*258/172 = 129, x = 45-43 =
		/// 2, y = (int)(67-64+4.5) = 7.
		/// </summary>
		private void PaintPhotoOnDashBoard(Bitmap bmp)
		{
			PBoxPhoto.Image = ResData.Properties.Resources.photoStand;
			Graphics mPic = Graphics.FromImage(PBoxPhoto.Image);

			int mWidth = bmp.Width;
			int mHeight = bmp.Height;

			if (mWidth > PBoxPhoto.Width - 4)
			{
				mWidth = PBoxPhoto.Width - 4;
				mHeight = Proportional(mWidth, bmp.Width, bmp.Height);
			}
			if (mHeight > PBoxPhoto.Height)
			{
				mHeight = PBoxPhoto.Height;
				mWidth = Proportional(mHeight, bmp.Height, bmp.Width);
			}

			int x = 0;
			int y = 0;
			x = (int)((PBoxPhoto.Width / 2) - (mWidth / 2) + 0.5);
			y = (int)((PBoxPhoto.Height / 2) - (mHeight / 2) + 4.5);

			Rectangle mRect = new Rectangle(x, y, mWidth, mHeight);
			mPic.DrawImage(bmp, mRect);
			// Drawn after the photo so the clip image lies on top of it.
			mPic.DrawImage(ResData.Properties.Resources.photoClip, new Point(22, 0));
			PBoxPhoto.Refresh();
		}

		/// <summary>
		/// Fires at the designer's 2000 ms interval once InitContent has started the timer.
		/// </summary>
		private void RefreshTimer_Tick(object sender, EventArgs e)
		{
			RefreshData();
		}
	}
}
