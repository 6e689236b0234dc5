/*
 * Modal sign-in dialog: OK, or Enter, passes the raw e-mail and password text to the presenter.
 * The dialog stays open until the presenter closes it; only Cancel closes it by itself.
 */
namespace CuteProxyClient.View.Impl.SignInView
{
    using CuteProxyClient.Presenter;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Sign-in dialog: OK hands the e-mail and password to the presenter, which closes it with
    /// DialogResult.OK once the user is valid; Cancel answers DialogResult.Cancel.
    /// </summary>
    public class RegistrationView : Form, IRegistrationView
    {
        private readonly RegistrationViewPresenter _presenter;
        private Label lblEmail;
        private Label lblPassword;
        private TextBox txtEmail;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public RegistrationView(RegistrationViewPresenter presenter)
        {
            this._presenter = presenter;
            this.InitializeComponent();
        }

        public DialogResult ShowView()
        {
            // The presenter is started with this view before ShowDialog blocks.
            this._presenter.Start(this);
            return base.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblEmail = new Label();
            this.lblPassword = new Label();
            this.txtEmail = new TextBox();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new Point(20, 23);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Text = "E-mail:";
            this.txtEmail.Location = new Point(110, 20);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(260, 22);
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(20, 58);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password:";
            this.txtPassword.Location = new Point(110, 55);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(260, 22);
            this.txtPassword.UseSystemPasswordChar = true;
            this.btnOK.Location = new Point(214, 95);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x17);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(295, 95);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.Text = "Cancel";
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(390, 130);
            base.Controls.Add(this.lblEmail);
            base.Controls.Add(this.txtEmail);
            base.Controls.Add(this.lblPassword);
            base.Controls.Add(this.txtPassword);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "RegistrationView";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Sign In";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The text goes over untrimmed. OK has no DialogResult, so if the presenter rejects
            // the input the dialog stays open for another try.
            this._presenter.ProcessOk(this.txtEmail.Text, this.txtPassword.Text);
        }
    }
}
