/*
 * Startup: set the start folder, load the hero catalogue, read the image references, report an app
 * start, then run the one overlay window.
 */
using System;
using System.Windows.Forms;

namespace Hero
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            config.StartPath = AppDomain.CurrentDomain.BaseDirectory;
            DataHelper.DataHelper.init(config.hero_xml_file);
            compare_img.init();
            new DataCollect(Application.ProductVersion).sendCollect(DataCollect.Category.app_start);
            Application.Run(WindowC.getInstance());
        }
    }
}
