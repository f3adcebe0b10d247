using System;
using System.ComponentModel;
using System.Data;

using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
	/// <summary>
	/// Holds the entry, result and chart tables of one report in a single DataSet, together with
	/// read progress and report parameters.
	/// </summary>
	public class ReportDataSet: IReportDataObject, IDisposable
	{
		private string mCaption = "Report";
		private string mSymbol = "Report";
		/// <summary>
		/// Время генерации.
		/// </summary>
		private DateTime mGenerationDate = DateTime.MinValue;
		/// <summary>
		/// Count of fetched rows.
		/// </summary>
		private int mRowsFetched = -1;

		/// <summary>
		/// Заголовок.
		/// </summary>
		private string mTitle;
		/// <summary>
		/// Параметры отчета.
		/// </summary>
		private IReportParameters mParameters;
		/// <summary>
		/// Набор.
		/// </summary>
		private DataSet mDataSet;
		/// <summary>
		/// Таблица с результатом.
		/// </summary>
		private DataTable mResultTable;
		/// <summary>
		/// Таблица для графика.
		/// </summary>
		private DataTable mChartTable;
		/// <summary>
		/// Таблица с исходными данными.
		/// </summary>
		private DataTable mEntryTable;
		/// <summary>
		/// Используется результирующая таблица.
		/// </summary>
		private bool mUseResultTable;
		/// <summary>
		/// Указатель на BackgroundWorker-а.
		/// </summary>
		private BackgroundWorker mBWorker;
		/// <summary>
		/// Доп.информация (промежуточные корректировки результатов).
		/// </summary>
		private object mExtraData;

		public ReportDataSet()
		{
			mDataSet = new DataSet();
			mEntryTable = new DataTable();
			mResultTable = new DataTable();
			mChartTable = new DataTable();

			((System.ComponentModel.ISupportInitialize)(this.EntryTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ResultTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartTable)).BeginInit();
			// 
			// EntryTable
			// 
			this.mEntryTable.TableName = "EntryTable";
			// 
			// ResultTable
			// 
			this.mResultTable.TableName = "ResultTable";
			// 
			// ChartTable
			// 
			this.mChartTable.TableName = "ChartTable";
			// 
			// mDataSet
			// 
			this.mDataSet.Tables.AddRange(new DataTable[] {
            this.mEntryTable,
            this.mResultTable,
			this.mChartTable});

			((System.ComponentModel.ISupportInitialize)(this.EntryTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ResultTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartTable)).EndInit();
		}

		#region IReportDataObject Члены

		/// <summary>
		/// Fields are nulled after disposal, so later calls such as Clear or AddEntryCol throw.
		/// </summary>
		public virtual void Dispose()
		{
			mEntryTable.Dispose();
			mResultTable.Dispose();
			mChartTable.Dispose();
			mDataSet.Dispose();
			mEntryTable = null;
			mResultTable = null;
			mChartTable = null;
			mDataSet = null;
		}

		public BackgroundWorker BWorker
		{
			set
			{
				mBWorker = value;
			}
		}

		public void Tick(int rows)
		{
			if (mBWorker == null)
				return;

			// Only reports progress while a worker is attached and busy. Progress is fixed at 1;
			// the message carries the row count.
			lock (LC.Localizer)
			{
				if (mBWorker.IsBusy)
					mBWorker.ReportProgress(1,
						string.Format(LC.Localizer["StdReports.DtReadTick"], rows));
			}
		}

		/// <summary>
		/// Requires BWorker to have been set.
		/// </summary>
		public bool CancellationPending
		{
			get
			{
				return mBWorker.CancellationPending;
			}
		}

		/// <summary>
		/// Создает колонку с заданным именем.
		/// </summary>
		/// <param name="dt">таблица с данными</param>
		/// <param name="name">имя колонки</param>
		/// <returns>Созданная колонка</returns>
		public DataColumn AddColumn(DataTable dt, string name)
		{
			// Creates a text column and adds it to dt.
			return AddColumn(dt, name, typeof(string));
		}

		/// <summary>
		/// Creates the column and adds it to dt in one step.
		/// </summary>
		public DataColumn AddColumn(DataTable dt, string name, Type typ)
		{
			DataColumn dc = new DataColumn(name, typ);
			dt.Columns.Add(dc);
			return dc;
		}

		public DataColumn AddEntryCol(string name)
		{
			return AddColumn(mEntryTable, name);
		}

		public DataColumn AddChartCol(string name)
		{
			return AddColumn(mChartTable, name);
		}

		public DataColumn AddResultCol(string name)
		{
			return AddColumn(mResultTable, name);
		}

		public void Clear()
		{
			// Removes rows from every table in the set but keeps their columns.
			mDataSet.Clear();
		}

		public string Caption
		{
			get
			{
				return mCaption;
			}
			set
			{
				mCaption = value;
			}
		}

		public string Symbol
		{
			get
			{
				return mSymbol;
			}
			set
			{
				mSymbol = value;
			}
		}

		public string Title
		{
			get
			{
				return mTitle;
			}
			set
			{
				mTitle = value;
			}
		}

		public bool UseResultTable
		{
			get
			{
				return mUseResultTable;
			}
			set
			{
				mUseResultTable = value;
			}
		}

		public DataTable EntryTable
		{
			get
			{
				return mEntryTable;
			}
			private set
			{
				mEntryTable = value;
			}
		}

		public DataTable ResultTable
		{
			get
			{
				return mResultTable;
			}
			// Replacing the table here does not change mDataSet, which keeps the table added in
			// the constructor.
			set
			{
				mResultTable = value;
			}
		}

		public virtual DataTable ExportTable
		{
			get
			{
				// Exports the result table only when UseResultTable is set, otherwise the entry
				// table.
				if (mUseResultTable)
					return mResultTable;
				return mEntryTable;
			}
		}

		public DataTable ChartTable
		{
			get
			{
				return mChartTable;
			}
			private set
			{
				mChartTable = value;
			}
		}

		public DataSet DataSet
		{
			get
			{
				return mDataSet;
			}
			set
			{
				mDataSet = value;
			}
		}

		/// <summary>
		/// Добавочная информация (например, промежуточные рассчеты).
		/// </summary>
		public object ExtraData
		{
			get { return mExtraData; }
			set { mExtraData = value; }
		}

		/// <summary>
		/// Прочитать данные согласно полученным параметрам.
		/// </summary>
		public virtual bool ReadData(IReportParameters param)
		{
			mGenerationDate = DateTime.Now;
			return true;
		}

		/// <summary>
		/// Получить и подготовить данные.
		/// </summary>
		public virtual bool ReadData()
		{
			mGenerationDate = DateTime.Now;
			return true;
		}

		/// <summary>
		/// Пересчет и дополнение данных согласно установленным параметрам.
		/// </summary>
		public virtual bool Recalculate()
		{
			return true;
		}

		/// <summary>
		/// Параметры отчета.
		/// </summary>
		public virtual IReportParameters Parameters
		{
			get
			{
				return mParameters;
			}
			set
			{
				mParameters = value;
			}
		}

		/// <summary>
		/// Время генерации.
		/// </summary>
		public DateTime GenerationDate
		{
			get { return mGenerationDate; }
		}

		/// <summary>
		/// Count of fetched rows.
		/// </summary>
		public int RowsFetched
		{
			// -1 until a reader sets the count.
			get { return mRowsFetched; }
			set { mRowsFetched = value; }
		}
		#endregion
	}
}
