/*
 * Describes a "Statistics" module (id 9700) with four data forms and works as their factory. It
 * keeps at most one live instance per form name in mActiveForms. FormFactory returns the existing
 * form if it is not disposing or disposed, and otherwise drops the stale entry and builds a new
 * form matched by UniqName. FormClosed clears the form's IsOpen flag and removes its entry, so the
 * next request creates a new instance. FormIsCreated uses the same liveness test as FormFactory,
 * without creating anything.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using System.Resources;
using System.Reflection;
using WebApiLibrary.Permissions;

namespace Torlafen.Reports
{
    /// <summary>
    /// Информация о модуле статистики
    /// </summary>
    public class StatisticsModuleInfo : IModulePlugin, IGrantable
    {
        /// <summary>
        /// Список форм модуля
        /// </summary>
        List<FormInfo> mFormList;

        /// <summary>
        /// Keyed by FormInfo.UniqName. An entry leaves the map when its form closes, when
        /// RemoveForm is called, or when FormFactory finds it disposing or disposed.
        /// </summary>
        private Dictionary<string, ContainerControl> mActiveForms;

        /// <summary>
        /// Created on first read of ConfigCanvas; the constructor leaves it null.
        /// </summary>
        private List<IConfigCanvas> mConfigCanvas;

		#region Конструктор и финализатор
		/// <summary>
		/// Конструктор
		/// </summary>
		public StatisticsModuleInfo()
		{
			// All four forms carry module id 9700, the same value as IdObject, and form ids 9701
			// to 9704. Their localized title, description and menu text are looked up once, here,
			// when the constructor runs.
			mFormList = new List<FormInfo>();

			mFormList.Add(new FormInfo(
				9700,												//ID_MODFORM
				9701,												//ID_FORM
				"RURA_U",											//UNIQ_NAME
				EFormType.Data,										//FORM_TYPE
				EGrantObjType.ModuleForm,							//TYPE_OBJECT
				LC.Localizer["StdReports.RURA_U_Title"],			//NAME_FULL
				LC.Localizer["StdReports.RURA_U_Desc"],				//DESCRIPTION
				LC.Localizer["StdReports.RURA_U_Menu"],				//NAME_MENU
				EDialogType.NoDialog,								//MDI_NAME
				Torlafen.ResData.Properties.Resources.Stats16,			//IMAGE_NEWS
                (ClientPermission)37                         //TRAFF_RULE_MASK
                )
			);
			mFormList.Add(new FormInfo(
				9700,												//ID_MODFORM
				9702,												//ID_FORM
				"RURA_R",											//UNIQ_NAME
				EFormType.Data,										//FORM_TYPE
				EGrantObjType.ModuleForm,							//TYPE_OBJECT
				LC.Localizer["StdReports.RURA_R_Title"],			//NAME_FULL
				LC.Localizer["StdReports.RURA_R_Desc"],				//DESCRIPTION
				LC.Localizer["StdReports.RURA_R_Menu"],				//NAME_MENU
				EDialogType.NoDialog,								//MDI_NAME
				Torlafen.ResData.Properties.Resources.Stats16,			//IMAGE_NEWS
                (ClientPermission)37                         //TRAFF_RULE_MASK
                )
			);
			mFormList.Add(new FormInfo(
				9700,												//ID_MODFORM
				9703,												//ID_FORM
				"RURASZ_U",											//UNIQ_NAME
				EFormType.Data,										//FORM_TYPE
				EGrantObjType.ModuleForm,							//TYPE_OBJECT
				LC.Localizer["StdReports.RURASZ_U_Title"],			//NAME_FULL
				LC.Localizer["StdReports.RURASZ_U_Desc"],			//DESCRIPTION
				LC.Localizer["StdReports.RURASZ_U_Menu"],			//NAME_MENU
				EDialogType.NoDialog,								//MDI_NAME
				Torlafen.ResData.Properties.Resources.Stats16,			//IMAGE_NEWS
                (ClientPermission)37                         //TRAFF_RULE_MASK
                )
			);
			mFormList.Add(new FormInfo(
				9700,												//ID_MODFORM
				9704,												//ID_FORM
				"RURASZ_UR",										//UNIQ_NAME
				EFormType.Data,										//FORM_TYPE
				EGrantObjType.ModuleForm,							//TYPE_OBJECT
				LC.Localizer["StdReports.RURASZ_UR_Title"],			//NAME_FULL
				LC.Localizer["StdReports.RURASZ_UR_Desc"],			//DESCRIPTION
				LC.Localizer["StdReports.RURASZ_UR_Menu"],			//NAME_MENU
				EDialogType.NoDialog,								//MDI_NAME
				Torlafen.ResData.Properties.Resources.Stats16,			//IMAGE_NEWS
                (ClientPermission)37                         //TRAFF_RULE_MASK
                )
			);
			
			// Starts empty; entries are added only by FormFactory.
			mActiveForms = new Dictionary<string, ContainerControl>();
		}
		#endregion


		#region IModulePlugin Members

		public string UniqName
		{
			get { return "Statistics"; }
		}

		public EGrantObjType ObjectType
		{
			get { return EGrantObjType.Module; }
		}

		public string ModuleVersion
		{
			get { return "1.0.0"; }
		}

		public string ModuleGroup
		{
			get { return "Standard"; }
		}

		public ushort IdObject
		{
			// Matches the ID_MODFORM value given to each form in the constructor.
			get { return 9700; }
		}

		public string Description
		{
			// Unlike the form texts, this description is looked up in LC.Localizer on every read.
			get { return LC.Localizer["StdReports.StatisticsModuleDesc"]; }
		}

		public Icon ModuleIcon
		{
			get { return null; }
		}

		public List<FormInfo> Forms
		{
			get { return mFormList; }
		}

        public List<IConfigCanvas> ConfigCanvas
        {
            get
            {
                // Every read after the first returns the same list, so items callers add to it are
                // kept.
                if (mConfigCanvas == null)
                {
                    mConfigCanvas = new List<IConfigCanvas>();
                }
                return mConfigCanvas;
            }
        }

		#endregion

		#region IFormPlugin

		/// <summary>
		/// Returns true only for a registered form that is neither disposing nor disposed. A
		/// disposed entry stays in the map until FormFactory or RemoveForm drops it.
		/// </summary>
		public bool FormIsCreated(FormInfo formInfo)
		{
			ContainerControl activeForm;
						
			if (mActiveForms.TryGetValue(formInfo.UniqName, out activeForm))
			{
				if (!activeForm.Disposing && !activeForm.IsDisposed)
					return true;
			}
			
			return false;
		}

		/// <summary>
		/// Создание формы
		/// </summary>
		/// <param name="formInfo">Информация о форме</param>
		/// <param name="isNew">true - форма создана новая</param>
		/// <returns>Форму</returns>
		public ContainerControl FormFactory(FormInfo formInfo, out bool isNew)
		{
			// isNew stays false when an existing live form is returned and when the name is
			// unknown.
			isNew = false;
			ContainerControl newForm;


			if (mActiveForms.TryGetValue(formInfo.UniqName, out newForm))
			{
				if (!newForm.Disposing && !newForm.IsDisposed)
					return newForm;
			}
			// Removing an absent key is harmless, and removing a stale one lets the Add calls
			// below succeed without a duplicate-key exception.
			mActiveForms.Remove(formInfo.UniqName);

			// Names are compared with ==, which is ordinal and case-sensitive, so "rura_u" matches
			// no branch.
			if (formInfo.UniqName == "RURA_U")
			{
				RuraUForm form = new RuraUForm();
				form.Info = formInfo;
				form.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form);
				((Form)form).FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form;
			}
			else if (formInfo.UniqName == "RURA_R")
			{
				RuraRForm form = new RuraRForm();
				form.Info = formInfo;
				form.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form);
				((Form)form).FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form;
			}
			else if (formInfo.UniqName == "RURASZ_U")
			{
				RuraSzUForm form = new RuraSzUForm();
				form.Info = formInfo;
				form.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form);
				((Form)form).FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form;
			}
			else if (formInfo.UniqName == "RURASZ_UR")
			{
				RuraSzUrForm form = new RuraSzUrForm();
				form.Info = formInfo;
				form.Info.IsOpen = true;
				mActiveForms.Add(formInfo.UniqName, form);
				((Form)form).FormClosed += new FormClosedEventHandler(FormClosed);
				isNew = true;
				return form;
			}
			
			// An unrecognized UniqName yields null, after any stale entry under that name has been
			// removed.
			return null;
		}

		public bool RemoveForm(FormInfo formInfo)
		{
			// Returns false when no form is registered under that name.
			return mActiveForms.Remove(formInfo.UniqName);
		}


		void FormClosed(object sender, FormClosedEventArgs e)
		{
			// A sender that does not implement IFormPlugin is ignored, and its entry stays until
			// FormFactory finds it disposing or disposed.
			IFormPlugin form = sender as IFormPlugin;
			if (form != null)
			{
				form.Info.IsOpen = false;
				// form.Info is the FormInfo that FormFactory assigned, so its UniqName is the same
				// key the form was registered under.
				RemoveForm(form.Info);
			}
		}

		#endregion
	}
}
