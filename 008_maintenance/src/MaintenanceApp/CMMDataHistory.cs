using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using GeneralApp;
using System.Windows.Forms;
using System.Data;

namespace MaintenanceApp
{
    /*---------------------------- file data object ------------------------------
     * xml file structure:
     * <CMMDataHistory>
     *   <Entry>
     *      <MaintenID>MaintenID x</MaintenID>
     *      <Event>ChangeToolButton</Event>
     *      <DateTime>21.12.2010 13:47</DateTime>
     *      <SerialNumber>134632454635</SerialNumber>
     *      <ltdata>ltdata-raw file text</ltdata>
     *      <collisions>
     *        <DateTime></DateTime>
     *        <binaryzone>binaryzone-raw file text</binaryzone>
     *        <targetgrayzone>targetgrayzone-raw file text</targetgrayzone>
     *        <targetbinaryzone>targetbinaryzone-raw file text</targetbinaryzone>
     *      </collisions>
     *      <collisions>
     *        ...
     *      </collisions>
     *    </Entry>
     *    <Entry>
     *    ...
     *    </Entry>
     *    ...
     * </CMMDataHistory>
     */

    public class CMMDataHistory: XMLFile
    {
        public CMMDataHistory(string xmlpath, string xsdpath, DataGridView datagridview, Hashtable chartlabel, FileLogger log)
            : base(xmlpath, xsdpath, datagridview, chartlabel, log)
        {
            // This runs after the base constructor has finished, so anything the base does with
            // the file sees it before this cleanup. A rewrite here is followed by a new signature.
            removeCollisionEntries();
        }//standard constructor

        //---------------------------- METHODS ----------------------------

        /// <summary>
        /// removes all entries containing only collision tags but no collision data because of a fault
        /// </summary>
        private void removeCollisionEntries()
        {
            //read file content, inherited from class file data
            string[] lines = File.ReadAllLines(xmlpath);

            // This is a line-based scan, not an XML parse. Tags are found by substring, so a line
            // holding "<collisions>" anywhere, even inside raw text, starts a block.
            StringBuilder sb = new StringBuilder();
            string openTag = "<collisions>";
            string closeTag = "</collisions>";
            bool startCollect = false;
            bool stopCollect = false;
            bool emptytag = false;
            bool changed = false;
            StringBuilder block = new StringBuilder();

            //search the marker for a new entry
            foreach (string s in lines)
            {
                // An opening tag always restarts the block, so an earlier block that never got its
                // closing tag is discarded.
                if (s.Contains(openTag)) { startCollect = true; stopCollect = true; block.Length = 0; }
                else { stopCollect = false; }
                // The closing tag is also matched on the same line as the opening one, so
                // "<collisions></collisions>" on one line is handled as a complete block.
                if (s.Contains(closeTag)) { stopCollect = false; emptytag = true; }
                else { emptytag = false; }

                //build the next line
                if (!startCollect)
                {
                    sb.AppendLine(s);
                }
                else
                {
                    block.AppendLine(s);
                    if (stopCollect || emptytag)
                    {
                        if (emptytag)
                        {
                            startCollect = false;
                            string filter = String.Format("{0} {1}", openTag, closeTag);
                            string collected = block.ToString().TrimEnd();
                            // A block counts as empty when nothing but the two tags and whitespace
                            // remains. Empty blocks are not dropped: they are written as the
                            // single line "<collisions> </collisions>" without their original
                            // indentation. Blocks with data are written back unchanged apart from
                            // trailing whitespace.
                            if (collected.Replace(openTag, "").Replace(closeTag, "").Trim().Length > 0) { filter = collected; } //collision data stays
                            // changed is set only when the written text differs from the collected
                            // text. A two-line empty block collapses to one line and so triggers a
                            // rewrite.
                            if (!filter.Equals(collected))
                            {
                                changed = true;
                            }
                            sb.AppendLine(filter);
                        }
                    }
                }
            }//foreach //compress file

            // Lines after an opening tag that is never closed stay in block and are not written.
            // The file is rewritten only when at least one block's text changed.
            if (changed)//write the file
            {
                TextWriter tw = new StreamWriter(xmlpath, false, Encoding.BigEndianUnicode);
                tw.Write(sb.ToString());
                tw.Close();

                // Signing comes after the writer is closed so the signature covers the rewritten
                // content.
                this.sign();
            }
        }//remove empty coll tags

        /// <summary>
        /// gets the latest INIT data
        /// </summary>
        /// <returns>history data of the INIT event</returns>
        private historydata GetINITData()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // No external resources are resolved while the document loads.
            xmlDoc.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(xmlpath);
            xmlDoc.Load(xmlpath);

            XmlNodeList nodeList;
            historydata xmldata = new historydata();

            // Every Entry must have MaintenID, Event, SerialNumber, ltdata and DateTime children.
            // A missing one makes the indexer return null and InnerText throw.
            nodeList = xmlDoc.SelectNodes("/CMMDataHistory/Entry");
            foreach (XmlNode n in nodeList)
            {
                // This takes the first INIT entry in file order and stops; it is not the newest.
                // If no INIT entry exists, the unfilled historydata is returned.
                if (String.Equals(DataHistoryEventType.INIT.ToString(), n["Event"].InnerText))
                {
                    xmldata.MaintenID = n["MaintenID"].InnerText;
                    xmldata.Event = n["Event"].InnerText;
                    xmldata.SerialNumber = n["SerialNumber"].InnerText;
                    xmldata.ltdata = n["ltdata"].InnerText;
                    xmldata.DateTime = n["DateTime"].InnerText;
                    break;
                }//if
            }//foreach

            xmlReader.Close();
            return xmldata;
        }//get init data

        //------------------------------definition of abstract methods--------------------------

        /// <summary>
        /// bind the data of the xml document to the datagrid
        /// and translate the table column names
        /// </summary>
        /// <param name="datagridview">table view</param>
        public override void bind_xml_to_datagrid(DataGridView datagridview)
        {
            // The order matters: the XML column names must be stored before setColumnNames
            // replaces them with display labels.
            base.bind_xml_to_datagrid(datagridview);
            store_xml_Columnames();
            setColumnNames();
        }//bind data

        /// <summary>
        /// store the xml columnames inside
        /// </summary>
        public override void store_xml_Columnames()
        {
            //collect the xml columnames
            foreach (DataColumn dc in dataset.Tables[0].Columns)
            {
                xmlColnames.Add(dc.ColumnName);
            }

            //set the view columnames
            Dictionary<string, string> tablecolnames = new Dictionary<string, string>();

            foreach (string key in tablecolnames.Keys)
            {
                if (!String.IsNullOrEmpty(Chartlabel[tablecolnames[key]] as string))
                {
                    TableColumnNames.Add(key, Chartlabel[tablecolnames[key]] as string);
                }
                else
                {
                    TableColumnNames.Add(key, key);
                }
            }//for
        }//save xml columnames

        /// <summary>
        /// restores the xml columnames with the current chartlabel text
        /// </summary>
        public override void setColumnNames()
        {
            //set the columnnames
            List<string> tablecolnames = new List<string>();
            tablecolnames.Add("Datahistory_Col_MaintenID");
            tablecolnames.Add("Datahistory_Col_Event");
            tablecolnames.Add("Datahistory_Col_DateTime");
            tablecolnames.Add("Datahistory_Col_SerialNumber");
            tablecolnames.Add("Datahistory_Col_ltdata");
            tablecolnames.Add("Datahistory_Col_collisions");

            int id = 0;
            foreach (string name in tablecolnames)
            {
                if (Chartlabel.ContainsKey(name))
                {
                    if (!String.IsNullOrEmpty(Chartlabel[name] as string))
                    {
                        // Columns are renamed by position, so index 0 to 5 must be MaintenID,
                        // Event, DateTime, SerialNumber, ltdata, collisions. A label key that is
                        // missing or empty leaves the name as it is, and a table with fewer than
                        // six columns makes Columns[id] throw.
                        dataset.Tables[0].Columns[id].ColumnName = Chartlabel[name] as string;
                    }
                }
                id++;
            }//foreach

            //set the EntryType entries
            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                foreach (KeyValuePair<string, string> kvp in TableColumnNames)
                {
                    // Column 1 holds the Event value; a cell equal to a TableColumnNames key is
                    // replaced by its display text.
                    if (kvp.Key == dr[1].ToString())
                    {
                        dr[1] = kvp.Value;
                    }//if
                }//foreach
            }//foreach
        }//set column header

        /// <summary>
        /// search the latest entry
        /// </summary>
        /// <param name="maintenID">maintenid to search for</param>
        /// <returns>data set of historydata</returns>
        public historydata GetLastData(string maintenID)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(xmlpath);
            xmlDoc.Load(xmlpath);

            XmlNodeList nodeList;
            historydata xmldata = new historydata();
            historydata result = new historydata();
            // An empty DateTime marks that nothing has been taken yet, so the first match is
            // copied unconditionally. A match whose own DateTime text is empty gets replaced by
            // the next match.
            result.DateTime = "";
            bool searchValid = false;

            nodeList = xmlDoc.SelectNodes("/CMMDataHistory/Entry");
            foreach (XmlNode n in nodeList)
            {
                if (String.Equals(maintenID, n["MaintenID"].InnerText))
                {
                    xmldata.MaintenID = n["MaintenID"].InnerText;
                    xmldata.Event = n["Event"].InnerText;
                    xmldata.SerialNumber = n["SerialNumber"].InnerText;
                    xmldata.ltdata = n["ltdata"].InnerText;
                    xmldata.DateTime = n["DateTime"].InnerText;
                    searchValid = true;

                    // compare with last data
                    if (result.DateTime == "")
                    {
                        result.MaintenID = xmldata.MaintenID;
                        result.Event = xmldata.Event;
                        result.SerialNumber = xmldata.SerialNumber;
                        result.ltdata = xmldata.ltdata;
                        result.DateTime = xmldata.DateTime;
                    }
                    else
                    {
                        // A later match wins only when strictly newer, so with equal timestamps
                        // the entry earlier in the file is kept. Example: matches at 12:00 and
                        // then 10:00 return the 12:00 entry.
                        if (Tools.ReadXMLTimestamp(result.DateTime) < Tools.ReadXMLTimestamp(xmldata.DateTime))
                        {
                            result.MaintenID = xmldata.MaintenID;
                            result.Event = xmldata.Event;
                            result.SerialNumber = xmldata.SerialNumber;
                            result.ltdata = xmldata.ltdata;
                            result.DateTime = xmldata.DateTime;
                        }
                    }
                }//if
            }//foreach

            xmlReader.Close();
            if (searchValid)
            {
                return result;
            }
            else
            {
                // With no entry for this MaintenID, the first INIT entry is returned instead,
                // whatever MaintenID it carries.
                return GetINITData();
            }
            
        }//search last MaintenID data

        /// <summary>
        /// get the last entry of the history drom the latest event effected missing data item
        /// </summary>
        /// <param name="searchevent">event type to search for</param>
        /// <param name="returndata">data item to return</param>
        /// <returns>the requested data item, null if no such event was found</returns>
        public string GetLastData(DataHistoryEventType searchevent, DataHistoryDataType returndata)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(xmlpath);
            xmlDoc.Load(xmlpath);

            // Enum.GetName gives the same text as the ToString that setEvent writes. Stored event
            // names are therefore compared exactly and case-sensitively.
            String datastring = Enum.GetName(typeof(DataHistoryEventType), searchevent);
            historydata xmldata = new historydata();
            historydata result = new historydata();
            result.DateTime = "";

            bool stringvalid = false;

            XmlNodeList nodeList;
            nodeList = xmlDoc.SelectNodes("/CMMDataHistory/Entry");
            foreach (XmlNode n in nodeList)
            {
                if (String.Equals(datastring, n["Event"].InnerText))
                {
                    xmldata.Event = n["Event"].InnerText;
                    xmldata.SerialNumber = n["SerialNumber"].InnerText;
                    xmldata.ltdata = n["ltdata"].InnerText;
                    xmldata.DateTime = n["DateTime"].InnerText;
                    stringvalid = true;

                    // compare with last data
                    if (result.DateTime == "")
                    {
                        result.Event = xmldata.Event;
                        result.SerialNumber = xmldata.SerialNumber;
                        result.ltdata = xmldata.ltdata;
                        result.DateTime = xmldata.DateTime;
                    }
                    else
                    {
                        if (Tools.ReadXMLTimestamp(result.DateTime) < Tools.ReadXMLTimestamp(xmldata.DateTime))
                        {
                            result.Event = xmldata.Event;
                            result.SerialNumber = xmldata.SerialNumber;
                            result.ltdata = xmldata.ltdata;
                            result.DateTime = xmldata.DateTime;
                        }
                    }
                }//if
            }//foreach

            // The result is null when no entry has the event, and an empty string for a returndata
            // other than LTDATA or TIMESTAMP. MaintenID is not read in this lookup.
            string ReturnValue = "";
            if (stringvalid)
            {
                switch (returndata)
                {
                    case DataHistoryDataType.LTDATA:
                        ReturnValue = result.ltdata;
                        break;

                    case DataHistoryDataType.TIMESTAMP:
                        ReturnValue = result.DateTime;
                        break;
                }
            }
            else
            {
                ReturnValue = null;
            }
            xmlReader.Close();
            return ReturnValue;
        }//search last data

        /// <summary>
        /// writes the history data into the history file
        /// the datetime object has to be there, be cause i cant take it from the caller because of time display problems with
        /// the collision datetime in the filedata instances
        /// </summary>
        /// <param name="eventtype">type of event</param>
        /// <param name="dt">date time of the event</param>
        /// <param name="cmm">cmm object</param>
        /// <param name="MaintenID">maintenance id</param>
        public void setEvent(DataHistoryEventType eventtype, DateTime dt, FileData.CMM cmm, string MaintenID)
        {
            ///write the history data into the xml file
            XmlDataDocument xmldoc = new XmlDataDocument();
            // The schema is read before loading so that the DataSet already has its tables,
            // including "Entry", for the loaded elements to map to.
            xmldoc.DataSet.ReadXmlSchema(xsdpath);

            //create an xmltextreader, read in file, pnd and close it
            XmlTextReader xtr = new XmlTextReader(xmlpath);
            xtr.XmlResolver = null;
            xtr.MoveToContent();
            xmldoc.Load(xtr);
            xtr.Close();

            DataTable dt_entry_table = xmldoc.DataSet.Tables["Entry"];
            DataRow dr_entry = dt_entry_table.NewRow();
            dr_entry["MaintenID"] = MaintenID;
            dr_entry["Event"] = eventtype.ToString();
            dr_entry["SerialNumber"] = cmm.ltdata.sernr;
            // The timestamp is written with CreateXMLTimestamp so the lookups can parse it back
            // with ReadXMLTimestamp. It comes from the caller's dt, not the current time.
            dr_entry["DateTime"] = Tools.CreateXMLTimestamp(dt);
            dr_entry["ltdata"] = cmm.ltdata.rawtext;

            //raw collisiondata
            dr_entry["collisions"] = cmm.CollList_AllRawtext();

            // Adding the row to the DataSet adds the element to the synchronized document that is
            // saved below.
            dt_entry_table.Rows.Add(dr_entry);

            // The whole file is overwritten in UTF-16 big endian, the same encoding the cleanup
            // uses. The file is signed only after the writer is closed.
            StreamWriter sw = new StreamWriter(xmlpath, false, Encoding.BigEndianUnicode);
            xmldoc.Save(sw);
            sw.Close();

            ///sign the file as cross system common file
            sign();
        }//write event into datahistory

        /// <summary>
        /// build the content string for the event report
        /// </summary>
        /// <returns>string builder object with the content of the event report</returns>
        public StringBuilder CreateReportData()
        {
            StringBuilder sb = new StringBuilder();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(xmlpath);
            xmlDoc.Load(xmlpath);

            XmlNodeList nodeList;
            nodeList = xmlDoc.SelectNodes("/CMMDataHistory/Entry");

            foreach (XmlNode n in nodeList)
            {
                DateTime dt = Tools.ReadXMLTimestamp(n["DateTime"].InnerText);
                // Only the date is reported, so events on the same day give lines that differ only
                // in MaintenID and Event. Every DateTime must parse with ReadXMLTimestamp, and
                // each line ends with "; ".
                string timestamp = Tools.CreatePGTimestamp_DateOnly(dt);

                sb.AppendLine(String.Format("{0}; {1}; {2}; ", n["MaintenID"].InnerText, n["Event"].InnerText, timestamp));
            }//foreach

            xmlReader.Close();
            return sb;
        }//createReportData
    }//CMMDataHistory	
}//Namespace
