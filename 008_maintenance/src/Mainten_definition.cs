/*
 * Reads and rewrites the maintenance definition XML file at xmlpath, whose root
 * MaintenanceDefinition holds MaintenanceAction elements. IDs streams the file for MaintenID
 * values, while hasDefID and GetDefByID load it into an XmlDocument and match an action by its
 * MaintenID. writeDef combines them: it reloads every definition, swaps in the updated one, writes
 * the whole file again and then calls sign. Each call opens the file itself, so no parsed state is
 * kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;

namespace MaintenanceApp
{
    public class Mainten_definition : XMLFile
    {
        public Mainten_definition(  string xmlpath,
                                    string xsdpath,
                                    DataGridView datagridview,
                                    System.Collections.Hashtable chartlabel,  // langauge specific text out
                                    GeneralApp.FileLogger log)
            : base(xmlpath, xsdpath, datagridview, chartlabel, log)
        {
        }

        /// <summary>
        /// getting all IDs in XML
        /// </summary>
        /// <param></param>
        /// <returns>List of maintenance IDs</returns>
        public List<string> IDs()
        {
            List<string> ids = new List<string>();
            XmlReader reader = XmlReader.Create(xmlpath);
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:

                        // Matches any element named MaintenID at any depth, not only those under
                        // MaintenanceAction.
                        if (reader.Name == "MaintenID")
                        {
                            // ReadElementContentAsString returns the text and moves the reader
                            // past the end tag.
                            ids.Add(reader.ReadElementContentAsString());
                        }
                        break;

                } // end switch   
            } // end while           
            reader.Close();
            return ids;
        }
        /// <summary>
        /// checks if there is an entry for a specific maintenance in Definition.xml
        /// </summary>
        /// <param name="ID">search for this ID in the definition.xml</param>
        /// <returns>True if there is an entry, False if not</returns>
        public bool hasDefID(string ID)
        {
            bool found = false;
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the document from fetching external resources, such as a DTD,
            // while it loads.
            doc.XmlResolver = null;
            var reader = XmlReader.Create(xmlpath);
            doc.Load(xmlpath);
            XmlNodeList nodes = doc.SelectNodes("/MaintenanceDefinition/MaintenanceAction");
            foreach (XmlNode node in nodes)
            {
                // Every MaintenanceAction needs a MaintenID child; otherwise the indexer returns
                // null and InnerText throws.
                if (String.Equals(ID, node["MaintenID"].InnerText))
                {
                    found = true;
                    break;
                }
            }
            reader.Close();
            return found;
        }

        /// <summary>
        /// gets the definition of a given maintenance
        /// </summary>
        /// <param name="ID">search for this ID in the definition.xml</param>
        /// <returns>MDefData</returns>
        public MDefData GetDefByID(string ID)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            var reader = XmlReader.Create(xmlpath);
            doc.Load(xmlpath);
            // Starts from the defaults, so an unknown ID returns an object with a null MaintenID,
            // empty names, FormulaType Number and Workflow NONE.
            MDefData mdefstruct = new MDefData(GeneralApp.Tools.CurrentLanguage());
            XmlNodeList nodes = doc.SelectNodes("/MaintenanceDefinition/MaintenanceAction");
            foreach (XmlNode node in nodes)
            {
                if (String.Equals(ID, node["MaintenID"].InnerText))
                {
                    mdefstruct.MaintenID      = node["MaintenID"].InnerText;

                    foreach (String lang_str in Enum.GetNames(typeof(GeneralApp.LanguageType)))
                    {
                        // For example, the enum name german reads the element Name_german. Each
                        // language in the enum needs its element, or InnerText on null throws.
                        string xmlname    = String.Format("Name_{0}", lang_str);
                        mdefstruct.Names[lang_str] = node[xmlname].InnerText;
                    }
                    mdefstruct.Note           = node["Note"].InnerText;
                    mdefstruct.Formula        = node["Formula"].InnerText;
                    mdefstruct.FormulaType    = node["FormulaType"].InnerText;
                    mdefstruct.Domain         = node["Domain"].InnerText;
                    mdefstruct.nextactionFormula = node["nextactionFormula"].InnerText;
                    mdefstruct.NoChangeDays   = node["NoChangeDays"].InnerText;
                    mdefstruct.CMMType        = node["CMMType"].InnerText;
                    // Lowercased, so a stored True is kept as true.
                    mdefstruct.Active         = node["Active"].InnerText.ToLower();
                    mdefstruct.Workflow       = node["WORKFLOW"].InnerText;

                    break; // found 
                }
            }
            reader.Close();
            return mdefstruct;
        }

        /// <summary>
        /// write definition
        /// </summary>
        /// <param name="mdef_struct">information about a maintenance that should be updated in the xml</param>
        public void writeDef(MDefData mdef_struct)
        {
            // get all entries
            List<MDefData> list = new List<MDefData>();
            // Each GetDefByID call loads the whole file again, so n entries cost one streamed pass
            // plus n document loads. The order of entries in the file is kept.
            foreach (string id in IDs())
            {
                MDefData tmpdef = GetDefByID(id);
                // Only an ID already in the file is replaced, and a definition with a new ID is
                // not added here. If an ID occurs twice, GetDefByID returns the first match both
                // times.
                if (mdef_struct.MaintenID == tmpdef.MaintenID)
                {
                    list.Add(mdef_struct);
                }
                else
                {
                    list.Add(tmpdef);
                }
            }

            // now write it all again
            XmlWriterSettings xwset = new XmlWriterSettings();
            // The rewritten file is UTF-16 big-endian, whatever encoding it was read in.
            xwset.Encoding = Encoding.BigEndianUnicode;
            xwset.Indent = true;
            
            XmlWriter w = XmlWriter.Create(xmlpath, xwset);
            // The argument true writes standalone="yes" into the XML declaration.
            w.WriteStartDocument(true);
            w.WriteStartElement("MaintenanceDefinition");
            // The newline and indent strings lay out the file, with one child element per line
            // under each action.
            w.WriteString("\n");
            foreach (MDefData mdef in list)
            {
                w.WriteString("\n  ");
                w.WriteStartElement("MaintenanceAction");
                w.WriteString("\n    ");
                w.WriteElementString("MaintenID", mdef.MaintenID);
                // Writes one Name_ element per LanguageType name, taken from Names; a key missing
                // from Names throws KeyNotFoundException.
                foreach (string lang_str in Enum.GetNames(typeof(GeneralApp.LanguageType)))
                {
                    w.WriteString("\n    ");
                    string xmlname = String.Format("Name_{0}", lang_str);
                    w.WriteElementString(xmlname, mdef.Names[lang_str]);
                }
                w.WriteString("\n    ");
                w.WriteElementString("Note", mdef.Note);
                w.WriteString("\n    ");
                w.WriteElementString("Formula", mdef.Formula);
                w.WriteString("\n    ");
                w.WriteElementString("FormulaType", mdef.FormulaType);
                w.WriteString("\n    ");
                w.WriteElementString("Domain", mdef.Domain);
                w.WriteString("\n    ");
                w.WriteElementString("nextactionFormula", mdef.nextactionFormula);
                w.WriteString("\n    ");
                w.WriteElementString("NoChangeDays", mdef.NoChangeDays);
                w.WriteString("\n    ");
                w.WriteElementString("CMMType", mdef.CMMType);
                w.WriteString("\n    ");
                w.WriteElementString("Active", mdef.Active);
                w.WriteString("\n    ");
                w.WriteElementString("WORKFLOW", mdef.Workflow);
                w.WriteString("\n  ");
                w.WriteEndElement();
            }
            w.WriteString("\n");
            w.WriteEndElement();
            w.WriteEndDocument();            
            w.Close();
            // Called only after Close, so the complete rewritten file is on disk when it is
            // signed.
            sign();
        }



    } // Class
} // namespace
