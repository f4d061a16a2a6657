/*
 * csUnit fixtures check that Maintenance, MDefData and Mainten_definition can be constructed. The
 * first two tests build their objects from in-memory values. The third writes a definition XML
 * file and a matching XSD schema into a fresh temporary directory, signs both with VerifyFile and
 * then passes their paths to the Mainten_definition constructor. Each test only asserts on a list
 * holding the new object, so it passes when construction completes without throwing.
 */
using System;
using System.Collections.Generic;
using FileData;


using csUnit;


namespace MaintenanceApp
{
    /// <summary>
    /// Marks the class for csUnit, and each method tagged [Test] runs as a separate test.
    /// </summary>
    [TestFixture]
    public class Maintenance_tests

    {
        [Test]
        public void constructor()
        {
            // MDefData is built first because the Maintenance constructor takes it as its last
            // argument.
            MDefData mdef = new MDefData(GeneralApp.LanguageType.german);
            // The arguments are the Customer domain, the number 11, CMM_Type_type.Unknown, a new
            // ltdata, a zero TimeSpan, the NEWPART history event and the definition.
            Maintenance maint = new Maintenance(Maintenanc_Domain_type.Customer, 
                                                        11, 
                                                        GeneralApp.CMM_Type_type.Unknown, 
                                                        new FileData.ltdata(), 
                                                        new TimeSpan(),
                                                        GeneralApp.DataHistoryEventType.NEWPART, 
                                                        mdef);

            List<Maintenance> instances = new List<Maintenance>();
            instances.Add(maint);
            Assert.AreInstancesOfType(typeof(Maintenance), instances);
        }
    }
    [TestFixture]
    public class MDefData_tests

    {
        [Test]
        public void constructor()
        {
            // Only the language is needed, because the constructor fills Names itself.
            MDefData mdef = new MDefData(GeneralApp.LanguageType.german);

            List<MDefData> instances = new List<MDefData>();
            instances.Add(mdef);
            Assert.AreInstancesOfType(typeof(MDefData), instances);
        }
    }
    [TestFixture]
    public class Mainten_definition_tests
    {
        [Test]
        public void constructor()
        {
            // GetRandomFileName gives a new name under the temp path, so each run writes into its
            // own directory.
            string dname = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(dname);
            // Both files share this base name and differ only in their .xml and .xsd extensions.
            string Tmpname = "irgendeinname";

           
            // One MaintenanceAction whose child elements come in the order the schema below
            // requires. The Formula text escapes < as &lt; so the document stays well-formed.
            string content_of_xml = @"<?xml version='1.0' encoding='utf-8' standalone='yes'?><MaintenanceDefinition>
                                    <MaintenanceAction>
                                        <MaintenID>ZenlelioMaintenance</MaintenID>
                                            <Name_german>Zenlelio Wartung</Name_german>
                                            <Name_english>Zenlelio Maintenance</Name_english>
                                            <Name_french>Zenlelio Maintenance F </Name_french>
                                            <Name_italian>Zenlelio Maintenance I</Name_italian>
                                            <Name_spanish>Zenlelio Maintenance  S</Name_spanish>
                                            <Note>Standardwartung nach Nutzung</Note>
                                            <Formula> if( Round(-Atan(([PROBINGS]/[PROBINGS_AVG])-1) * 2 / [Pi]   * ([S2]-[S1])  +  ( [S2] - [S1] )/2  +  [S1], 12) &lt; [S1], [S1], Round(-Atan(([PROBINGS]/[PROBINGS_AVG])-1) * 2 / [Pi]   * ([S2]-[S1])  +  ( [S2] - [S1] )/2  +  [S1], 12))</Formula>
                                            <FormulaType>Interval</FormulaType>
                                    <Domain>Zenlelio</Domain>
                                    <nextactionFormula>if( 'LastAction' = 'kleine Wartung' , 'grosse Wartung' , 'kleine Wartung')</nextactionFormula>
                                    <NoChangeDays>56</NoChangeDays>
                                    <CMMType>All</CMMType>
                                    <Active>true</Active>
                                    <WORKFLOW>NONE</WORKFLOW>
                                  </MaintenanceAction>  
                                </MaintenanceDefinition>";

            // The schema fixes the element sequence of each action and allows one or more actions.
            // It limits MaintenID, Domain, CMMType, WORKFLOW and FormulaType to the listed values,
            // types NoChangeDays as integer and Active as boolean, and the sample XML above meets
            // each of these rules.
            string content_of_xsd = @"<?xml version='1.0'?>
                <xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>
                <xs:element name='MaintenanceDefinition'>   	      
                    <xs:complexType>  	   	   
                      <xs:sequence>
                        <xs:element name='MaintenanceAction' type='MaintenanceActionType' maxOccurs='unbounded' />      
                      </xs:sequence>                                              
                    </xs:complexType>          
                  </xs:element>

                <xs:complexType name='MaintenanceActionType'>
                  <xs:sequence>   
  		                <xs:element name='MaintenID' type='MaintenIDType' maxOccurs='1' />       <!--  eineindeutige ID der Wartung   -->
                      <xs:element name='Name_german'  type='xs:string'/>        <!--  Bezeichnung die auch der Kunde vergeben kann  auf deutsch -->
                      <xs:element name='Name_english' type='xs:string'/>        <!--  Bezeichnung die auch der Kunde vergeben kann  auf englisch -->
                      <xs:element name='Name_french'  type='xs:string'/>        <!--  Bezeichnung die auch der Kunde vergeben kann  auf  französisch -->
                      <xs:element name='Name_italian' type='xs:string'/>        <!--  Bezeichnung die auch der Kunde vergeben kann  auf italienisch -->
                      <xs:element name='Name_spanish' type='xs:string'/>        <!--  Bezeichnung die auch der Kunde vergeben kann  auf spanisch -->            
		                  <xs:element name='Note' type='xs:string'/>                 <!--  Bemerkung dazu   -->
		                  <xs:element name='Formula' type='xs:string'/>              <!--  Berechnungsformel fÜr Wartung  -->		  
		                  <xs:element name='FormulaType' type='FormulaTypeType'/>              <!--  Ergebnistyp der Formel -->		  
		                  <xs:element name='Domain' type='DomainType'/>               <!--  Wer darf muss es ausfuehren/definieren -->
                      <xs:element name='nextactionFormula' type='xs:string'/>    <!--   nächste Aktion berechnen  -->
                      <xs:element name='NoChangeDays' type='xs:integer'/>    <!--   Anzahl der Tage die sich die Aktion vor Ihrem Eintritt nicht mehr ändert -->
                      <xs:element name='CMMType' type='CMMTypeType'/>    <!--   KMGtyp für das diese Aktion gilt nur -->
                      <xs:element name='Active' type='xs:boolean' />    <!--   Currently active or not -->
                      <xs:element name='WORKFLOW' type='WORKFLOWTYPE'/>    <!--   additional Workflow -->
                    </xs:sequence>   
                  </xs:complexType>


                  <xs:simpleType name='DomainType'>       
                    <xs:restriction base='xs:string'>
                      <xs:enumeration value='Zenlelio'/>       <!--   Dies darf vom Kunden nicht geaendert werden --> 
                      <xs:enumeration value='Customer'/>    <!--   Dies darf vom Kunden erstellt und geändert werden --> 
                    </xs:restriction>
                  </xs:simpleType>

                  <xs:simpleType name='CMMTypeType'>            
                    <xs:restriction base='xs:string'>
                      <xs:enumeration value='All'/>      
                      <xs:enumeration value='Pro'/>
                    </xs:restriction>
                  </xs:simpleType>
                  
                  <xs:simpleType name='WORKFLOWTYPE' >            <!--   Zusätzlicher Workflow  -->   
	                    <xs:restriction base='xs:string'>	      
	    	                <xs:enumeration value='NONE'/>
	                      <xs:enumeration value='EMAIL'/>
	                    </xs:restriction>
                  </xs:simpleType>

                  <xs:simpleType name='FormulaTypeType'>           <!--   The Evaluationtype of the Formula  --> 
                    <xs:restriction base='xs:string'>
                      <xs:enumeration value='Interval'/>      
                      <xs:enumeration value='Number'/>
                    </xs:restriction>
                  </xs:simpleType>

                  <xs:simpleType name='MaintenIDType'>            
                    <xs:restriction base='xs:string'>
                      <xs:enumeration value='ZenlelioMaintenance' />      
                      <xs:enumeration value='ZenlelioMaintenance2'/>
                      <xs:enumeration value='ZenlelioBalancerChange'/>
                      <xs:enumeration value='Customer_01'/>
                      <xs:enumeration value='Customer_02'/>
                      <xs:enumeration value='Customer_03'/>
                      <xs:enumeration value='Customer_04'/>
                      <xs:enumeration value='Customer_05'/>
                    </xs:restriction>
                  </xs:simpleType>

                </xs:schema>";

          
            string xmlpath = System.IO.Path.Combine(dname, String.Format("{0}.xml",Tmpname));
            // StreamWriter writes UTF-8 by default, which matches the encoding named in the XML
            // declaration.
            System.IO.TextWriter xmlfile = new System.IO.StreamWriter(xmlpath);
            xmlfile.Write(content_of_xml);
            // Close flushes the writer, so the whole text is on disk before the file is signed
            // below.
            xmlfile.Close();
            string xsdpath = System.IO.Path.Combine(dname, String.Format("{0}.xsd", Tmpname));
            // The same variable is reused for the schema file, since the first writer is already
            // closed.
            xmlfile = new System.IO.StreamWriter(xsdpath);
            xmlfile.Write(content_of_xsd);
            xmlfile.Close();
            // Each file is signed only after its content is final, and both are signed before the
            // Mainten_definition constructor receives their paths.
            VerifyFile vf;
            vf = new VerifyFile(xmlpath);
            vf.sign();
            vf = new VerifyFile(xsdpath);
            vf.sign();

            // An empty Hashtable serves as the label table and a new DataGridView as the grid. The
            // logger is created with LogType.INFO and the application data path.
            Mainten_definition definition = new Mainten_definition(xmlpath,
                                                                xsdpath,
                                                                new System.Windows.Forms.DataGridView(),
                                                                new System.Collections.Hashtable(),
                                                                new GeneralApp.FileLogger(GeneralApp.LogType.INFO, GeneralApp.Tools.datapath()));

            List<Mainten_definition> instances = new List<Mainten_definition>();
            instances.Add(definition);
            Assert.AreInstancesOfType(typeof(Mainten_definition), instances);
        }
    }
} // end ofnamespace
