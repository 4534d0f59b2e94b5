/*
 * Runs a Windows Forms wizard that installs a USB label-printer driver by running devcon.exe as a
 * hidden child process. On load it names the OS and reads the printer name and two hardware IDs
 * from DriverSetup.dat. It then picks the 32bits or 64bits driver folder from the process bitness,
 * localizes the texts to Chinese or English, and checks that the Spooler service runs. The Next
 * click probes for the printer with devcon find, records which ID matched in xserial, copies
 * support DLLs into a Driver Cache folder when one exists, and starts a worker thread. That thread
 * runs devcon update and reports progress through setOutputText, which marshals the text to the UI
 * thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;
using System.Threading;
using System.IO;
using Microsoft.Win32;
using System.ServiceProcess;

namespace DriverSetup
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Default printer name used in titles and messages; replaced by the first field of
        /// DriverSetup.dat when that file can be read.
        /// </summary>
        string printername = "CYDANEX";
        /// <summary>
        /// Folder holding devcon.exe and the INF, relative to the working directory; mainForm_Load
        /// sets it to 32bits or 64bits and appends a backslash, so later code appends file names
        /// directly.
        /// </summary>
        string driverpath = "32bits";
        /// <summary>
        /// Hardware ID of the first model, probed first by nextbutton1_Click; DriverSetup.dat or a
        /// fallback probe can overwrite it.
        /// </summary>
        string X1_hwid = "CYDANEX_X1E0C6";
        /// <summary>
        /// Hardware ID of the second model, probed second; DriverSetup.dat or a fallback probe can
        /// overwrite it.
        /// </summary>
        string X1i_hwid = "CYDANEX_X1i7CA0";
        /// <summary>
        /// INF file passed to devcon update, looked up inside driverpath.
        /// </summary>
        string inf_filename = "Oemsetup.inf";
        /// <summary>
        /// Detected model: 0 means none, 1 means X1_hwid matched, 2 means X1i_hwid matched. It is
        /// set on the UI thread before the install thread starts and is read by
        /// processInstallDriver.
        /// </summary>
        int xserial=0;
        /// <summary>
        /// Every language choice tests whether this contains "zh-CN", so any other value gives the
        /// English texts.
        /// </summary>
        string systemlanguage = "";

        public mainForm()
        {
            InitializeComponent();
        }

        private void mainForm_Load(object sender, EventArgs e)
        {
            // Hidden until installation starts, so label1's instructions show in the area the box
            // overlaps.
            output_richTextBox.Visible = false;
            
            // Stays empty for platforms or versions not matched below, and systemtypelabel then
            // shows only bitness and language.
            string systemname = "";
            OperatingSystem objOSInfo = Environment.OSVersion;
            switch (objOSInfo.Platform)
            {
                // In this family the minor version tells releases apart. For example, 4.10 with
                // build 2222 gives the SE name, and 4.10 with any other build gives the plain
                // name.
                case PlatformID.Win32Windows: // Windows 95/98/Me
                    switch (objOSInfo.Version.Minor)
                    {
                        case 0:
                            systemname = "Windows 95";
                            break;
                        case 10:
                            if (objOSInfo.Version.Build == 2222)
                            { systemname = "Windows 98 SE"; }
                            else
                            { systemname = "Windows 98"; }
                            break;
                        case 90:
                            systemname = "Windows Me";
                            break;
                        default:
                            break;
                    }
                    break;
                // Matches the major version first, then the minor for 5.x and 6.x; for example,
                // 6.1 gives Windows 7. Versions outside these cases leave systemname empty.
                case PlatformID.Win32NT:// Windows XP/NT  
                    switch (objOSInfo.Version.Major)
                    {
                        case 3:
                            systemname = "Windows NT 3.51";
                            break;
                        case 4:
                            systemname = "Windows NT 4.0";
                            break;
                        case 5:
                            switch (objOSInfo.Version.Minor)
                            {
                                case 0:
                                    systemname = "Windows 2000";
                                    break;
                                case 1:
                                    systemname = "Windows XP";
                                    break;
                                case 2:
                                    systemname = "Windows 2003";
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case 6:
                            switch (objOSInfo.Version.Minor)
                            {
                                case 0:
                                    systemname = "Windows Vista";
                                    break;
                                case 1:
                                    systemname = "Windows 7";
                                    break;
                                case 2:
                                    systemname = "Windows 8";
                                    break;
                                case 3:
                                    systemname = "Windows 8.1";
                                    break;
                                case 4:
                                    systemname = "Windows 10";
                                    break;
                                default:
                                    break;
                            }
                            break;
                    }
                    break;
            }
      
            string[] hardware_id;
            StreamReader streamReader=null;
            // Any failure is swallowed and the defaults remain: a missing file, an empty file
            // (ReadLine returns null, so Split throws), or too few fields.
            try
            {
                // Relative path, resolved against the current working directory. The first line is
                // expected to hold the printer name, a pipe, then the two hardware IDs separated
                // by a comma.
                streamReader = new StreamReader("DriverSetup.dat");
                string line = streamReader.ReadLine();
                string[] ini =line.Split(new string[] { "|" },StringSplitOptions.None);
                // Fields are assigned one by one, so a short line keeps whatever was read before
                // the failure. For "Foo|A", printername becomes Foo and X1_hwid becomes A; then
                // hardware_id[1] throws and X1i_hwid keeps its default.
                printername = ini[0];
                hardware_id = ini[1].Split(new string[] { "," }, StringSplitOptions.None);
                X1_hwid = hardware_id[0];
                X1i_hwid = hardware_id[1];
            }
            catch (Exception)
            { if (streamReader != null) { streamReader.Close(); } }
            if (streamReader != null) { streamReader.Close(); } 
      
            // IntPtr.Size is 8 in a 64-bit process, so the driver folder follows the bitness of
            // this process.
            if (IntPtr.Size == 8)
            {
                driverpath = "64bits";
            }
            else
            {
                driverpath = "32bits";
            }

            systemlanguage = System.Threading.Thread.CurrentThread.CurrentCulture.Name; //说明：zh-CN,en-US

            // "zenrebex" never contains "zh-CN", so this forces the English texts.
            if (printername.ToLower().IndexOf("zenrebex") != -1)
            { systemlanguage = "zenrebex"; }

            // Both branches append the backslash to driverpath, which Run_devcon_Command relies
            // on, e.g. "64bits\" + "devcon.exe". The titles and label texts set here replace those
            // from the designer.
            if (systemlanguage.IndexOf("zh-CN") != -1)
            {
                driverpath = driverpath + "\\";
                this.Text = printername + "条码打印机USB驱动安装程序 ver1.31";
                toplabel.Text = "非常感谢您选用" + printername + "条形码标签打印机。";
                label1.Text = "本程序将引导您完成打印机USB驱动程序的安装，请\n\n按照以下步骤操作：\n\n一、将" + printername + "打印机连接到您的PC并打开电源。\n\n    如果出现“添加硬件向导”，请取消它；如果提\n\n    示驱动程序找不到或安装失败，请忽略。\n\n\n二、点击下一步。\n";
                nextbutton1.Text = "下一步";
                exitbutton1.Text = "退出安装";
            }
            else
            {
                driverpath = driverpath + "\\";
                this.Text = printername + " Label Printer USB Driver Installer ver1.31";
                toplabel.Text = "Welcome to the " + printername + " Label Printer\nUSB driver Install Wizard";
                label1.Text = "This wizard will guide you through the \n\ninstallation of " + printername + " Label Printer\n\nUSB driver.\n\n\n1.Connect " + printername + " Label Printer to your \n\n  PC,open printer's power.\n\n\n2.Click Next to continue.\n";
                nextbutton1.Text = "Next";
                exitbutton1.Text = "Exit";
            }

            // Shows OS name, process bitness and the language value, e.g. "Windows 7
            // 64bits(en-US)".
            if (IntPtr.Size == 8)
            {systemtypelabel.Text = systemname + " 64bits(" + systemlanguage + ")";}
            else
            {systemtypelabel.Text = systemname + " 32bits(" + systemlanguage + ")";}


            // Called last because its messages choose their language from systemlanguage, which is
            // only set above.
            CheckServerState("Spooler");


        }

        private void nextbutton1_Click(object sender, EventArgs e)
        {
            // Reset so the result of an earlier click does not carry over.
            xserial = 0;
            // Probes in order: X1_hwid, X1i_hwid, then the two built-in IDs as fallbacks, so a
            // device with a default ID is still found when DriverSetup.dat named others. A
            // fallback hit also stores that ID in the matching field, so the install uses the ID
            // that was found. Each probe is judged only by whether devcon's output contains
            // "matching device(s) found.".
            string listoutput = Run_devcon_Command("find " + X1_hwid);
            if (listoutput.IndexOf("matching device(s) found.") != -1)
            { xserial = 1; }
            else
            {
                listoutput = Run_devcon_Command("find " + X1i_hwid);
                if (listoutput.IndexOf("matching device(s) found.") != -1)
                { xserial = 2; }
                else
                {
                    listoutput = Run_devcon_Command("find CYDANEX_X1E0C6");
                    if (listoutput.IndexOf("matching device(s) found.") != -1)
                    {
                        xserial = 1; X1_hwid = "CYDANEX_X1E0C6";
                    }
                    else
                    {
                        listoutput = Run_devcon_Command("find CYDANEX_X1i7CA0");
                        if (listoutput.IndexOf("matching device(s) found.") != -1)
                        { xserial = 2; X1i_hwid = "CYDANEX_X1i7CA0"; }
                    }
                }
            }

            if (xserial > 0)
            {
                if (systemlanguage.IndexOf("zh-CN") != -1)
                {MessageBox.Show("找到 " + printername + " 条码打印机，点击【确定】按钮将进行驱动程序安装。", "找到" + printername + "打印机", MessageBoxButtons.OK, MessageBoxIcon.Information);}
                else
                {MessageBox.Show(printername + " barcode printer found, click OK button to install the driver.", printername + " printer found", MessageBoxButtons.OK, MessageBoxIcon.Information);}
                
                
                output_richTextBox.Visible = true;
                // Disabled before the thread starts, so a second click cannot launch another
                // install thread alongside it.
                this.nextbutton1.Enabled = false;

                // GetFolderPath(System) gives a path such as C:\Windows\system32; cutting at the
                // last backslash leaves C:\Windows, under which Driver Cache\i386 is checked.
                string System_dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
                System_dir = System_dir.Substring(0, System_dir.LastIndexOf("\\"));

                //复制文件到相应目录
                if (Directory.Exists(System_dir + "\\Driver Cache\\i386"))
                {
                    // Copies only when unidrv.dll is absent, with overwrite false. A failing copy
                    // stops the remaining ones, while files copied earlier stay in place. The
                    // error is shown and installation still proceeds.
                    if (!File.Exists(System_dir + "\\Driver Cache\\i386\\unidrv.dll"))
                    {
                        try
                        {
                            File.Copy(@"Unidrv_files\unidrv.dll", System_dir + "\\Driver Cache\\i386\\unidrv.dll", false);
                            File.Copy(@"Unidrv_files\unidrv.hlp", System_dir + "\\Driver Cache\\i386\\unidrv.hlp", false);
                            File.Copy(@"Unidrv_files\unidrvui.dll", System_dir + "\\Driver Cache\\i386\\unidrvui.dll", false);
                            File.Copy(@"Unidrv_files\unires.dll", System_dir + "\\Driver Cache\\i386\\unires.dll", false);
                        }
                        catch (Exception exc)
                        { MessageBox.Show("未能复制unidrv.dll等文件，错误信息：" + exc.Message, "复制文件出错", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }
                }

                // The install runs on its own thread so the form keeps responding while devcon
                // update works. That thread reads xserial, driverpath and the IDs as set above.
                Thread newthread = new Thread(new ThreadStart(processInstallDriver));
                newthread.Start();

            }
            else
            {
                // listoutput holds the last probe's output. "No matching devices found" means
                // devcon ran but saw no printer. Any other text is treated as missing driver files
                // and shown verbatim, including an exception message returned when devcon.exe
                // could not be started.
                if (listoutput.IndexOf("No matching devices found") != -1)
                {
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { MessageBox.Show("未找到 " + printername + " 条码打印机！\n\n请检查USB线是否连接好，然后关闭并重新打开打印机电源。", "未找到" + printername + "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    else
                    { MessageBox.Show("Printer Not Found!\n\nPlease confirm the USB cable is connected,restart the printer.", "Printer Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
                else
                {
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { MessageBox.Show("未找到驱动程序文件，请重新下载并解压缩到文件夹后运行。\n\n如果还是提示一样的错误，请鼠标右键单击“DriverSetup.exe”，选择“以管理员身份运行”。\n\n失败信息：" + listoutput, "未找到驱动程序文件", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    else
                    { MessageBox.Show("Driver files Not Found!\n\nPlease Re-download and unzip to folder.\n\nIf prompts the same error, please right-click \"DriverSetup.exe\", select \"Run as administrator\".\n\nerror message:" + listoutput, "Driver files Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error); }

                } 
                
                                   
            }

        }

        /// <summary>
        /// Runs driverpath's devcon.exe hidden with the given arguments and returns its standard
        /// output. If starting fails, it returns the exception message instead, so callers tell the
        /// outcomes apart only by searching the returned text.
        /// </summary>
        private string Run_devcon_Command(string argument)//进程调用devcon.exe
        {
            try
            {
                System.Diagnostics.Process pp = new System.Diagnostics.Process();
                pp.StartInfo.UseShellExecute = false;
                pp.StartInfo.CreateNoWindow = true;
                pp.StartInfo.RedirectStandardOutput = true;
                pp.StartInfo.RedirectStandardError = true;
                pp.StartInfo.FileName = driverpath + "devcon.exe";
                pp.StartInfo.Arguments = argument;
                //启动程序
                pp.Start();
                // Reading to the end blocks until devcon closes its output; standard error is
                // redirected but is not part of the returned text.
                string strResult = pp.StandardOutput.ReadToEnd();
                pp.WaitForExit();
                pp.Close();
                return strResult;
            }
            catch (Exception msg)
            {
                return msg.Message;
            }
        }

        /// <summary>
        /// Starts cmd.exe, types the command, and returns all standard output cmd produced before
        /// exiting, not only the command's own output.
        /// </summary>
        private string RunDosCommand(string command)
        {
            //创建一个进程，用来接收cmd进程的输出信息
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe"; //要执行的程序名称
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true; //可能接收来自调用程序的输入信息
            p.StartInfo.RedirectStandardOutput = true;//由调用程序获取输出信息
            p.StartInfo.RedirectStandardError = true;//重定向标准错误输出
            p.StartInfo.CreateNoWindow = true;//不显示程序窗口
            p.Start();//启动程序
            p.StandardInput.WriteLine(command);
            // Sending exit makes cmd terminate and close its output stream, which lets ReadToEnd
            // return.
            p.StandardInput.WriteLine("exit");
            //获取cmd进程的输出流
            string strResult = p.StandardOutput.ReadToEnd();
            return strResult;
        }

        private void exitbutton1_Click(object sender, EventArgs e)
        {
            // Closing the form does not end a running install thread; it is a foreground thread,
            // so the process stays alive until it finishes.
            this.Close();
        }

        /// <summary>
        /// Runs on the worker thread. For model 1 or 2 it shows a progress message and runs devcon
        /// update with the INF and the matched ID, e.g. "update 64bits\Oemsetup.inf &lt;hwid&gt;".
        /// Success is judged by either of devcon's two success phrases. The two blocks differ only
        /// in the ID used, and xserial 0 does nothing.
        /// </summary>
        private  void processInstallDriver()
        {
            string Installresult = "";
            string read_mytext = "";
            if (xserial == 1)//CYDANEX X1E
            {
                if (systemlanguage.IndexOf("zh-CN") != -1)
                { read_mytext = "正在安装 " + printername + " 驱动......\n如果弹出Windows安全提示，请选择“始终安装此驱动程序软件”或“仍然继续”。\n安装过程可能需要一分钟，请耐心等候...\n"; }
                else
                { read_mytext = "Installing " + printername + " drivers,please wait one or two minutes...\nIf the pop-up Windows security prompt, select \"Install this driver software anyway\".\n"; }
                // Goes through setOutputText because this thread cannot touch the controls
                // directly.
                setOutputText(read_mytext);
                Installresult = Run_devcon_Command("update " + driverpath + inf_filename + " " + X1_hwid);
                if ((Installresult.IndexOf("Drivers updated successfully") != -1) || (Installresult.IndexOf("Drivers installed successfully") != -1))
                {
                    // read_mytext accumulates, so the box shows the progress text followed by the
                    // result. The appended success phrase is also what setOutputText looks for to
                    // relabel the exit button.
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { read_mytext = read_mytext + printername + " 驱动安装成功!\n"; }
                    else
                    { read_mytext = read_mytext + printername + " USB driver is installed successfully.\n"; }
                    setOutputText(read_mytext);
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { MessageBox.Show(printername + " 条码打印机安装成功了！", "驱动安装成功", MessageBoxButtons.OK, MessageBoxIcon.Information); }
                    else
                    { MessageBox.Show(printername + " USB driver is installed successfully！", "Installed successfully", MessageBoxButtons.OK, MessageBoxIcon.Information); }
                   
                }
                else
                {
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { read_mytext = read_mytext + printername + "驱动安装失败!失败信息：" + Installresult + "\n请尝试关闭本程序，再右键单击，选择“以管理员身份运行”。\n"; }
                    else
                    { read_mytext = read_mytext + "Installation failed!error message:" + Installresult + "\nplease run as administrator.\n"; }

                    setOutputText(read_mytext);
                    // The message includes devcon's full output, or the exception text if devcon
                    // could not be started.
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { MessageBox.Show(printername + "条码打印机安装失败！\n\n失败信息：" + Installresult + "\n\n请尝试关闭本程序，再右键单击，选择“以管理员身份运行”。\n", "驱动安装失败", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    else
                    { MessageBox.Show("Installation failed!\n\nerror message:" + Installresult + "\n\nplease run as administrator.\n", "Installation failed", MessageBoxButtons.OK, MessageBoxIcon.Error); }

                }
            }
            // A separate if rather than else, but xserial holds a single value, so at most one
            // block runs.
            if (xserial == 2)
            {
                if (systemlanguage.IndexOf("zh-CN") != -1)
                { read_mytext = "正在安装 " + printername + " 驱动......\n如果弹出Windows安全提示，请选择“始终安装此驱动程序软件”或“仍然继续”。\n安装过程可能需要一分钟，请耐心等候...\n"; }
                else
                { read_mytext = "Installing " + printername + " drivers,please wait one or two minutes...\nIf the pop-up Windows security prompt, select \"Install this driver software anyway\".\n"; }
                setOutputText(read_mytext);
                Installresult = Run_devcon_Command("update " + driverpath + inf_filename + " " + X1i_hwid);
                if ((Installresult.IndexOf("Drivers updated successfully") != -1) || (Installresult.IndexOf("Drivers installed successfully") != -1))
                {
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { read_mytext = read_mytext + printername + " 驱动安装成功!\n"; }
                    else
                    { read_mytext = read_mytext + printername + " USB driver is installed successfully.\n"; }
                    setOutputText(read_mytext);
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { MessageBox.Show(printername + " 条码打印机安装成功了！", "驱动安装成功", MessageBoxButtons.OK, MessageBoxIcon.Information); }
                    else
                    { MessageBox.Show(printername + " USB driver is installed successfully！", "Installed successfully", MessageBoxButtons.OK, MessageBoxIcon.Information); }

                }
                else
                {                                     
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { read_mytext = read_mytext + printername + "驱动安装失败!失败信息：" + Installresult + "\n请尝试关闭本程序，再右键单击，选择“以管理员身份运行”。\n"; }
                    else
                    { read_mytext = read_mytext + "Installation failed!error message:" + Installresult + "\nplease run as administrator.\n"; }

                    setOutputText(read_mytext);
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { MessageBox.Show(printername + "条码打印机安装失败！\n\n失败信息：" + Installresult + "\n\n请尝试关闭本程序，再右键单击，选择“以管理员身份运行”。\n", "驱动安装失败", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    else
                    { MessageBox.Show("Installation failed!\n\nerror message:" + Installresult + "\n\nplease run as administrator.\n", "Installation failed", MessageBoxButtons.OK, MessageBoxIcon.Error); }

                }
            }

        }

        /// <summary>
        /// Signature matches setOutputText, so that method can be passed to Control.Invoke.
        /// </summary>
        private delegate void set_mytext(string content);//Delegate declarations
        
        private void setOutputText(string content)//线程通讯
        {
            // On the UI thread the controls are updated directly; any other thread goes to the
            // else branch.
            if (!this.InvokeRequired)
            {
                        try
                        {
                              output_richTextBox.Text = content;
                              // Checks both the Chinese and the English success text appended by
                              // processInstallDriver, so the exit button shows a finished label in
                              // either language.
                              if (content.IndexOf("驱动安装成功") != -1) //判断是否安装成功，更改按钮文字，方便用户关闭  
                              { exitbutton1.Text = "安装已完成"; }
                              else if (content.IndexOf("driver is installed successfully") != -1)
                              { exitbutton1.Text = "Finished"; }
                         }
                        catch { }
            }
            else
            {
                // Invoke is synchronous: the worker waits while the UI thread runs setOutputText
                // again, this time with InvokeRequired false.
                set_mytext mytext = new set_mytext(setOutputText);
                Invoke(mytext, new object[] { content });
            }
        }
               

        /// <summary>
        /// Looks up the service by name among all installed services. If it is absent, this only
        /// shows an error. If it is present but not running, it sets the start mode in the registry
        /// and asks the service to start, reporting any failure.
        /// </summary>
        private void CheckServerState(string ServiceName)//检测系统服务的运行状态是否正常
        {
            ServiceController ctrl = null;
            ServiceController[] ServicesList;
            ServicesList = ServiceController.GetServices();
            bool IsServerUp = false;
            bool IsServerExist = false;
            for (int i = 0; i < ServicesList.Length; i++)
            {
                // Uppercasing both sides makes the match case-insensitive, so "spooler" matches
                // "Spooler".
                if (ServicesList[i].ServiceName.ToUpper().Equals(ServiceName.ToUpper()))
                {
                    IsServerExist = true;
                    ctrl = ServicesList[i];
                    if (ServicesList[i].Status == ServiceControllerStatus.Running)
                    {
                        // Stops at the first running match; a match that is not running lets the
                        // scan go on.
                        IsServerUp = true; break;
                    }
                }
            }

            if (!IsServerExist)
            {
                if (systemlanguage.IndexOf("zh-CN") != -1)
                { MessageBox.Show("系统不存在“Print Spooler”服务，不能安装打印机驱动。", "不存在系统服务：Print Spooler", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                else
                { MessageBox.Show("\"Print Spooler\" service not exist!", "service not exist", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                // Returns without further action, and the wizard stays usable.
                return;
            }

            if (!IsServerUp)
            {
                if (systemlanguage.IndexOf("zh-CN") != -1)
                { MessageBox.Show("系统服务“Print Spooler”没有启动，点“确定”按钮将启动服务。", "系统服务没启动：Print Spooler", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                else
                { MessageBox.Show("\"Print Spooler\" service not running,press \"OK\" to start it!", "service not running", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                // The bool result is ignored, so a failed registry write does not prevent the
                // Start attempt below.
                SetServiceStartMode(ServiceName, 2);
                // ctrl is non-null here because IsServerExist was set together with it. Start does
                // not wait for the Running state, and throws when the service cannot be opened or
                // started, e.g. without administrator rights.
                try
                { ctrl.Start(); }
                catch (Exception exc)
                {
                    if (systemlanguage.IndexOf("zh-CN") != -1)
                    { MessageBox.Show("系统服务“Print Spooler”启动失败！\n\n失败信息：" + exc.Message + "\n\n请尝试关闭本程序，再右键单击，选择“以管理员身份运行”。", "系统服务启动失败：Print Spooler", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    else
                    { MessageBox.Show("\"Print Spooler\" service could not be started!\n\nerror message:" + exc.Message + "\n\nplease run as administrator.", "service not started", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
            }

        }

        /// <summary>
        /// Opens HKLM\SYSTEM\CurrentControlSet\services\&lt;name&gt; for writing and sets its Start
        /// value to Mode as a DWORD. It returns false on any exception, which covers a missing key
        /// (OpenSubKey returns null and SetValue then throws) and lacking the rights to open the
        /// key for writing.
        /// </summary>
        private bool SetServiceStartMode(string ServiceName, int Mode)//修改相应服务的启动属性
        {
            Microsoft.Win32.RegistryKey objRk = null;
            try
            {
                objRk = Registry.LocalMachine;

                Microsoft.Win32.RegistryKey objSubKey = objRk.OpenSubKey(string.Format("SYSTEM\\CurrentControlSet\\services\\{0}", ServiceName), true);

                objSubKey.SetValue("Start", Mode);

                // Reached only after SetValue succeeded; the key is closed before true is
                // returned.
                objSubKey.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }



    }
}
