using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DriverSetup.Tests
{
    /// <summary>
    /// Runs the real mainForm as Program.Main does, on its own thread, in a new temp working
    /// directory. A timer records each message box ("caption|text") and closes it, then runs the
    /// steps in turn on the form's thread; a step that returns false is tried again at the next tick.
    /// The form is closed after the last step.
    /// </summary>
    class Wizard : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly List<string> Messages = new List<string>();
        readonly string olddir = Environment.CurrentDirectory;

        public Wizard(string services = "Spooler Running")
        {
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            if (services != null)
            { File.WriteAllText("services.txt", services + "\n"); }
        }

        /// <summary>
        /// Lays out the devcon stand-in and, when wanted, the INF, as stubs/start does.
        /// </summary>
        public void AddDevcon(bool withInf)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory("64bits");
            File.Copy(Path.Combine(bin, "devcon.exe"), "64bits/devcon.exe");
            if (withInf)
            { File.Copy(Path.Combine(bin, "Oemsetup.inf"), "64bits/Oemsetup.inf"); }
            ProcessStartInfo shell = new ProcessStartInfo("/bin/sh", "-c \"chmod +x 64bits/devcon.exe && ln -s 64bits/devcon.exe '64bits\\devcon.exe'\"");
            shell.UseShellExecute = false;
            Process.Start(shell).WaitForExit();
        }

        public void Run(string culture, params Func<mainForm, bool>[] steps)
        {
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                mainForm form = new mainForm();
                HashSet<Form> closing = new HashSet<Form>();
                int next = 0;
                bool busy = false;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    List<Form> boxes = Application.OpenForms.Cast<Form>().Where(box => box != form).ToList();
                    foreach (Form box in boxes)
                    {
                        if (closing.Add(box))
                        {
                            Messages.Add(box.Text + "|" + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                            box.BeginInvoke(new MethodInvoker(box.Close));
                        }
                    }
                    if (boxes.Count > 0 || busy || form.IsDisposed)
                    { return; }
                    // Posted, not run in the tick: Mono fires no tick while a tick handler waits on
                    // a message box.
                    busy = true;
                    form.BeginInvoke(new MethodInvoker(delegate
                    {
                        try
                        {
                            if (next == steps.Length)
                            { form.Close(); }
                            else if (steps[next](form))
                            { next++; }
                        }
                        catch (Exception exc)
                        { failure = exc; form.Close(); }
                        busy = false;
                    }));
                };
                timer.Start();
                Application.Run(form);
                timer.Dispose();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000), "the wizard did not close");
            if (failure != null)
            { ExceptionDispatchInfo.Capture(failure).Throw(); }
        }

        /// <summary>
        /// Starts processInstallDriver on its own thread as nextbutton1_Click does, with xserial set
        /// as the click sets it.
        /// </summary>
        public static Thread StartInstall(mainForm form, int xserial)
        {
            typeof(mainForm).GetField("xserial", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, xserial);
            Thread install = new Thread((ThreadStart)Delegate.CreateDelegate(typeof(ThreadStart), form, "processInstallDriver"));
            install.Start();
            return install;
        }

        public static Control Find(mainForm form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        public static object Field(mainForm form, string name)
        {
            return typeof(mainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = olddir;
            Directory.Delete(Dir, true);
        }
    }
}
