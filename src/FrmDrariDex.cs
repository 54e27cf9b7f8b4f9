using System;
using System.Timers;
using System.Windows.Forms;
using Z.ExtensionMethods;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.DevToolsProtocolExtension;
using Mapster;
using AngleSharp;
using AngleSharp.Html.Dom;
using AngleSharp.Dom;
using Sunny.UI;
using Obsalin.Shared;
namespace Obsalin
{
    public partial class FrmDrariDex : FrmWithCallBack
    {
        private void ApplySessionState()
        {

            BtnContinue.Visible = false;

            if (Session.LastProcess == "")
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;

                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;

                Progres.Visible = true;
                BtnExportToExcel.Visible = false;

                Session.IsProcessing = true;
                Session.IsStopScroll = true;

                BtnProses.Text = ButtonCaptions.Current.Stop;
                BtnProses.Enabled = true;

                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;
                GetDetail();
            }
        }

        private void HideWaitingIndicator()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void ApplyFilterUrls()
        {
            var has_filter_urls = string.IsNullOrEmpty(Session.Cfg.FilterUrls);
            if (has_filter_urls is false)
            {
                var filter_url = Session.Cfg.FilterUrls.Split("췛");
                Browser.InitFilterUrl(filter_url, CoreWebView2WebResourceContext.All);
            }
        }

        private void SetIdleState()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;
            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;

            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;

            BtnProses.Text = ButtonCaptions.Current.Start;
            BtnProses.Enabled = true;

            Progres.Visible = false;
            BtnExportToExcel.Visible = Result.Datas.Count > 0;

            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;

            Session.LastUpdate = DateTime.Now;
            SaveSession(false);
        }

        private void AdvanceProgress()
        {
            Progres.Value += 1;
        }

    }
}
