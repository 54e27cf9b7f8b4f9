/*
 * Holds the mutable state of one session: identity, search inputs, paging position, processing
 * flags, a settings object, collected targets, results, logs, two ID lists and insert, update and
 * ignore counters. Every property is a plain pass-through to a private field with no validation,
 * so any value, null included, can be assigned at any time. The constructor puts each member into
 * a known starting state. SetData is the only method, and it swaps the result and log lists
 * together while refreshing LastUpdate. No locking is done anywhere in the class.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class AppSession
    {
        // Identitas sesi
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string code;

        /// <summary>
        /// Like every backing field here, this attribute keeps the debugger from listing the raw
        /// field, so in watch windows each value appears once, through its property.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;

        public string Code
        {
            get => code;
            set => code = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        // Proses terakhir
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string lastProcess;

        public string LastProcess
        {
            get => lastProcess;
            set => lastProcess = value;
        }

        // Keyword pencarian
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string searchKeyword;

        public string SearchKeyword
        {
            get => searchKeyword;
            set => searchKeyword = value;
        }

        // Kategori
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string category;

        public string Category
        {
            get => category;
            set => category = value;
        }

        // Batas target
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int targetLimit;

        /// <summary>
        /// No range check is made, so zero or negative limits are stored exactly as given.
        /// </summary>
        public int TargetLimit
        {
            get => targetLimit;
            set => targetLimit = value;
        }

        // Status debug
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isDebug;

        public bool IsDebug
        {
            get => isDebug;
            set => isDebug = value;
        }

        // Memuat gambar atau tidak
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isLoadImage;

        public bool IsLoadImage
        {
            get => isLoadImage;
            set => isLoadImage = value;
        }

        // Current pagination info
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int page;

        public int Page
        {
            get => page;
            set => page = value;
        }

        /// <summary>
        /// Both Page and ScrollKe start at 1 in the constructor, so positions are one-based from
        /// the outset.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int scrollKe;

        public int ScrollKe
        {
            get => scrollKe;
            set => scrollKe = value;
        }

        // Status proses sesi
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isProcessing;

        public bool IsProcessing
        {
            get => isProcessing;
            set => isProcessing = value;
        }

        // Apakah scroll dihentikan
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isStopScroll;

        public bool IsStopScroll
        {
            get => isStopScroll;
            set => isStopScroll = value;
        }

        // Konfigurasi sesi
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private AppSettings cfg;

        public AppSettings Cfg
        {
            get => cfg;
            set => cfg = value;
        }

        // Daftar target
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<LeadTarget> targets;

        /// <summary>
        /// Assigning here replaces the list reference, and anyone still holding the previous list
        /// keeps working on that old object.
        /// </summary>
        public List<LeadTarget> Targets
        {
            get => targets;
            set => targets = value;
        }

        // Daftar hasil
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Lead> results;

        public List<Lead> Results
        {
            get => results;
            set => results = value;
        }

        // Daftar log proses
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Log> logs;

        public List<Log> Logs
        {
            get => logs;
            set => logs = value;
        }

        // Daftar ID
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> listIds;

        /// <summary>
        /// ListIds and ListIdsStr are separate lists that both start empty, and nothing in this
        /// class keeps their contents in step.
        /// </summary>
        public List<string> ListIds
        {
            get => listIds;
            set => listIds = value;
        }

        // Daftar ID (string)
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> listIdsStr;

        public List<string> ListIdsStr
        {
            get => listIdsStr;
            set => listIdsStr = value;
        }

        // Jumlah data yang dimasukkan
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int jmlInsert;

        /// <summary>
        /// None of the three counters is incremented here. They are zeroed only by the constructor,
        /// and SetData leaves them untouched.
        /// </summary>
        public int JmlInsert
        {
            get => jmlInsert;
            set => jmlInsert = value;
        }

        // Jumlah data yang diperbarui
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int jmlUpdate;

        public int JmlUpdate
        {
            get => jmlUpdate;
            set => jmlUpdate = value;
        }

        // Jumlah data yang diabaikan
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int jmlIgnored;

        public int JmlIgnored
        {
            get => jmlIgnored;
            set => jmlIgnored = value;
        }

        // Metadata timing
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime lastUpdate;

        /// <summary>
        /// The constructor and SetData always store UTC, but the setter accepts a DateTime of any
        /// kind.
        /// </summary>
        public System.DateTime LastUpdate
        {
            get => lastUpdate;
            set => lastUpdate = value;
        }


        // Constructor
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            // Text fields start as empty strings rather than null, so a fresh session can be read,
            // for example SearchKeyword.Length, without a null check.
            LastProcess = "";
            SearchKeyword = "";
            Category = "";
            // A new session defaults to a limit of 10 targets until a caller overrides it.
            TargetLimit = 10;
            IsDebug = false;
            IsLoadImage = false;
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;
            // The settings value is stored as passed, with no null check.
            Cfg = cfg;
            // Each session gets its own freshly created lists, so two sessions built by this
            // constructor never start out sharing a collection.
            Targets = new List<LeadTarget>();
            Results = new List<Lead>();
            Logs = new List<Log>();
            ListIds = new List<string>();
            ListIdsStr = new List<string>();
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            // Construction counts as the first update, so LastUpdate is never left at its default
            // value.
            LastUpdate = System.DateTime.UtcNow;
        }

        // Methods
        public void SetData(List<Lead> results, List<Log> logs)
        {
            // List<T> is a reference type, so the session keeps the caller's own list objects, and
            // later edits made through the caller's variables show up here. Null is accepted for
            // either argument.
            Results = results;
            Logs = logs;
            // Only this method and the constructor refresh LastUpdate. Assigning Results or Logs
            // through their properties leaves the timestamp unchanged.
            LastUpdate = System.DateTime.UtcNow;
        }
    }
}
