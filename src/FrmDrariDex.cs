/*
 * Visits each of the session's target URLs in the embedded WebView2 browser, reads the page text
 * as JSON, and adds each user record to the lead grid or replaces the one already there. The
 * grid's list wraps the session's results, so the grid and the session hold the same leads. The
 * start button runs ApplySessionState, which locks the controls and starts GetDetail. GetDetail
 * stops early once IsProcessing is cleared and then calls SetIdleState, which unlocks the controls
 * and writes the session to disk. While a run is active, a timer also saves the session at
 * intervals.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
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
        private readonly AppSession Session;

        public FrmDrariDex(AppSession session)
        {
            InitializeComponent();
            Session = session;
            // Datas wraps Session.Results, so a lead added or replaced in the grid is in the session too.
            Result.Datas = new BindingList<Lead>(Session.Results);
        }

        private async void FrmDrariDex_Load(object sender, EventArgs e)
        {
            // CoreWebView2 is null until this await finishes, so the URL filters can only be
            // applied after it.
            await Browser.EnsureCoreWebView2Async();
            ApplyFilterUrls();
            HideWaitingIndicator();
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            // A click during a run only clears the flag; GetDetail sees it at the top of its next
            // pass, so the current page and delay finish before the form goes idle.
            if (Session.IsProcessing)
                Session.IsProcessing = false;
            else
                ApplySessionState();
        }

        private void timerSaveSetting_Tick(object sender, EventArgs e)
        {
            SaveSession(true);
        }

        private async void GetDetail()
        {
            Progres.Value = 0;
            // AdvanceProgress runs once per target, including ones that failed to load, so Value
            // reaches Maximum only if the loop runs to the end.
            Progres.Maximum = Session.Targets.Count;
            var random = new Random();
            foreach (var target in Session.Targets)
            {
                if (!Session.IsProcessing)
                    break;
                var text = await LoadPageText(target.Url);
                if (text == null)
                {
                    Session.Logs.Add(new Log { Time = DateTime.UtcNow, Message = $"Target {target.Id} did not load: {target.Url}" });
                }
                else
                {
                    var data = JsonConvert.DeserializeObject<OlxUser>(text).data;
                    // With IsSaveOnlyHasPhone set, a record whose phone is null or empty is only
                    // counted as ignored and is never stored.
                    if (Session.Cfg.IsSaveOnlyHasPhone && string.IsNullOrEmpty(data.phone))
                    {
                        Session.JmlIgnored++;
                    }
                    else
                    {
                        var lead = new Lead { Id = data.id, Name = data.name, Phone = data.phone };
                        // Datas wraps Session.Results, so this index also points at the same lead
                        // in Datas for the replacement below.
                        var index = Session.Results.FindIndex(r => r.Id == lead.Id);
                        if (index < 0)
                        {
                            Result.Datas.Add(lead);
                            Session.JmlInsert++;
                        }
                        else
                        {
                            Result.Datas[index] = lead;
                            Session.JmlUpdate++;
                        }
                    }
                }
                AdvanceProgress();
                // Next excludes its upper bound, hence the +1; with min 3 and max 5 the wait is 3,
                // 4 or 5 seconds, and it follows the last target too.
                await Task.Delay(random.Next(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax + 1) * 1000);
            }
            SetIdleState();
        }

        // The page's text as Browser shows it, or null when the page did not load.
        private async Task<string> LoadPageText(string url)
        {
            // The completion source turns the navigation event into an awaitable result;
            // TrySetResult ignores any further completions.
            var loaded = new TaskCompletionSource<bool>();
            EventHandler<CoreWebView2NavigationCompletedEventArgs> completed = (sender, e) => loaded.TrySetResult(e.IsSuccess);
            Browser.CoreWebView2.NavigationCompleted += completed;
            Browser.CoreWebView2.Navigate(url);
            var isSuccess = await loaded.Task;
            // Removing the handler keeps later navigations from reaching this call's completion
            // source.
            Browser.CoreWebView2.NavigationCompleted -= completed;
            // ExecuteScriptAsync returns its result as JSON, so the text comes back quoted and
            // escaped; deserializing it gives the plain text.
            return isSuccess ? JsonConvert.DeserializeObject<string>(await Browser.CoreWebView2.ExecuteScriptAsync("document.body.innerText")) : null;
        }

        private void SaveSession(bool isAutoSave)
        {
            if (isAutoSave)
                Session.LastUpdate = DateTime.UtcNow;
            // The file is named after the session code, sits in the working directory and is
            // overwritten on each save.
            System.IO.File.WriteAllText(Session.Code + ".json", JsonConvert.SerializeObject(Session, Formatting.Indented));
        }

        private void ApplySessionState()
        {

            BtnContinue.Visible = false;

            // A run starts only when LastProcess is empty; otherwise the click just hides
            // BtnContinue.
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
            if (string.IsNullOrEmpty(Session.Cfg.FilterUrls) is false)
            {
                // FilterUrls holds several patterns joined by one separator character, and each
                // pattern applies to every resource context.
                Browser.InitFilterUrl(Session.Cfg.FilterUrls.Split("췛"), CoreWebView2WebResourceContext.All);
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
            // Export is offered only once at least one lead exists.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;

            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;

            Session.LastUpdate = DateTime.UtcNow;
            SaveSession(false);
        }

        private void AdvanceProgress()
        {
            Progres.Value += 1;
        }

    }
}
