/*
 * Shows a fixed-size note telling the user their account has no subscribed service, with a warning
 * icon and an OK button that closes it with DialogResult.OK. The "here" link and the title-bar
 * help button both open the same page of the compiled help file.
 */
namespace CuteProxyClient.View.Impl.MessageView
{
    using Microsoft.VisualBasic.PowerPacks;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ServiceNotSubscribedMessageView : Form
    {
        private IContainer components;
        private LinkLabel linkHelp;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private LineShape lineShape1;
        private PictureBox pictureBox1;
        private ShapeContainer shapeContainer1;
        private Button btnOK;

        public ServiceNotSubscribedMessageView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServiceNotSubscribedMessageView));
            this.label3 = new Label();
            this.label2 = new Label();
            this.btnOK = new Button();
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.shapeContainer1 = new ShapeContainer();
            this.lineShape1 = new LineShape();
            this.label4 = new Label();
            this.linkHelp = new LinkLabel();
            this.label5 = new Label();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x58, 0x4a);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x151, 14);
            this.label3.TabIndex = 0x21;
            this.label3.Text = "To use CuteProxy, please subscribe the service first.";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x58, 0x37);
            this.label2.Name = "label2";
            this.label2.Size = new Size(370, 14);
            this.label2.TabIndex = 0x20;
            this.label2.Text = "Your account has not subscribed any CuteProxy's service.";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(380, 0x76);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x17);
            this.btnOK.TabIndex = 30;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Verdana", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(0x57, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x32, 0x12);
            this.label1.TabIndex = 0x1d;
            this.label1.Text = "Note";
            this.pictureBox1.Image = Properties.Resources.WARNING;
            this.pictureBox1.Location = new Point(0x10, 0x11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(60, 0x42);
            this.pictureBox1.TabIndex = 0x1f;
            this.pictureBox1.TabStop = false;
            this.shapeContainer1.Location = new Point(0, 0);
            this.shapeContainer1.Margin = new Padding(0);
            this.shapeContainer1.Name = "shapeContainer1";
            this.shapeContainer1.Shapes.AddRange(new Shape[] { this.lineShape1 });
            this.shapeContainer1.Size = new Size(470, 0x97);
            this.shapeContainer1.TabIndex = 0x22;
            this.shapeContainer1.TabStop = false;
            this.lineShape1.Name = "lineShape1";
            this.lineShape1.X1 = 0x5b;
            this.lineShape1.X2 = 0x1c6;
            this.lineShape1.Y1 = 0x2c;
            this.lineShape1.Y2 = 0x2c;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x58, 0x5e);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0xec, 14);
            this.label4.TabIndex = 0x23;
            this.label4.Text = "If you need further help, please click";
            this.linkHelp.AutoSize = true;
            this.linkHelp.Location = new Point(0x141, 0x5e);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new Size(0x24, 14);
            this.linkHelp.TabIndex = 0x24;
            this.linkHelp.TabStop = true;
            this.linkHelp.Text = "here";
            this.linkHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x161, 0x5e);
            this.label5.Name = "label5";
            this.label5.Size = new Size(11, 14);
            this.label5.TabIndex = 0x25;
            this.label5.Text = ".";
            base.AcceptButton = this.btnOK;
            base.AutoScaleDimensions = new SizeF(8f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(470, 0x97);
            base.Controls.Add(this.linkHelp);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.shapeContainer1);
            base.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.HelpButton = true;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Margin = new Padding(4, 3, 4, 3);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ServiceNotSubscribedMessageView";
            base.ShowInTaskbar = false;
            this.Text = "Service Has Not Been Subscribed";
            base.HelpButtonClicked += new CancelEventHandler(this.ServiceNotSubscribedMessageView_HelpButtonClicked);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowHelp(this, "CuteProxy.chm", "Why_Service_Has_Not_Been_Subscribed.htm");
        }

        private void ServiceNotSubscribedMessageView_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Help.ShowHelp(this, "CuteProxy.chm", "Why_Service_Has_Not_Been_Subscribed.htm");
            // Cancelling stops the default help-button behavior, so only the help file opens.
            e.Cancel = true;
        }
    }
}
