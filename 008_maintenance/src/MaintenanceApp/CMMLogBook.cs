/*
 * Keeps a machine maintenance log book as an XML data set shown in a grid, with a csUnit test that
 * builds one from temporary files. Entries arrive either as a value dictionary or through an entry
 * dialog that adds a serial number. Each new entry is written back with the XML column names and
 * then re-signed, and the translated display names are restored afterwards. Binding stores the XML
 * column names and entry-type translations first, so that setColumnNames can rename columns by
 * position and translate the EntryType cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GeneralApp;
using System.Xml;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace MaintenanceApp
{
    /// <summary>
    /// Continuing Machine Maintenance (CMM) log book
    /// </summary>
    public class CMMLogBook: XMLFile
    {
        /// <summary>
        /// Keeps the grid passed to the constructor; the base class receives the same reference.
        /// </summary>
        private DataGridView dgview;

        /// <summary>
        /// Standard constructor 
        /// </summary>
        /// <param name="xmlpath">path to the data file</param>
        /// <param name="xsdpath">path to the scheme file</param>
        /// <param name="datagridview">reference to the table view</param>
        /// <param name="chartlabel">labels translation texts</param>
        /// <param name="log">file logger</param>
        public CMMLogBook(string xmlpath, string xsdpath, DataGridView datagridview, Hashtable chartlabel, FileLogger log)
            : base(xmlpath, xsdpath, datagridview, chartlabel, log)
        {
            dgview = datagridview;
        }//constructor

        /// <summary>
        /// Adds a new log book entry
        /// </summary>
        /// <param name="entryvalues">entry values</param>
        public override void AddEntry(Dictionary<string, string> entryvalues)
        {
            // Values are set by column position (0 UserName, 1 EntryType, 2 DateTime, 3 EntryTxt,
            // 4 SerialNumber), so this works whether the columns carry XML names or translated
            // labels.
            DataRow dr = dataset.Tables[0].NewRow();

            //-------------------------------------------------------
            if (entryvalues.ContainsKey("UserName")) { dr[0] = entryvalues["UserName"]; }
            else { dr[0] = Tools.CurrentUserName(); }
            //-------------------------------------------------------
            if (entryvalues.ContainsKey("EntryType")) { dr[1] = entryvalues["EntryType"]; }
            else { dr[1] = "incident"; }
            //-------------------------------------------------------
            if (entryvalues.ContainsKey("DateTime")) { dr[2] = entryvalues["DateTime"]; }
            else { dr[2] = Tools.CreateXMLTimestamp(DateTime.Now); }
            //-------------------------------------------------------
            if (entryvalues.ContainsKey("EntryTxt")) { dr[3] = entryvalues["EntryTxt"]; }
            else { dr[3] = "NIX"; }
            //-------------------------------------------------------
            if (entryvalues.ContainsKey("SerialNumber")) { dr[4] = entryvalues["SerialNumber"]; }
            else { dr[4] = "NIX"; }
            //-------------------------------------------------------

            //add dr in dataset
            try
            {
                // If the row is rejected, a message is shown, and the file is still rewritten and
                // signed below without the new row.
                dataset.Tables[0].Rows.Add(dr);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Einfügen nicht erfolgreich" + exc.Message, "Error");
            }

            //write file
            set_xml_Columnames();
            // FileMode.Create truncates any existing file, so the whole data set is rewritten each
            // time; DataSet.WriteXml names the elements after the current column names, which is
            // why set_xml_Columnames runs first.
            FileStream fs = new FileStream(xmlpath, FileMode.Create);
            // The file is written as big-endian UTF-16, the same encoding CMMDataHistory uses when
            // it writes its file.
            XmlTextWriter w = new XmlTextWriter(fs, Encoding.BigEndianUnicode);
            w.Formatting = Formatting.Indented;
            dataset.WriteXml(w);
            w.Close();
            fs.Close();

            //sign the file
            this.sign();
            //restore the right columnnames into after signing
            this.setColumnNames();
        }//add new entry


        public override void bind_xml_to_datagrid(DataGridView datagridview)
        {
            // The order matters: the base binding fills the data set, store_xml_Columnames records
            // the XML names and value translations, and only then does setColumnNames overwrite
            // the column names.
            base.bind_xml_to_datagrid(datagridview);
            store_xml_Columnames();
            setColumnNames();
        }

        /// <summary>
        /// store the xml columnames inside
        /// </summary>
        public override void store_xml_Columnames()
        {
            //collect the xml columnames
            foreach (DataColumn dc in dataset.Tables[0].Columns)
            {
                // Each call appends to xmlColnames without clearing it first.
                xmlColnames.Add(dc.ColumnName);
            }

            //set the view columnames
            Dictionary<string, string> tablecolnames = new Dictionary<string, string>();
            // Maps each stored EntryType value to the label key for its translated text; these two
            // values match the enumeration in the log book schema.
            tablecolnames.Add("incident", "CMMLogBook_entrytype_customer_incident");
            tablecolnames.Add("maintenance", "CMMLogBook_entrytype_maintenance");

            foreach (string key in tablecolnames.Keys)
            {
                // A Hashtable lookup of a missing key gives null, so a missing or empty label
                // falls back to the raw value, for example "maintenance" maps to "maintenance".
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

        
        ///<summary>
        ///restore the view column names
        ///</summary>
        public override void setColumnNames()
        {
            //set the columnnames
            List<string> tablecolnames = new List<string>();
            // The label keys are listed in column order; their position in this list selects the
            // column to rename.
            tablecolnames.Add("CMMLogBook_col_title_UserName");
            tablecolnames.Add("CMMLogBook_col_title_EntryType");
            tablecolnames.Add("CMMLogBook_col_title_DateTime");
            tablecolnames.Add("CMMLogBook_col_title_EntryTxt");
            tablecolnames.Add("CMMLogBook_col_title_Sernr");

            int id = 0;
            foreach (string name in tablecolnames)
            {
                if (Chartlabel.ContainsKey(name))
                {
                    if (!String.IsNullOrEmpty(Chartlabel[name] as string))
                    {
                        dataset.Tables[0].Columns[id].ColumnName = Chartlabel[name] as string;
                    }
                }
                // The index advances even when no label is found, so a missing label leaves only
                // that column unrenamed. For example, without an EntryType label, column 1 keeps
                // its name and column 2 still gets the DateTime label.
                id++;
            }//foreach

            //set the EntryType entries
            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                // Replaces a stored EntryType value with its translated text. For example,
                // "incident" becomes the text of CMMLogBook_entrytype_customer_incident if that
                // label is set, otherwise it stays "incident".
                foreach (KeyValuePair<string, string> kvp in TableColumnNames)
                {
                    if (kvp.Key == dr[1].ToString())
                    {
                        dr[1] = kvp.Value;
                    }//if
                }//foreach
            }//foreach
        }//setColumnNames

        /// <summary>
        /// looks up for existing usernames in the logbook for cds-combobox in CmmLogBookEntryDialog
        /// </summary>
        /// <returns>a list with found unique usernames</returns>
        private List<string> usernameoptions()
        {
            List<string> optionlist = new List<string>();
            // The current user always comes first, so the dialog offers it even when the log book
            // is empty.
            optionlist.Add(Tools.CurrentUserName());

            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                // The check is case-sensitive, so names that differ only in case appear as
                // separate options; first-seen row order is kept.
                if (!optionlist.Contains(dr[0].ToString()))
                {
                    optionlist.Add(dr[0].ToString());
                }//if
            }

            return optionlist;
        }//username options

        //----------------------------------- START: overrided abstract methods from the DataFile class-------------------------------

        /// <summary>
        /// opens a dialog for adding an entry with a serialnumber
        /// </summary>
        /// <param name="sernr">serial number</param>
        public override void AddEntry(string sernr)
        {
            CmmLogBookEntryDialog addentrydlg = new CmmLogBookEntryDialog(Chartlabel, usernameoptions());

            // The dialog is modal, so the code below runs only after the user closes it.
            addentrydlg.ShowDialog();

            //add the serial numer to the log
            if (addentrydlg.DialogResult == DialogResult.OK)
            {
                Dictionary<string, string> dict = addentrydlg.Entryvalues();
                // Dictionary.Add throws if the dialog values already hold a SerialNumber key; the
                // serial number given here is the one used for the entry.
                dict.Add("SerialNumber", sernr);

                // Calls the dictionary overload, which fills defaults for any value the dialog
                // left out and then writes and signs the file.
                AddEntry(dict);
            }//if
            // The dialog is disposed whether or not an entry was added.
            addentrydlg.Dispose();
        }//save log
    }//CmmLogBook

    //--------------------------------------- unit tests ---------------------------------------
    /// <summary>
    /// unit tests for xml to CMM logbook
    /// </summary>
    [csUnit.TestFixture]
    public class CMMLogBook_tests
    {
        [csUnit.Test]
        public void constructor()
        {
            // GetRandomFileName gives a fresh folder name, so test runs do not share or overwrite
            // files.
            string tmpdir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(tmpdir);//create the folder in AppData/Local/Temp

            // This one base name is used for both the .xml and the .xsd file below.
            string [] paths = new string[]{"irgendeinname"};//creates paths for the file and the schema
            // Sample log book with a single incident entry whose elements match the schema below.
            string filecontent = @"<?xml version='1.0' standalone='yes'?>
                                        <CMMLogBook>
                                          <Entry>
                                            <UserName>EXAMPLEDOM\testuser</UserName>
                                            <EntryType>incident</EntryType>
                                            <DateTime>2011-01-17T17:37:11+01:00</DateTime>
                                            <EntryTxt>sdfsadf</EntryTxt>
                                            <SerialNumber>134389</SerialNumber>
                                          </Entry>                                          
                                        </CMMLogBook>";

            // The schema restricts EntryType to incident or maintenance, matches the five entry
            // fields in column order, and types DateTime as xs:dateTime.
            string schemacontent = @"<?xml version='1.0'?>
                                    <xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'   elementFormDefault='qualified'>
                                      <xs:element name='CMMLogBook'>   	    
                                        <xs:complexType>  	   	   
                                          <xs:sequence>
                                            <xs:element name='Entry' type='LogBookEntryType' minOccurs='0' maxOccurs='unbounded' />      
                                          </xs:sequence>                                              
                                        </xs:complexType>          
                                      </xs:element>

                                      <xs:simpleType name='LBEntryType'>
                                        <xs:restriction base='xs:string'>
                                          <xs:enumeration value='incident'/>            
                                          <xs:enumeration value='maintenance'/>         
                                        </xs:restriction>
                                      </xs:simpleType>

                                      <xs:complexType name='LogBookEntryType'>
                                        <xs:sequence>
                                          <xs:element name='UserName'       type='xs:string'/>
                                          <xs:element name='EntryType' type='LBEntryType'/>     
                                          <xs:element name='DateTime'  type='xs:dateTime'/>          
                                          <xs:element name='EntryTxt' type='xs:string'/>
                                          <xs:element name='SerialNumber' type='xs:string'/>
                                        </xs:sequence>   
                                      </xs:complexType>
                                      
                                    </xs:schema>";

            string xmlfilename = System.IO.Path.Combine(tmpdir, String.Format("{0}.xml", paths[0]));
            // StreamWriter without an encoding argument writes UTF-8, unlike the big-endian UTF-16
            // that AddEntry uses.
            System.IO.TextWriter tw = new System.IO.StreamWriter(xmlfilename);//write content in the file
            tw.Write(filecontent);
            tw.Close();

            string xsdfilename = System.IO.Path.Combine(tmpdir, String.Format("{0}.xsd", paths[0]));
            tw = new System.IO.StreamWriter(xsdfilename);//write the cmm xsd
            tw.Write(schemacontent);
            tw.Close();

            //signen
            VerifyFile ff = new VerifyFile(xmlfilename);
            // Both the data file and the schema are signed before the log book is constructed from
            // them.
            ff.sign();
            ff = new VerifyFile(xsdfilename);
            ff.sign();

            DataGridView dgview = new DataGridView();
            // With an empty label table, no column or EntryType value gets translated.
            Hashtable chartlabels = new Hashtable();
            FileLogger filelog = new FileLogger(LogType.SCAN, tmpdir);

            //Actual
            CMMLogBook logbook = new CMMLogBook(xmlfilename, xsdfilename, dgview, chartlabels, filelog);

            //Expected variant #1
            List<CMMLogBook> dataobjects = new List<CMMLogBook>();
            dataobjects.Add(logbook);
            // The only check is that construction returned a CMMLogBook instance without throwing.
            csUnit.Assert.AreInstancesOfType(typeof(CMMLogBook), dataobjects);
        }//constructor
    }//unittest
}//namespace
