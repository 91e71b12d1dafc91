/*
 * Checks that the updater program and its XML file exist, starts the updater, then reads the local
 * version and entry point from the XML and launches that program from a folder named after the
 * version.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
namespace Dota2Laucher
{
    static class Program
    {

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern int WinExec(string exeName, int operType);
        [STAThread]
        static void Main()
        {
        start();
        //启动
        }
        private static void checkDotNetx35()
        {
        
        }
        //start
        private static void start()
        {
        if (!File.Exists(config.update_exe))
            {
                MessageBox.Show("未找到更新程序");
                
                // Main never calls Application.Run, so the return is what actually ends start.
                Application.Exit();
                return;
            }
            if (!File.Exists(config.update_xml))
            {
               MessageBox.Show("未找应用信息");
                
                Application.Exit();
                return;
            }

            // The updater is started without waiting for it, so the XML below may be read while
            // the updater is still running.
            System.Diagnostics.Process.Start(config.update_exe);
            XmlDocument x = new XmlDocument();
            x.Load(config.update_xml);
            // If either node is missing, SelectSingleNode returns null and reading InnerText
            // throws.
            String v = x.SelectSingleNode("/root/local/Version").InnerText;
            String f = x.SelectSingleNode("/root/local/EntryPoint").InnerText;
            // For example, Version 1.2 and EntryPoint game.exe give the path <current
            // directory>/1.2/game.exe.
            String path = Environment.CurrentDirectory + "/" + v + "/" + f;

            if (File.Exists(path))
            {
                System.Diagnostics.ProcessStartInfo i = new System.Diagnostics.ProcessStartInfo(path);
                i.WorkingDirectory = Environment.CurrentDirectory + "/" + v + "/";
                System.Diagnostics.Process.Start(i);
                return;
            }

            MessageBox.Show("未找到启动程序");
        
        }    
        
    }
  
}
