using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin.Shared;
using Xunit;

namespace Obsalin.Tests
{
    public class FrmDrariDexTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own GUID-named folder.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        // A file:// URL of a seller's JSON in the temp folder; with no id, no file is written.
        private string Seller(string file, int id = 0, string phone = null)
        {
            var path = Path.Combine(folder, file);
            if (id > 0)
                File.WriteAllText(path, JsonConvert.SerializeObject(new { data = new { id, name = "Seller " + id, phone } }));
            return new Uri(path).AbsoluteUri;
        }

        // Runs the session through the window as Program does, clicking BtnProses once, or twice to stop at once.
        private Form Run(AppSession session, int clicks = 1)
        {
            // Relative paths resolve here, so the saved code.json lands in the test folder.
            Environment.CurrentDirectory = folder;
            // With no Application.Run loop, this context lets awaits resume on the UI thread when
            // DoEvents pumps them.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            session.Cfg.IntervalDetailMin = session.Cfg.IntervalDetailMax = 0;
            var form = new FrmDrariDex(session);
            form.Show();
            // The button sits inside the toolbar, hence the recursive search.
            var button = form.Controls.Find("BtnProses", true)[0];
            for (var i = 0; i < clicks; i++)
                ((Button)button).PerformClick();
            // The 30-second cap stops a hung run from blocking; the assert below then fails
            // instead.
            var limit = DateTime.UtcNow.AddSeconds(30);
            while (button.Text != ButtonCaptions.Current.Start && DateTime.UtcNow < limit)
                Application.DoEvents();
            Assert.Equal(ButtonCaptions.Current.Start, button.Text);
            return form;
        }

        private static AppSession Session(AppSettings cfg, params string[] urls)
        {
            var session = new AppSession("code", "code", cfg);
            foreach (var url in urls)
                session.Targets.Add(new LeadTarget { Id = Path.GetFileName(url), Url = url });
            return session;
        }

        [Fact]
        public void RunTurnsEachSellerIntoOneLeadAndSavesTheSession()
        {
            // 3.json reuses id 1 with phone 0813, so id 1 keeps the later phone: two inserts, one
            // update.
            var session = Session(new AppSettings(), Seller("1.json", 1, "0811"), Seller("2.json", 2, "0812"), Seller("3.json", 1, "0813"));
            var form = Run(session);

            Assert.Equal(new[] { "1 0813", "2 0812" }, session.Results.ConvertAll(lead => lead.Id + " " + lead.Phone));
            Assert.Equal(2, session.JmlInsert);
            Assert.Equal(1, session.JmlUpdate);
            Assert.True(form.Controls.Find("BtnExportToExcel", true)[0].Visible);
            var saved = JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(Path.Combine(folder, "code.json")));
            Assert.Equal(2, saved.Results.Count);
            Assert.Equal(DateTimeKind.Utc, saved.LastUpdate.Kind);
        }

        [Fact]
        public void BlockedMissingAndPhonelessSellersGiveNoLead()
        {
            // As a filter, *blocked* becomes ^.*blocked.*$ in the stub, matching the first
            // seller's URL.
            var cfg = new AppSettings { FilterUrls = "*blocked*", IsSaveOnlyHasPhone = true };
            var session = Session(cfg, Seller("blocked.json", 1, "0811"), Seller("missing.json"), Seller("nophone.json", 2, ""));
            var form = Run(session);

            Assert.Empty(session.Results);
            Assert.Equal(1, session.JmlIgnored);
            Assert.Equal(2, session.Logs.Count);
            Assert.False(form.Controls.Find("BtnExportToExcel", true)[0].Visible);
        }

        [Fact]
        public void StopEndsTheRunAfterTheCurrentTarget()
        {
            var session = Session(new AppSettings(), Seller("1.json", 1, "0811"), Seller("2.json", 2, "0812"));
            Run(session, clicks: 2);

            // The two clicks come back to back, yet one lead is saved, so stopping waits for the
            // current target to finish.
            Assert.Single(session.Results);
        }
    }
}
