/*
 * Global paths and names. Setting StartPath rebuilds every derived path under the new prefix, so
 * the value needs its trailing separator: "app/" gives "app/heros". Until it is set, the paths are
 * relative to the working directory. Setting it also turns show_debug on when debug.debug exists
 * in the working directory.
 */
using System;
using System.IO;

namespace Hero
{
    public static class config
    {
        public static bool debug = false;
        public static string StartPath
        {
            get { return _startPath; }
            set {
                _startPath = value;

                hero_path = value + "heros";
                compare_path = value + "identification/";
                static_path = value + "static/";
                
                sql_file = value + "dota2.db";
                hero_xml_file = value + "heros/hero.xml";

                if (File.Exists("debug.debug")) show_debug = true;

            }
        }
        private static string _startPath = "";
        /// <summary>
        /// Static initialisers run in textual order, so _startPath is already empty here and these
        /// defaults are relative.
        /// </summary>
        public static string hero_path = StartPath + "heros";
        
        public static string compare_path = StartPath + "identification/";
        public static string static_path = StartPath + "static/";

        /// <summary>
        /// debug is still false when these initialisers run, so the non-debug names are chosen.
        /// Changing debug later does not recompute them.
        /// </summary>
        public static string window_name = debug ? "ShadowMap" : "Dota 2";

        public static string thread_name = debug ? "ShadowMap" : "dota2";
        public static string class_name = debug ? "Direct3DWindowClass" : "SDL_app";
        public static string collect_send_url = debug?"http://collector.example/collect/set" : "http://collector.example/collect/set";
        public static string mmf_file = "mmf.temp";
        public static string mmf_name = "mmf_temp";

        public static bool show_debug = false;

        public static string sql_file = StartPath +"dota2.db";
        public static string hero_xml_file = StartPath + "heros/hero.xml";

        public static string pipe_name = "dota2_pipe";

        public static string font_family_name = "Arial";

        public static string about_url = "http://collector.example/";
    }
}
