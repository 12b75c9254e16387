/*
 * Tests run the real program entry point on its own STA thread, wait for its message loop to go
 * idle, then act on the open form and end with the form closed so Main returns. RunMain owns the
 * thread, the idle hook and the timeout. Each test captures values inside the callback and asserts
 * on them afterward on the test thread. The registry tests delete the per-user key first, so a
 * value from an earlier run cannot decide their checks.
 */
namespace DVXReg.Tests
{
    public class Form1Tests
    {
        private const string KeyName = "HKEY_CURRENT_USER\\Software\\DVXReg";

        /// <summary>
        /// Runs the program's entry point on an STA thread, as [STAThread] does, and hands the shown
        /// form to onIdle once its message loop is idle.
        /// </summary>
        private static int RunMain(System.Action<System.Windows.Forms.Form> onIdle)
        {
            var result = -1;
            System.Exception error = null;
            var thread = new System.Threading.Thread(() =>
            {
                System.EventHandler idle = null;
                idle = (sender, e) =>
                {
                    // Idle fires every time the loop empties, so the handler removes itself first;
                    // otherwise onIdle would run again on later idle passes.
                    System.Windows.Forms.Application.Idle -= idle;
                    onIdle(System.Windows.Forms.Application.OpenForms[0]);
                };
                System.Windows.Forms.Application.Idle += idle;
                try
                {
                    // Null arguments suit only a parameterless Main, and the int cast expects Main
                    // to return an int.
                    result = (int)typeof(DVXReg.Form1).Assembly.EntryPoint.Invoke(null, null);
                }
                catch (System.Exception ex)
                {
                    // Caught here and rethrown on the test thread so the failure reaches xUnit
                    // instead of ending on the worker thread.
                    error = ex;
                }
            });
            // WinForms dialogs and controls need a single-threaded apartment, and a new thread is
            // not one by default.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            // A callback that never closes the form fails here after 60 seconds instead of hanging
            // the run.
            Xunit.Assert.True(thread.Join(60000), "the form did not close");
            if (error != null)
                throw error;
            return result;
        }

        [Xunit.Fact]
        public void MainShowsTheFormWithItsArt()
        {
            System.Drawing.Image logo = null;
            System.Drawing.Icon icon = null;
            var result = RunMain(form =>
            {
                logo = ((System.Windows.Forms.PictureBox)form.Controls["Logo"]).Image;
                icon = form.Icon;
                form.Close();
            });
            Xunit.Assert.Equal(0, result);
            Xunit.Assert.NotNull(logo);
            Xunit.Assert.NotNull(icon);
        }

        [Xunit.Fact]
        public void RegisterStoresTheSerialAndCloses()
        {
            // Passing false makes deleting an absent key a no-op.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey("Software\\DVXReg", false);
            var result = RunMain(form =>
            {
                form.Controls["SerialNo"].Text = "123456";
                ((System.Windows.Forms.Button)form.Controls["button1"]).PerformClick();
            });
            Xunit.Assert.Equal(0, result);
            Xunit.Assert.Equal("123456", Microsoft.Win32.Registry.GetValue(KeyName, "SerialNo", null));
        }

        [Xunit.Fact]
        public void RegisterRefusesAnEmptyBox()
        {
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKey("Software\\DVXReg", false);
            var visible = false;
            // Starts non-null so the Null check proves the registry was actually read.
            object stored = "";
            string caption = null;
            var result = RunMain(form =>
            {
                // The timer starts before the click because PerformClick does not return while a
                // modal window is open; its tick runs in that window's loop after 500 ms, records
                // its title and closes it.
                var timer = new System.Windows.Forms.Timer();
                timer.Interval = 500;
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    for (var i = 0; i < System.Windows.Forms.Application.OpenForms.Count; i++)
                        if (System.Windows.Forms.Application.OpenForms[i] != form)
                        {
                            caption = System.Windows.Forms.Application.OpenForms[i].Text;
                            System.Windows.Forms.Application.OpenForms[i].Close();
                        }
                };
                timer.Start();
                ((System.Windows.Forms.Button)form.Controls["button1"]).PerformClick();
                // Read after the click returns, to show the main form stayed open and nothing was
                // stored.
                visible = form.Visible;
                stored = Microsoft.Win32.Registry.GetValue(KeyName, "SerialNo", null);
                form.Close();
            });
            Xunit.Assert.Equal(0, result);
            Xunit.Assert.Equal("Brightline DVX", caption);
            Xunit.Assert.True(visible);
            Xunit.Assert.Null(stored);
        }
    }
}
