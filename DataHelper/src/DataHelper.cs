/*
 * Loads hero records from an XML file into a static lookup keyed by each hero's name, then answers
 * name lookups from it. Until init succeeds, findHero returns null for every name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
namespace DataHelper
{
    public class DataHelper
    {
        public static Dictionary<string, Dictionary<string, string>> HashHeros = null;

        public static String XmlFilePath = "";

        public static Dictionary<string, string> findHero(String name)
        {
            if (HashHeros == null)
            {
                return null;
            }

            if (HashHeros.ContainsKey(name))
            {
                return HashHeros[name];
            }
            else
            {
                return null;
            }
        }

        public static void init(String XmlFile)
        {

            // A missing file keeps any earlier data and path unchanged.
            if (File.Exists(XmlFile) == false)
                return;

            XmlFilePath = XmlFile;

            HashHeros = new Dictionary<string, Dictionary<string, string>>();

            XmlDocument XDoc = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities.
            XDoc.XmlResolver = null;
            XDoc.Load(XmlFilePath);


            XmlNodeList nodesHeroes = XDoc.SelectNodes("//hero");
            foreach (XmlNode heroNode in nodesHeroes)
            {
                Dictionary<string, string> HashAttrAndValue = new Dictionary<string, string>();
                foreach (XmlNode attrNode in heroNode.ChildNodes)
                {
                    // Each child element's name becomes a key. A repeated child name throws, and
                    // so does a hero with no name child or a duplicate name below.
                    HashAttrAndValue.Add(attrNode.Name, attrNode.InnerText);
                }
                //以"name"项作为hash的关键字
                HashHeros.Add(HashAttrAndValue["name"], HashAttrAndValue);
            }
        }
    }
}
