/*
 * Base dialog that its subclasses fill with fixed texts: a warning picture, a bold title, a drawn
 * line and the message. By default it has one OK button; with retry it has Retry and Cancel
 * instead. Each button closes the dialog through its DialogResult, with no click handler.
 */
namespace CuteProxyClient.View.Impl
{
    using Microsoft.VisualBasic.PowerPacks;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog in the look of ServiceNotSubscribedMessageView: warning picture, bold title, line and
    /// text. OK or Enter closes it with DialogResult.OK; with retry, its buttons are Retry
    /// (DialogResult.Retry) and Cancel (DialogResult.Cancel).
    /// </summary>
    public class BaseMessageView : Form
    {
        /// <summary>
        /// Protected, so it is only built through a subclass that passes the caption, title, text
        /// and retry flag.
        /// </summary>
        protected BaseMessageView(string caption, string title, string text, bool retry = false)
        {
            Label lblTitle = new Label();
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Verdana", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitle.Location = new Point(0x57, 20);
            lblTitle.Text = title;
            Label lblText = new Label();
            lblText.AutoSize = true;
            lblText.Location = new Point(0x58, 0x37);
            lblText.Text = text;
            PictureBox pictureBox = new PictureBox();
            pictureBox.Image = Properties.Resources.WARNING;
            pictureBox.Location = new Point(0x10, 0x11);
            pictureBox.Size = new Size(60, 0x42);
            LineShape lineShape = new LineShape();
            lineShape.X1 = 0x5b;
            lineShape.X2 = 0x1c6;
            lineShape.Y1 = 0x2c;
            lineShape.Y2 = 0x2c;
            ShapeContainer shapeContainer = new ShapeContainer();
            shapeContainer.Dock = DockStyle.Fill;
            shapeContainer.Shapes.AddRange(new Shape[] { lineShape });
            Button btnOK = new Button();
            // Setting DialogResult on the button makes ShowDialog close and return that value when
            // it is clicked.
            btnOK.DialogResult = retry ? DialogResult.Retry : DialogResult.OK;
            // With retry, this button moves left to 299 so Cancel can take its place at 380.
            // Without retry, OK sits alone at 380.
            btnOK.Location = new Point(retry ? 299 : 380, 0x76);
            btnOK.Size = new Size(0x4b, 0x17);
            btnOK.Text = retry ? "Retry" : "OK";
            if (retry)
            {
                Button btnCancel = new Button();
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Location = new Point(380, 0x76);
                btnCancel.Size = new Size(0x4b, 0x17);
                btnCancel.Text = "Cancel";
                base.Controls.Add(btnCancel);
                // CancelButton is set only with retry. Escape then answers Cancel.
                base.CancelButton = btnCancel;
            }
            // Enter presses this button, whether it reads OK or Retry.
            base.AcceptButton = btnOK;
            base.ClientSize = new Size(470, 0x97);
            base.Controls.Add(btnOK);
            base.Controls.Add(lblText);
            base.Controls.Add(lblTitle);
            base.Controls.Add(pictureBox);
            // Controls added later sit further back, so the full-size shape container lies behind
            // the labels, picture and buttons.
            base.Controls.Add(shapeContainer);
            base.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = caption;
        }
    }
}
