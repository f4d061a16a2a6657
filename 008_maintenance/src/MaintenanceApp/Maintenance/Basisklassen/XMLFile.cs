/*
 * Base class for XML files that are checked and then shown in a DataGridView. The constructor
 * calls validate, which throws if either file is missing or the VerifyFile check fails. It then
 * loads the XSD into reader settings and reads the whole XML through a validating reader, counting
 * errors and warnings and collecting messages in msg. Only with zero errors is the data loaded
 * into dataset and the first table bound to the grid; otherwise msg is logged and shown in a
 * message box. Derived classes hook in through the virtual members and can call sign.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Data;

using System.IO;
using System.Security.Cryptography;
using System.Xml.Schema;

using GeneralApp;

namespace MaintenanceApp
{
    public abstract class XMLFile
    {

        /// <summary>
        /// Collects the messages from Filesexist, validate and OnValidationEvent; it becomes the
        /// exception text, the log entry or the message box text.
        /// </summary>
        StringBuilder msg;
        XmlReader validatingReader;
        XmlReaderSettings readerSettings;

        /// <summary>
        /// xmlpath path of the XML-File
        /// </summary>
        public string xmlpath;
        /// <summary>
        /// xsdpath path of the XSD-File
        /// </summary>
        public string xsdpath;

        private DataGridView datagridview;
        
        /// <summary>
        /// Datenset of the Datagridview.
        /// </summary>
        public DataSet dataset;


        /// <summary>
        /// Hashtable mit den Feldern und zugeh. Diagrammnamen
        /// </summary>
        public Hashtable Chartlabel;


        FileLogger log;
        /// <summary>
        /// Returns true because a file validation error
        /// </summary>
        /// <returns></returns>
        public bool IsError()
        {
            // Warnings count here although validate accepts them: with 0 errors and 2 warnings,
            // validate returns true and the grid is filled, yet IsError returns true.
            return Errors + Warnings > 0;
        }
        int Errors = 0;
        int Warnings = 0;

        /// <summary>
        /// Dictionary xml-colnameID vs. original colnames of the dataset
        /// </summary>
        public Dictionary<string,string> TableColumnNames = new Dictionary<string,string>();
        public List<string> xmlColnames = new List<string>();
        /// <summary>
        /// Read and display a xml file in a datagridview.
        /// </summary>
        /// <param name="xmlpath">Pfad of the XML-file</param>
        /// <param name="xsdpath">Pfad of the XSD-file</param>
        /// <param name="datagridview">Datagridview name</param>
        public XMLFile(string xmlpath, string xsdpath, DataGridView datagridview, Hashtable chartlabel, FileLogger inlog)        
        {
            log = inlog;

            //Nachrichten
            msg = new StringBuilder();

            //Dateien
            this.xmlpath = xmlpath;
            this.xsdpath = xsdpath;

            //XSD
            this.readerSettings = new XmlReaderSettings();
            this.datagridview = datagridview;
            this.Chartlabel = chartlabel;

            // validate and bind_xml_to_datagrid run from the base constructor, so a derived
            // override runs before the derived constructor body and sees only the fields set by
            // then.
            if ( this.validate(xmlpath, xsdpath))
            {
                this.bind_xml_to_datagrid(this.datagridview);
            }
            else
            {
                msg.AppendLine("Validation not successfull");
                msg.AppendLine(string.Format("XMLFile:{0}", this.xmlpath));
                msg.AppendLine(string.Format("XSDFile:{0}", this.xsdpath));
                log.append(string.Format("XML Error:{0}", msg.ToString()), LogType.error);

                MessageBox.Show(msg.ToString(), "ERROR");
            }

            this.validatingReader.Close();
        }

        public virtual void bind_xml_to_datagrid(DataGridView datagridview)
        {
            this.dataset = new DataSet();
            // The schema is read first, so the dataset's tables and column types come from the XSD
            // before the data is loaded into them.
            dataset.ReadXmlSchema(this.xsdpath);
            this.dataset.ReadXml(xmlpath);
            if (datagridview != null)
            {
                // The grid is optional; with null, dataset is still filled. Only the first table
                // is shown.
                datagridview.DataSource = dataset.Tables[0];  
            }
        }

        public void setLabels(Hashtable chartlabel)
        {
            this.Chartlabel = chartlabel;
        }

        public virtual void setColumnNames() { 
        }

        
        /// <summary>
        /// Change the dataset columnames
        /// </summary>
        public virtual void store_xml_Columnames() { 
        }

        /// <summary>
        /// sets the colnames from xmlcolnames into the datasetTables
        /// </summary>
        public void set_xml_Columnames()
        {
            int i = 0;
            // columnames
            foreach (var item in this.xmlColnames)
            {
                // Columns are renamed by position, and Columns[i] throws if xmlColnames has more
                // entries than the first table has columns.
                this.dataset.Tables[0].Columns[i].ColumnName = item;
                i++;
            }

            // Werte in der 2. Spalte ersetzen
            foreach (DataRow row in this.dataset.Tables[0].Rows)
            {
                foreach (var KeyValue in this.TableColumnNames )
                {
                    // Each row's second column is compared with the values in TableColumnNames and
                    // replaced by the matching key. For example, an entry with key c1 and value
                    // Temperature turns a cell holding Temperature into c1.
                    if (KeyValue.Value == row[1].ToString())
                    {
                        row[1] = KeyValue.Key;
                    }
                }
            }
        }

        private bool validate(string xmlpath, string xsdpath)
        {
            // msg already lists each missing file, so the exception text names them.
            if ( !this.Filesexist() )
                throw new System.IO.FileNotFoundException(msg.ToString());
            
            // sign
            var sign = new VerifyFile(this.xmlpath);
            if (!sign.check())
            {
                this.Errors++;
                string str = string.Format("UNSIGNED XML-FILE:'{0}'", this.xmlpath);
                this.msg.AppendLine(str);
                throw new Exception(str);
            }
            
            //XSD in den Config-Dateien laden.
            try
            {
                // A schema that fails to load is counted as an error, but reading still goes on,
                // so later messages can follow it.
                this.readerSettings.Schemas.Add(null, xsdpath);
            }
            catch (Exception e)
            {
                this.Errors++;
                this.msg.AppendLine(string.Format("ERROR in XSD:'{0}'", xsdpath));
                this.msg.AppendLine(e.Message);
            }
            this.readerSettings.ValidationType = ValidationType.Schema;
            this.readerSettings.ValidationEventHandler += new ValidationEventHandler(OnValidationEvent);
            // Zuweisung an XMLReader mit und XSD-File
            this.validatingReader = XmlReader.Create(xmlpath, readerSettings);
            
            // XML validieren
            try
            {
                // Reading to the end drives the validation. Schema problems arrive through
                // OnValidationEvent, while malformed XML throws and is counted here.
                while (validatingReader.Read())
                {
                }
            }
            catch (Exception e)
            {
                this.Errors++;
                this.msg.AppendLine(string.Format("ERROR in XML:'{0}'", xmlpath));
                this.msg.AppendLine(e.Message);
            }
            this.validatingReader.Close();

            // Only Errors decides the result. The summary lines added on success stay in msg, and
            // the constructor does not show them.
            if (this.Errors == 0)
            {
                this.msg.AppendLine("Validierung OK");
                this.msg.AppendLine("ERRORS=" + this.Errors.ToString());
                this.msg.AppendLine("WARNINGS=" + this.Warnings.ToString());
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool Filesexist()
        {
            bool allExist = true;
            List<string> lstFilenames = new List<string>();
            lstFilenames.Add(this.xmlpath);
            lstFilenames.Add(this.xsdpath);

            foreach (var item in lstFilenames)
            {
                if (!File.Exists(item))
                {
                    allExist=false;
                    msg.AppendLine(string.Format("Missing File: {0}", item));
                }
            }
            return allExist;
        }
        /// <summary>
        /// Attached to readerSettings in validate and called during the read loop. It feeds the
        /// same counters that validate and IsError use.
        /// </summary>
        private void OnValidationEvent(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Warning)
            {
                this.Warnings++;
                this.msg.AppendLine("WARNING: ");
                this.msg.AppendLine(e.Message);
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                this.Errors++;
                this.msg.AppendLine("ERROR: ");
                this.msg.AppendLine(e.Message);
            }
        }

        /// <summary>
        /// Defaults for derived classes: Abort means no entry dialog exists, and both AddEntry
        /// overloads do nothing.
        /// </summary>
        public virtual DialogResult CallEntryDialog() { return DialogResult.Abort; }
        public virtual void AddEntry(Dictionary<string, string> entryvalues) { }
        public virtual void AddEntry(string sernr) { }

        protected void sign()
        {
            // Uses VerifyFile on xmlpath, the same type whose check must pass in validate before a
            // file is loaded.
            var sgn = new VerifyFile(this.xmlpath);
            sgn.sign();
        }
    }
}
