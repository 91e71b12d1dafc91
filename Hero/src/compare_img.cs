/*
 * Loads reference images once into a static dictionary keyed by subfolder name. Each subfolder of
 * config.compare_path contributes its first file, whose name holds underscore-separated parts.
 * These parts give the side, x, y and an optional threshold, which defaults to 60. An error stops
 * loading, is written to the console, and leaves have_init false, so a later init call retries. On
 * a retry the indexer assignment overwrites entries that were already loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Hero
{
    class compare_img
    {
        public struct reference{
            public int x;
            public int y;
            public int width;
            public int height;
            public bool from_left;
            public Image img;

            public float root_bit;
        }

        public static Dictionary<string, reference> dic = new Dictionary<string, reference>();
        public static bool have_init = false;

        public static float default_root_bit = 60.0f;

        public static void init()
        {
            try
            {
                if (!have_init)
                {
                    var dires = new DirectoryInfo(config.compare_path);

                    foreach (DirectoryInfo item in dires.GetDirectories())
                    {
                        // An empty subfolder makes this index throw, which ends loading through
                        // the catch.
                        FileInfo fi = item.GetFiles()[0];
                        // For example, l_120_40_75.png gives from_left true, x 120, y 40 and
                        // root_bit 75, while r_10_5.png gives from_left false and root_bit 60.
                        string[] p = fi.Name.Replace(fi.Extension, "").Split('_');
                        reference rr = new reference();

                        rr.from_left = p[0] == "l";
                        rr.x = int.Parse(p[1]);
                        rr.y = int.Parse(p[2]);
                        rr.img = Image.FromFile(fi.FullName);
                        rr.width = rr.img.Width;
                        rr.height = rr.img.Height;

                        if (p.Length >= 4)
                        {
                            rr.root_bit = float.Parse(p[3]);
                        }
                        else
                        {
                            rr.root_bit = default_root_bit;
                        }
                        dic[item.Name] = rr;
                    }

                    have_init = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("compare_img:"+e.Message);
            }
        }
    }
}
