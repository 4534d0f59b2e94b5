using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DriverSetup.Tests
{
    public class WizardTests
    {
        const string SpoolerKey = @"SYSTEM\CurrentControlSet\services\Spooler";
        /// <summary>
        /// The folder name expected in the system-type label and in the INF path recorded in
        /// devices.txt; IntPtr.Size is 8 only in a 64-bit process.
        /// </summary>
        static readonly string Bits = IntPtr.Size == 8 ? "64bits" : "32bits";

        /// <summary>
        /// Runs before the first test instance exists, so MONO_REGISTRY_PATH is already set when
        /// any test first touches Registry.LocalMachine.
        /// </summary>
        static WizardTests()
        {
            // Mono keeps HKEY_LOCAL_MACHINE in this folder, so the tests leave the machine's alone.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "DriverSetup.Tests.registry"));
        }

        /// <summary>
        /// Always returns true, so Run moves on after a single click and later steps see the form
        /// as the click left it.
        /// </summary>
        static bool ClickNext(mainForm form)
        {
            try
            { ((Button)Wizard.Find(form, "nextbutton1")).PerformClick(); }
            catch (ArgumentOutOfRangeException)
            { } // Under Mono the click ends at the System_dir line: the Windows system folder is "" here.
            return true;
        }

        [Fact]
        public void Open_ShowsEnglishTextsForThePrinterOfDriverSetupDat()
        {
            using (Wizard w = new Wizard())
            {
                // "ACME|ID_A,ID_B" traces to printer name ACME, X1_hwid ID_A and X1i_hwid ID_B:
                // the IDs after the bar are split at the comma.
                File.WriteAllText("DriverSetup.dat", "ACME|ID_A,ID_B\n");
                w.Run("en-US", f =>
                {
                    Assert.Equal("ACME Label Printer USB Driver Installer ver1.31", f.Text);
                    Assert.StartsWith("Welcome to the ACME Label Printer", Wizard.Find(f, "toplabel").Text);
                    Assert.Equal("Next", Wizard.Find(f, "nextbutton1").Text);
                    Assert.Equal("Exit", Wizard.Find(f, "exitbutton1").Text);
                    Assert.EndsWith(" " + Bits + "(en-US)", Wizard.Find(f, "systemtypelabel").Text);
                    Assert.NotNull(((PictureBox)Wizard.Find(f, "pictureBox1")).Image);
                    Assert.Equal("ID_A", Wizard.Field(f, "X1_hwid"));
                    Assert.Equal("ID_B", Wizard.Field(f, "X1i_hwid"));
                    return true;
                });
                // The default services table has Spooler running, so opening the form shows no
                // message box.
                Assert.Empty(w.Messages);
            }
        }

        [Theory]
        [InlineData("ACME|ID_A,ID_B", "下一步", "不存在系统服务：Print Spooler")]
        [InlineData("Zenrebex X1|ID_A,ID_B", "Next", "service not exist")]
        public void Open_UnderZhCnIsChineseUnlessThePrinterIsZenrebex(string dat, string next, string caption)
        {
            // With null no services.txt is written, so GetServices returns none and the form shows
            // exactly one box, whose caption depends on culture and printer name.
            using (Wizard w = new Wizard(null))
            {
                File.WriteAllText("DriverSetup.dat", dat + "\n");
                w.Run("zh-CN", f =>
                {
                    Assert.Equal(next, Wizard.Find(f, "nextbutton1").Text);
                    Assert.True(f.Visible);
                    return true;
                });
                Assert.StartsWith(caption + "|", Assert.Single(w.Messages));
            }
        }

        [Fact]
        public void Open_LineWithoutBarSetsOnlyThePrinterName()
        {
            using (Wizard w = new Wizard())
            {
                File.WriteAllText("DriverSetup.dat", "ACME\n");
                w.Run("en-US", f =>
                {
                    Assert.StartsWith("ACME Label Printer", f.Text);
                    // With no bar the hardware IDs keep these values.
                    Assert.Equal("CYDANEX_X1E0C6", Wizard.Field(f, "X1_hwid"));
                    Assert.Equal("CYDANEX_X1i7CA0", Wizard.Field(f, "X1i_hwid"));
                    return true;
                });
            }
        }

        [Fact]
        public void Spooler_StoppedIsSetToAutomaticAndStarted()
        {
            // Written before the Wizard opens so the form finds the key; the test then expects 4
            // replaced by 2.
            Registry.LocalMachine.CreateSubKey(SpoolerKey).SetValue("Start", 4);
            using (Wizard w = new Wizard("Spooler Stopped"))
            {
                // With no steps the first posted step closes the form, so only what the form does
                // on opening is tested.
                w.Run("en-US");
                Assert.StartsWith("service not running|", Assert.Single(w.Messages));
                Assert.Equal("Spooler Running", File.ReadAllText("services.txt").Trim());
                Assert.Equal(2, Registry.LocalMachine.OpenSubKey(SpoolerKey).GetValue("Start"));
            }
        }

        [Fact]
        public void Spooler_StartRefusedWithoutRightsShowsTheErrorAndStaysOpen()
        {
            using (Wizard w = new Wizard("Spooler Stopped"))
            {
                File.SetAttributes("services.txt", FileAttributes.ReadOnly);
                // Returns false until the form is shown, so the run waits for both boxes and
                // checks the form stayed open.
                w.Run("en-US", f => f.Visible);
                Assert.Equal(2, w.Messages.Count);
                Assert.Matches(@"^service not started\|(.|\n)*error message:Cannot open Spooler service", w.Messages[1]);
            }
        }

        [Fact]
        public void Exit_ClosesTheWizard()
        {
            using (Wizard w = new Wizard())
            {
                w.Run("en-US", f =>
                {
                    ((Button)Wizard.Find(f, "exitbutton1")).PerformClick();
                    Assert.True(f.IsDisposed);
                    return true;
                });
            }
        }

        [Fact]
        public void Next_NoDeviceAttachedSaysPrinterNotFound()
        {
            using (Wizard w = new Wizard())
            {
                // The INF is present but devices.txt is not, so devcon find reports no matching
                // devices.
                w.AddDevcon(true);
                w.Run("en-US", ClickNext);
                Assert.StartsWith("Printer Not Found|", Assert.Single(w.Messages));
            }
        }

        [Fact]
        public void Next_WithoutDevconSaysDriverFilesNotFoundWithTheError()
        {
            using (Wizard w = new Wizard())
            {
                // Without AddDevcon there is no devcon in the working directory; the box must
                // carry a non-blank error after "error message:".
                w.Run("en-US", ClickNext);
                Assert.Matches(@"^Driver files Not Found\|(.|\n)*error message:\S", Assert.Single(w.Messages));
            }
        }

        /// <summary>
        /// Each row gives the attached device ID, the xserial the click should set and the field
        /// expected to hold that ID.
        /// </summary>
        [Theory]
        [InlineData("ID_B", 2, "X1i_hwid", "ID_B")]
        [InlineData("CYDANEX_X1E0C6", 1, "X1_hwid", "CYDANEX_X1E0C6")]
        public void Next_FindsThePrinterAndGoesOnToTheInstall(string device, int xserial, string field, string id)
        {
            using (Wizard w = new Wizard())
            {
                File.WriteAllText("DriverSetup.dat", "ACME|ID_A,ID_B\n");
                File.WriteAllText("devices.txt", device + "\n");
                w.AddDevcon(true);
                w.Run("en-US", ClickNext, f =>
                {
                    Assert.StartsWith("ACME printer found|ACME barcode printer found", Assert.Single(w.Messages));
                    Assert.True(Wizard.Find(f, "output_richTextBox").Visible);
                    Assert.False(Wizard.Find(f, "nextbutton1").Enabled);
                    Assert.Equal(xserial, Wizard.Field(f, "xserial"));
                    Assert.Equal(id, Wizard.Field(f, field));
                    return true;
                });
            }
        }

        [Theory]
        [InlineData("en-US", 1, "CYDANEX USB driver is installed successfully.", "Finished")]
        [InlineData("zh-CN", 2, "CYDANEX 驱动安装成功!", "安装已完成")]
        public void Install_UpdatesTheDriverAndRelabelsExit(string culture, int xserial, string line, string exit)
        {
            using (Wizard w = new Wizard())
            {
                // Both IDs are attached; xserial picks the line that should gain the INF, e.g.
                // xserial 2 checks index 1, "CYDANEX_X1i7CA0".
                File.WriteAllText("devices.txt", "CYDANEX_X1E0C6\nCYDANEX_X1i7CA0\n");
                w.AddDevcon(true);
                Thread install = null;
                // The first step returns true once the thread exists, the second repeats until
                // processInstallDriver has ended, the third checks the result.
                w.Run(culture, f => (install = Wizard.StartInstall(f, xserial)) != null, f => !install.IsAlive, f =>
                {
                    Assert.Contains(line, Wizard.Find(f, "output_richTextBox").Text);
                    Assert.Equal(exit, Wizard.Find(f, "exitbutton1").Text);
                    return true;
                });
                Assert.Single(w.Messages);
                Assert.EndsWith(Bits + "/Oemsetup.inf", File.ReadAllLines("devices.txt")[xserial - 1]);
            }
        }

        [Fact]
        public void Install_FailureShowsDevconsOutputAndKeepsExit()
        {
            using (Wizard w = new Wizard())
            {
                File.WriteAllText("devices.txt", "CYDANEX_X1E0C6\n");
                w.AddDevcon(false);
                Thread install = null;
                w.Run("en-US", f => (install = Wizard.StartInstall(f, 1)) != null, f => !install.IsAlive, f =>
                {
                    Assert.Contains("Installation failed!error message:Updating drivers for CYDANEX_X1E0C6", Wizard.Find(f, "output_richTextBox").Text);
                    Assert.Equal("Exit", Wizard.Find(f, "exitbutton1").Text);
                    return true;
                });
                Assert.StartsWith("Installation failed|", Assert.Single(w.Messages));
            }
        }
    }
}
