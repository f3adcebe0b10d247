namespace BradeZaUpdateSvc
{
    partial class ProjectInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MCUpdateSvcProcInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.MCUpdateSvcInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // MCUpdateSvcProcInstaller
            // 
            this.MCUpdateSvcProcInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.MCUpdateSvcProcInstaller.Password = null;
            this.MCUpdateSvcProcInstaller.Username = null;
            // 
            // MCUpdateSvcInstaller
            // 
            this.MCUpdateSvcInstaller.Description = "Usługa uruchamiana podczas aktualizacji aplikacji BradeZa";
            this.MCUpdateSvcInstaller.DisplayName = "BradeZa Update";
            this.MCUpdateSvcInstaller.ServiceName = "BradeZaUpdate";
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.MCUpdateSvcProcInstaller,
            this.MCUpdateSvcInstaller});

        }

        #endregion

        private System.ServiceProcess.ServiceProcessInstaller MCUpdateSvcProcInstaller;
        private System.ServiceProcess.ServiceInstaller MCUpdateSvcInstaller;
    }
}
