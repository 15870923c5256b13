/*
 * Reads an XML file of Text elements and returns the inner text of those matching a form and
 * language, optionally narrowed by group and item.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace pRoMiSeLanguage
{
    public class Language_Data
    {
        public string Lang { get; set; }
    }

    public class pRoMiSeLanguage
    {
        // the entries of one form and language, in the file's order; groupID or itemID -1 takes every group or item
        public static List<Language_Data> ListLangInfo(int formID, int groupID, int itemID, int langID, string xmlPath)
        {
            List<Language_Data> list = new List<Language_Data>();
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);

            // The file is loaded again on every call, and GetElementsByTagName finds Text elements
            // at any depth.
            foreach (XmlElement text in doc.DocumentElement.GetElementsByTagName("Text"))
            {
                // An absent attribute reads as an empty string, which Convert.ToInt32 rejects with
                // FormatException. GroupID and ItemID are read only when their filter is not -1.
                // For example, formID 3, groupID -1, itemID 2 and langID 1 keep each Text with
                // FormID 3, LangID 1 and ItemID 2, whatever its GroupID.
                if (Convert.ToInt32(text.GetAttribute("FormID")) == formID &&
                    Convert.ToInt32(text.GetAttribute("LangID")) == langID &&
                    (groupID == -1 || Convert.ToInt32(text.GetAttribute("GroupID")) == groupID) &&
                    (itemID == -1 || Convert.ToInt32(text.GetAttribute("ItemID")) == itemID))
                {
                    Language_Data langData = new Language_Data();
                    langData.Lang = text.InnerText;
                    list.Add(langData);
                }
            }
            return list;
        }
    }
}
