/*
 * File names of the updater and its XML, relative to the working directory.
 */
using System.IO.Compression;

namespace Dota2Laucher
{
  class config
    {
      public config(){}
      public  static string update_xml = "update.xml";
      public static string update_exe = "UpdateDift.exe"; 
    
    }
}
