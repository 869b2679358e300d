/*
 * Runs a form as the application's main window and, by default, refuses to start a second copy. It
 * tries a named mutex, keyed by the given exe name, without waiting. If another holder owns that
 * mutex, it shows a short message in the UI language and returns without running the form. Setting
 * EnableMutilInstance to true before calling Run skips the mutex entirely, and both Run overloads
 * follow the same steps.
 */
namespace Veltetec.oComponent.FormEx
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;

    public static class ApplicationEx
    {
        private static bool enableMutilInstance = false;

        //
        // 摘要:
        //     在当前线程上开始运行标准应用程序消息循环，禁止复制运行程序，可设置EnableMutilInstance禁止这种行为.
        //  
        // 参数:
        //   mainForm:
        //     用于显示应用程序的 System.Windows.Forms.Form 对象。
        // 参数:
        //   exeName:
        //     exe进程的名称，作为mutex的名称
        public static void Run(Form mainForm, string exeName)
        {
            Mutex mutex = null;
            if (!enableMutilInstance)//禁止复制 运行程序
            {
                bool createNew;
                // The mutex is created without initial ownership, so the zero-timeout WaitOne that
                // follows decides whether this process gets it.
                mutex = new Mutex(false, exeName, out createNew);
                if (!mutex.WaitOne(0, false))
                {
                    //提示程序已在运行
                    string key = string.Format("0x{0:x4}.ini", CultureInfo.CurrentUICulture.LCID);
                    switch (key)
                    {
                        case "0x0804.ini":
                            MessageBox.Show("程序已经运行");
                            break;
                        case "0x0404.ini":
                            MessageBox.Show("程序已經運行");
                            break;
                        case "0x0411.ini":
                            MessageBox.Show("プログラムは運行");
                            break;
                        default:
                            MessageBox.Show("The program is already running");
                            break;
                    }

                    return;
                }
            }

            // Blocks until the main form closes, and the mutex taken above stays held for that
            // whole time.
            Application.Run(mainForm);
            // Keeps the held mutex from being collected, and so released, while the form runs.
            GC.KeepAlive(mutex);
        }

        public static void Run(Form mainForm, string exeName, bool msgBox)
        {
            Mutex mutex = null;
            if (!enableMutilInstance)//禁止复制 运行程序
            {
                bool createNew;
                mutex = new Mutex(false, exeName, out createNew);

                if (!mutex.WaitOne(0, false))
                {
                    //提示程序已在运行
                    string key = string.Format("0x{0:x4}.ini", CultureInfo.CurrentUICulture.LCID);
                    switch (key)
                    {
                        case "0x0804.ini":
                            MessageBox.Show("程序已经运行");
                            break;
                        case "0x0404.ini":
                            MessageBox.Show("程序已經運行");
                            break;
                        case "0x0411.ini":
                            MessageBox.Show("プログラムは運行");
                            break;
                        default:
                            MessageBox.Show("The program is already running");
                            break;
                    }

                    return;
                }
            }

            Application.Run(mainForm);
            // Keeps the held mutex from being collected, and so released, while the form runs.
            GC.KeepAlive(mutex);
        }

        public static bool EnableMutilInstance
        {
            // Write-only; it affects only Run calls made after it is set.
            set { enableMutilInstance = value; }
        }
    }
}
