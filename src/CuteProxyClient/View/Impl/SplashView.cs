/*
 * Start-up dialog without a control box. After it is first shown, it hands itself to its presenter
 * and runs the presenter's work on the UI thread. It ends only when the presenter calls Ok or
 * Cancel, which set the DialogResult that the modal ShowDialog returns.
 */
namespace CuteProxyClient.View.Impl
{
    using CuteProxyClient.Presenter;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Start-up window with the status text. When first shown it runs its presenter, which closes
    /// it through Ok or Cancel.
    /// </summary>
    public class SplashView : Form, ISplashView
    {
        private readonly SplashViewPresenter _presenter;
        private Label lblTitle;
        private Label lblStatus;

        public SplashView(SplashViewPresenter presenter)
        {
            this._presenter = presenter;
            this.InitializeComponent();
        }

        public string StatusText
        {
            set
            {
                this.lblStatus.Text = value;
                // Update repaints the label at once, because the presenter's work in
                // SplashView_Shown blocks the message loop until it returns.
                this.lblStatus.Update();
            }
        }

        public void Ok()
        {
            // On a modal form, setting DialogResult closes it and makes ShowDialog return this
            // value.
            base.DialogResult = DialogResult.OK;
        }

        public void Cancel()
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblStatus = new Label();
            base.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Verdana", 18f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTitle.Location = new Point(20, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "CuteProxy";
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(22, 80);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Starting ...";
            base.ClientSize = new Size(380, 120);
            base.Controls.Add(this.lblTitle);
            base.Controls.Add(this.lblStatus);
            base.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.ControlBox = false;
            base.Name = "SplashView";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CuteProxy";
            base.Shown += new EventHandler(this.SplashView_Shown);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Shown fires after the window is first displayed, so the status text is visible while
        /// DoProcess runs.
        /// </summary>
        private void SplashView_Shown(object sender, EventArgs e)
        {
            this._presenter.Start(this);
            this._presenter.DoProcess();
        }
    }
}
