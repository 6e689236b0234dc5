/*
 * Modal welcome dialog whose Sign In button, and Enter, only call the presenter. Only Cancel
 * carries a DialogResult, so any other way of closing is left to the presenter.
 */
namespace CuteProxyClient.View.Impl.SignInView
{
    using CuteProxyClient.Presenter;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Welcome dialog of a first run: Sign In opens the registration dialog, Cancel answers
    /// DialogResult.Cancel.
    /// </summary>
    public class FirstRunView : Form, IFirstRunView
    {
        private readonly FirstRunViewPresenter _presenter;
        private Label lblTitle;
        private Label lblText;
        private Button btnSignIn;
        private Button btnCancel;

        public FirstRunView(FirstRunViewPresenter presenter)
        {
            this._presenter = presenter;
            this.InitializeComponent();
        }

        public DialogResult ShowView()
        {
            // The presenter gets this view before ShowDialog blocks, so it can act on the dialog
            // while it is shown.
            this._presenter.Start(this);
            return base.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblText = new Label();
            this.btnSignIn = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Verdana", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTitle.Location = new Point(20, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Welcome to CuteProxy";
            this.lblText.AutoSize = true;
            this.lblText.Location = new Point(22, 55);
            this.lblText.Name = "lblText";
            this.lblText.Text = "Please sign in with the e-mail and password of your CuteProxy account.";
            this.btnSignIn.Location = new Point(299, 100);
            this.btnSignIn.Name = "btnSignIn";
            this.btnSignIn.Size = new Size(0x4b, 0x17);
            this.btnSignIn.Text = "Sign In";
            this.btnSignIn.Click += new EventHandler(this.btnSignIn_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(380, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.Text = "Cancel";
            base.AcceptButton = this.btnSignIn;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(470, 135);
            base.Controls.Add(this.lblTitle);
            base.Controls.Add(this.lblText);
            base.Controls.Add(this.btnSignIn);
            base.Controls.Add(this.btnCancel);
            base.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FirstRunView";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CuteProxy";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            // Sign In has no DialogResult, so this click alone does not close the dialog.
            this._presenter.ShowRegistrationView();
        }
    }
}
