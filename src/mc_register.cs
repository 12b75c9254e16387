/// <summary>
/// Shows a fixed-size window that asks for a serial number of up to six characters and, on button
/// click, saves it under HKEY_CURRENT_USER\Software\DVXReg as the value SerialNo, then closes. Main
/// forwards to WinMain, which runs the form on an STA thread.
/// </summary>
internal class Module
{
    [System.STAThread]
    public static int Main()
        => WinMain(System.IntPtr.Zero, System.IntPtr.Zero, null, 0);

    public static int WinMain(System.IntPtr hInstance, System.IntPtr hPrevInstance, string lpCmdLine, int nCmdShow)
    {
        // Windows Forms needs an STA thread, and this check also covers callers that enter WinMain
        // directly rather than through Main.
        if (System.Threading.Thread.CurrentThread.ApartmentState != System.Threading.ApartmentState.STA)
            System.Threading.Thread.CurrentThread.ApartmentState = System.Threading.ApartmentState.STA;
        System.Windows.Forms.Application.Run(new DVXReg.Form1());
        return 0;
    }
}

namespace DVXReg
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Button button1;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.TextBox SerialNo;

        private System.Windows.Forms.PictureBox Logo;

        private System.ComponentModel.Container components;

        public Form1()
            => InitializeComponent();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var componentResourceManager = new System.Resources.ResourceManager(typeof(Form1));
            SerialNo = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            Logo = new System.Windows.Forms.PictureBox();
            SuspendLayout();
            SerialNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            var location = default(System.Drawing.Point);
            location = new System.Drawing.Point(105, 160);
            SerialNo.Location = location;
            SerialNo.MaxLength = 6;
            SerialNo.Name = "SerialNo";
            var size = default(System.Drawing.Size);
            size = new System.Drawing.Size(78, 22);
            SerialNo.Size = size;
            SerialNo.TabIndex = 0;
            SerialNo.Text = "";
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            var location2 = default(System.Drawing.Point);
            location2 = new System.Drawing.Point(46, 128);
            label1.Location = location2;
            label1.Name = "label1";
            var size2 = default(System.Drawing.Size);
            size2 = new System.Drawing.Size(200, 24);
            label1.Size = size2;
            label1.TabIndex = 1;
            label1.Text = "Enter DVX Serial Number";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            button1.BackColor = System.Drawing.SystemColors.ControlLight;
            button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            var location3 = default(System.Drawing.Point);
            location3 = new System.Drawing.Point(78, 200);
            button1.Location = location3;
            button1.Name = "button1";
            var size3 = default(System.Drawing.Size);
            size3 = new System.Drawing.Size(136, 40);
            button1.Size = size3;
            button1.TabIndex = 2;
            button1.Text = "Register DVX";
            button1.Click += new System.EventHandler(button1_Click);
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 18f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            var location4 = default(System.Drawing.Point);
            location4 = new System.Drawing.Point(42, 72);
            label2.Location = location4;
            label2.Name = "label2";
            var size4 = default(System.Drawing.Size);
            size4 = new System.Drawing.Size(208, 32);
            label2.Size = size4;
            label2.TabIndex = 3;
            label2.Text = "DVX Registration";
            Logo.Image = (System.Drawing.Image)componentResourceManager.GetObject("Logo.Image");
            var location5 = default(System.Drawing.Point);
            location5 = new System.Drawing.Point(68, 32);
            Logo.Location = location5;
            Logo.Name = "Logo";
            var size5 = default(System.Drawing.Size);
            size5 = new System.Drawing.Size(152, 32);
            Logo.Size = size5;
            Logo.TabIndex = 4;
            Logo.TabStop = false;
            var size6 = default(System.Drawing.Size);
            size6 = new System.Drawing.Size(5, 13);
            AutoScaleBaseSize = size6;
            BackColor = System.Drawing.SystemColors.Window;
            var clientSize = default(System.Drawing.Size);
            clientSize = new System.Drawing.Size(288, 266);
            ClientSize = clientSize;
            Controls.Add(Logo);
            Controls.Add(label2);
            Controls.Add(button1);
            Controls.Add(label1);
            Controls.Add(SerialNo);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "Form1";
            Text = "Brightline DVX";
            ResumeLayout(false);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Only empty input is rejected, so any one to six characters are accepted and stored.
            if (SerialNo.Text.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please enter the DVX serial number.", Text);
                return;
            }
            // CreateSubKey opens the key, or creates it if it is missing, and the using block
            // releases it after the write.
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\DVXReg"))
                key.SetValue("SerialNo", SerialNo.Text);
            // Closing the main form ends Application.Run, so WinMain then returns 0.
            Close();
        }
    }
}
