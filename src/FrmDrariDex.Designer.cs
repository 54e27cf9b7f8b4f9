using System.Windows.Forms;
using Obsalin.Shared;

namespace Obsalin
{
    partial class FrmDrariDex
    {
        private FlowLayoutPanel Toolbar;
        private ComboBox Category;
        private NumericUpDown LimitResults;
        private ComboBox SaveToList;
        private Button BtnAddList;
        private Button BtnRefreshList;
        private Button BtnProses;
        private Button BtnContinue;
        private Button BtnOtherOptions;
        private Button BtnActions;
        private Button BtnExportToExcel;
        private ProgressBar Progres;
        private Label Waiting;
        private LeadGrid Result;
        private Microsoft.Web.WebView2.WinForms.WebView2 Browser;
        private System.Windows.Forms.Timer TimerWaiting;
        private System.Windows.Forms.Timer timerSaveSetting;
        private System.Windows.Forms.Timer timerSaveToDb;

        private void InitializeComponent()
        {
            Toolbar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Category = AddToToolbar(new ComboBox(), "Category");
            LimitResults = AddToToolbar(new NumericUpDown(), "LimitResults");
            SaveToList = AddToToolbar(new ComboBox(), "SaveToList");
            BtnAddList = AddToToolbar(new Button(), "BtnAddList", "Add list");
            BtnRefreshList = AddToToolbar(new Button(), "BtnRefreshList", "Refresh list");
            BtnProses = AddToToolbar(new Button(), "BtnProses", ButtonCaptions.Current.Start);
            BtnContinue = AddToToolbar(new Button { Visible = false }, "BtnContinue", "Continue");
            BtnOtherOptions = AddToToolbar(new Button(), "BtnOtherOptions", "Other options");
            BtnActions = AddToToolbar(new Button(), "BtnActions", "Actions");
            BtnExportToExcel = AddToToolbar(new Button { Visible = false }, "BtnExportToExcel", "Export to Excel");
            Progres = AddToToolbar(new ProgressBar { Visible = false }, "Progres");
            Waiting = AddToToolbar(new Label(), "Waiting", "Waiting for the browser...");
            Result = new LeadGrid { Name = "Result", Dock = DockStyle.Fill };
            Browser = new Microsoft.Web.WebView2.WinForms.WebView2 { Name = "Browser", Dock = DockStyle.Right, Width = 400 };
            TimerWaiting = new System.Windows.Forms.Timer { Enabled = true };
            timerSaveSetting = new System.Windows.Forms.Timer { Interval = 60000 };
            timerSaveSetting.Tick += timerSaveSetting_Tick;
            timerSaveToDb = new System.Windows.Forms.Timer();
            BtnProses.Click += BtnProses_Click;
            Load += FrmDrariDex_Load;
            Controls.AddRange(new Control[] { Result, Browser, Toolbar });
            ClientSize = new System.Drawing.Size(1100, 600);
            Text = "Obsalin";
        }

        private T AddToToolbar<T>(T control, string name, string text = "") where T : Control
        {
            control.Name = name;
            control.Text = text;
            control.AutoSize = text != "";
            Toolbar.Controls.Add(control);
            return control;
        }
    }
}
