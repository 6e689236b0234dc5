/*
 * Main window: on load it runs the splash dialog modally and closes unless that answers OK, then
 * builds one tab per proxy list of GlobalObject, each with a grid bound through a BindingSource to
 * that list's ArrayList. A header click sorts that ArrayList in place with a comparer chosen by
 * the column's property, then rebinds the grid. Check starts one thread per ticked proxy of the
 * shown list and hands each validator this form. The validators raise the shared usable-proxy
 * count under _counterLock, and the label is repainted on the UI thread through BeginInvoke. The
 * click handler pumps messages until every thread has ended, rebinding the grid whenever some
 * finish.
 */
namespace CuteProxyClient.UI
{
    using global::CuteProxy.UI.Comparer;
    using global::CuteProxy.Util;
    using CuteProxyClient.DTO;
    using CuteProxyClient.UI.Comparer;
    using CuteProxyClient.Util;
    using CuteProxyClient.View;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Main window. When it loads it shows the splash, and closes unless the splash answers OK;
    /// then it lists the HTTP, Codeen and Online proxies of GlobalObject, one tab each. A click on
    /// a column header sorts by that column, a second click reverses the order; Check validates
    /// the ticked proxies of the shown list and counts the usable ones.
    /// </summary>
    public class CheckProxyForm : Form, IMainFormView
    {
        private readonly ISplashView _splashView;
        private readonly GlobalObject _globalObject;
        /// <summary>
        /// Guards _usableProxyCounter: validator threads increase it, while the UI thread resets
        /// and reads it.
        /// </summary>
        private readonly object _counterLock = new object();
        private int _usableProxyCounter;
        /// <summary>
        /// Sort state is shared by the grids of all three tabs, and each grid has its own column
        /// objects. A click on another tab's column therefore never matches _sortColumn and always
        /// starts ascending.
        /// </summary>
        private DataGridViewColumn _sortColumn;
        private SortOrder _sortOrder;
        private TabControl tabProxies;
        private Panel panelBottom;
        private Button btnCheck;
        private Label lblUsable;

        /// <summary>
        /// The splash view and GlobalObject are stored before InitializeComponent; they are first
        /// used in CheckProxyForm_Load.
        /// </summary>
        public CheckProxyForm(ISplashView splashView, GlobalObject globalObject)
        {
            this._splashView = splashView;
            this._globalObject = globalObject;
            this.InitializeComponent();
        }

        /// <summary>
        /// Show is non-modal, so this returns at once; the splash runs later, from the Load
        /// handler.
        /// </summary>
        public void ShowView()
        {
            base.Show();
        }

        /// <summary>
        /// Called by the validators, from their own threads, for each usable proxy.
        /// </summary>
        public void increaseUsableProxyCounter()
        {
            lock (this._counterLock)
            {
                this._usableProxyCounter++;
            }
            // A Label may only be changed on the thread that created it, so the repaint is posted
            // to the UI thread. BeginInvoke does not wait, so the validator thread goes on at
            // once. The posted calls run while btnCheck_Click pumps with DoEvents.
            base.BeginInvoke(new MethodInvoker(this.ShowUsableProxyCounter));
        }

        private void ShowUsableProxyCounter()
        {
            // The count is read under the same lock its writers use.
            lock (this._counterLock)
            {
                this.lblUsable.Text = "Usable proxies: " + this._usableProxyCounter;
            }
        }

        private void InitializeComponent()
        {
            this.tabProxies = new TabControl();
            this.panelBottom = new Panel();
            this.btnCheck = new Button();
            this.lblUsable = new Label();
            base.SuspendLayout();
            this.tabProxies.Dock = DockStyle.Fill;
            this.tabProxies.Name = "tabProxies";
            this.btnCheck.Location = new Point(8, 8);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new Size(0x4b, 0x17);
            this.btnCheck.Text = "Check";
            this.btnCheck.Click += new EventHandler(this.btnCheck_Click);
            this.lblUsable.AutoSize = true;
            this.lblUsable.Location = new Point(100, 12);
            this.lblUsable.Name = "lblUsable";
            this.lblUsable.Text = "Usable proxies: 0";
            this.panelBottom.Controls.Add(this.btnCheck);
            this.panelBottom.Controls.Add(this.lblUsable);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Height = 40;
            base.ClientSize = new Size(760, 440);
            base.Controls.Add(this.tabProxies);
            base.Controls.Add(this.panelBottom);
            base.Name = "CheckProxyForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CuteProxy";
            base.Load += new EventHandler(this.CheckProxyForm_Load);
            base.ResumeLayout(false);
        }

        private void CheckProxyForm_Load(object sender, EventArgs e)
        {
            // The splash runs before any tab exists. Any answer but OK closes the window with no
            // tabs built.
            if (this._splashView.ShowDialog() != DialogResult.OK)
            {
                base.Close();
                return;
            }
            // Only the HTTP tab gets the Anonymity column; CreateValidator also casts HTTP entries
            // to HttpProxyInfo.
            this.AddProxyTab("HTTP", this._globalObject.HttpProxyList, true);
            this.AddProxyTab("Codeen", this._globalObject.CodeenProxyList, false);
            this.AddProxyTab("Online", this._globalObject.OnlineProxyList, false);
        }

        private void AddProxyTab(string title, ArrayList proxyList, bool showAnonymity)
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AutoGenerateColumns = false;
            grid.Dock = DockStyle.Fill;
            grid.RowHeadersVisible = false;
            AddColumn(grid, new DataGridViewCheckBoxColumn(), "NeedValidation", "Check", 50);
            AddColumn(grid, new DataGridViewImageColumn(), "ProxyCountryFlag", "Flag", 40);
            AddColumn(grid, new DataGridViewTextBoxColumn(), "ProxyCountry", "Country", 140);
            AddColumn(grid, new DataGridViewTextBoxColumn(), "ProxyAddress", "Address", 220);
            if (showAnonymity)
            {
                AddColumn(grid, new DataGridViewTextBoxColumn(), "ProxyAnonymityString", "Anonymity", 120);
            }
            AddColumn(grid, new DataGridViewImageColumn(), "ProxyStateFlag", "State", 50);
            AddColumn(grid, new DataGridViewTextBoxColumn(), "ResponseTime", "Response Time (ms)", 120);
            // The sort in grid_ColumnHeaderMouseClick and the loop in btnCheck_Click reach this
            // very ArrayList through source.DataSource. Ticks and new order therefore land in the
            // GlobalObject lists themselves.
            grid.DataSource = new BindingSource(proxyList, null);
            grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.grid_ColumnHeaderMouseClick);
            // A ticked box is written to NeedValidation at once, not when the cell is left.
            grid.CurrentCellDirtyStateChanged += delegate { grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            TabPage page = new TabPage(title);
            page.Controls.Add(grid);
            this.tabProxies.TabPages.Add(page);
        }

        private static void AddColumn(DataGridView grid, DataGridViewColumn column, string propertyName, string headerText, int width)
        {
            column.DataPropertyName = propertyName;
            column.HeaderText = headerText;
            column.Name = propertyName;
            // Only the check-box column is editable; every other column is read-only.
            column.ReadOnly = propertyName != "NeedValidation";
            // Programmatic mode means the grid never sorts on its own; grid_ColumnHeaderMouseClick
            // does it.
            column.SortMode = DataGridViewColumnSortMode.Programmatic;
            column.Width = width;
            grid.Columns.Add(column);
        }

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            DataGridViewColumn column = grid.Columns[e.ColumnIndex];
            // A second click on the same column flips the order only if it is ascending. Example:
            // Country once gives Ascending, twice gives Descending, three times gives Ascending
            // again, and any other column gives Ascending.
            this._sortOrder = column == this._sortColumn && this._sortOrder == SortOrder.Ascending
                ? SortOrder.Descending : SortOrder.Ascending;
            this._sortColumn = column;
            BindingSource source = (BindingSource)grid.DataSource;
            ((ArrayList)source.DataSource).Sort(CreateComparer(column.DataPropertyName, this._sortOrder));
            // An ArrayList raises no change events, so after the in-place sort the rows are
            // redrawn by resetting the bindings.
            source.ResetBindings(false);
        }

        /// <summary>
        /// The flag column sorts by country, like the Country column. Any property not listed, here
        /// ResponseTime, falls to ResponseTimeComparer.
        /// </summary>
        private static IComparer CreateComparer(string propertyName, SortOrder sortOrder)
        {
            switch (propertyName)
            {
                case "NeedValidation":
                    return new NeedValidationComparer(sortOrder);
                case "ProxyCountryFlag":
                case "ProxyCountry":
                    return new CountryComparer(sortOrder);
                case "ProxyAddress":
                    return new ProxyAddressComparer(sortOrder);
                case "ProxyAnonymityString":
                    return new ProxyAnonymityComparer(sortOrder);
                case "ProxyStateFlag":
                    return new ProxyStateComparer(sortOrder);
                default:
                    return new ResponseTimeComparer(sortOrder);
            }
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            // With no tab selected, nothing is checked.
            if (this.tabProxies.SelectedTab == null)
            {
                return;
            }
            // AddProxyTab puts the grid into each page as its only control, hence Controls[0].
            DataGridView grid = (DataGridView)this.tabProxies.SelectedTab.Controls[0];
            BindingSource source = (BindingSource)grid.DataSource;
            // This commits a pending cell edit before NeedValidation is read.
            grid.EndEdit();
            // The button stays disabled until every thread ends. DoEvents below still handles
            // clicks, and this keeps a second round from starting.
            this.btnCheck.Enabled = false;
            lock (this._counterLock)
            {
                // The count is reset before any thread starts, so it covers this round only.
                this._usableProxyCounter = 0;
            }
            this.ShowUsableProxyCounter();

            List<Thread> threads = new List<Thread>();
            foreach (ProxyInfo proxyInfo in (ArrayList)source.DataSource)
            {
                if (proxyInfo.NeedValidation)
                {
                    // One thread per ticked proxy, all started at once with no upper bound.
                    Thread thread = new Thread(this.CreateValidator(proxyInfo));
                    thread.Start();
                    threads.Add(thread);
                }
            }

            // The window stays live while the checks run; the grid shows each result as its check
            // ends.
            while (threads.Count > 0)
            {
                // DoEvents runs the posted counter updates and repaints; Sleep(10) keeps the loop
                // from spinning the CPU.
                Application.DoEvents();
                Thread.Sleep(10);
                // RemoveAll gives the number of finished threads it dropped, and the grid is
                // rebound only when at least one ended. Example: with 5 threads, if 2 end in one
                // pass, 2 are removed, the grid is rebound, and 3 remain.
                if (threads.RemoveAll(thread => !thread.IsAlive) > 0)
                {
                    source.ResetBindings(false);
                }
            }
            this.btnCheck.Enabled = true;
        }

        private ThreadStart CreateValidator(ProxyInfo proxyInfo)
        {
            switch (proxyInfo.ProxyType)
            {
                case ProxyType.HTTP:
                    // An HTTP entry that is not an HttpProxyInfo makes this cast throw
                    // InvalidCastException.
                    return new HttpProxyValidator(this, (HttpProxyInfo)proxyInfo).ValidateProxy;
                case ProxyType.CODEEN:
                    return new CodeenProxyValidator(this, proxyInfo).ValidateProxy;
                // Every ProxyType other than HTTP and CODEEN gets the online validator.
                default:
                    return new OnlineProxyValidator(this, proxyInfo).ValidateProxy;
            }
        }
    }
}
