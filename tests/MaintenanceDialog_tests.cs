// Tests that MaintenanceDialog returns the note, formula and workflow edited in its controls, and that Mainten_definition writes and reads them back.
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using csUnit;
using MaintenanceApp;

[TestFixture]
public class MaintenanceDialog_tests
{
    const string Xml = @"<?xml version='1.0' encoding='utf-8' standalone='yes'?><MaintenanceDefinition>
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

    const string Xsd = @"<?xml version='1.0'?>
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
      <xs:element name='MaintenID' type='MaintenIDType' maxOccurs='1' />
      <xs:element name='Name_german'  type='xs:string'/>
      <xs:element name='Name_english' type='xs:string'/>
      <xs:element name='Name_french'  type='xs:string'/>
      <xs:element name='Name_italian' type='xs:string'/>
      <xs:element name='Name_spanish' type='xs:string'/>
      <xs:element name='Note' type='xs:string'/>
      <xs:element name='Formula' type='xs:string'/>
      <xs:element name='FormulaType' type='FormulaTypeType'/>
      <xs:element name='Domain' type='DomainType'/>
      <xs:element name='nextactionFormula' type='xs:string'/>
      <xs:element name='NoChangeDays' type='xs:integer'/>
      <xs:element name='CMMType' type='CMMTypeType'/>
      <xs:element name='Active' type='xs:boolean' />
      <xs:element name='WORKFLOW' type='WORKFLOWTYPE'/>
    </xs:sequence>
  </xs:complexType>
  <xs:simpleType name='DomainType'>
    <xs:restriction base='xs:string'>
      <xs:enumeration value='Zenlelio'/>
      <xs:enumeration value='Customer'/>
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name='CMMTypeType'>
    <xs:restriction base='xs:string'>
      <xs:enumeration value='All'/>
      <xs:enumeration value='Pro'/>
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name='WORKFLOWTYPE' >
    <xs:restriction base='xs:string'>
      <xs:enumeration value='NONE'/>
      <xs:enumeration value='EMAIL'/>
    </xs:restriction>
  </xs:simpleType>
  <xs:simpleType name='FormulaTypeType'>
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

    [Test]
    public void edit_note_formula_workflow()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        string xmlpath = Path.Combine(folder, "Maintenance_definition.xml");
        string xsdpath = Path.Combine(folder, "Maintenance_definition.xsd");
        File.WriteAllText(xmlpath, Xml);
        File.WriteAllText(xsdpath, Xsd);
        new VerifyFile(xmlpath).sign();
        new VerifyFile(xsdpath).sign();

        // Mainten_definition.GetDefByID (used by writeDef) takes the language from Maintenance.ini (Tools.inipath()):
        // provide one only if there is no readable setting, and remove it afterwards
        string ini = GeneralApp.Tools.inipath();
        bool made_ini = false;
        try { GeneralApp.Tools.CurrentLanguage(); }
        catch (Exception)
        {
            if (!File.Exists(ini))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ini)));
                File.WriteAllText(ini, "[culturalsettings]\r\nlanguage=english\r\n");
                made_ini = true;
            }
        }

        Form form = new Form();
        DataGridView grid = new DataGridView();
        form.Controls.Add(grid);
        grid.BindingContext = new BindingContext();   // the grid needs a binding context to have rows
        try
        {
            Mainten_definition mdefinition = new Mainten_definition(xmlpath, xsdpath, grid, new Hashtable(),
                new GeneralApp.FileLogger(GeneralApp.LogType.ERROR, folder));

            MaintenanceDialog diag = new MaintenanceDialog(grid.Rows[0], new Hashtable(), null,
                System.Globalization.CultureInfo.InvariantCulture);
            ((TextBox)diag.Controls.Find("txt_note", true)[0]).Text = "new note";
            Control formula = diag.Controls.Find("expr_formula", true)[0];
            ((TextBox)formula.Controls.Find("txtbox_Formula", true)[0]).Text = "[PROBINGS] / 1000";
            ((ComboBox)diag.Controls.Find("cmb_workflow", true)[0]).SelectedItem = "EMAIL";

            MDefData edited = diag.extrakt_mdefstructFromDialog();
            Assert.Equals("new note", edited.Note);
            Assert.Equals("[PROBINGS] / 1000", edited.Formula);
            Assert.Equals("EMAIL", edited.Workflow);
            Assert.Equals("ZenlelioMaintenance", edited.MaintenID);
            Assert.Equals("Zenlelio", edited.Domain);
            Assert.Equals("Interval", edited.FormulaType);
            Assert.Equals("56", edited.NoChangeDays);
            Assert.Equals("All", edited.CMMType);
            Assert.Equals("true", edited.Active);
            Assert.Equals("Zenlelio Wartung", edited.Names["german"]);

            mdefinition.writeDef(edited);
            MDefData read = mdefinition.GetDefByID("ZenlelioMaintenance");
            Assert.Equals("new note", read.Note);
            Assert.Equals("[PROBINGS] / 1000", read.Formula);
            Assert.Equals("EMAIL", read.Workflow);
            Assert.Equals(edited.nextactionFormula, read.nextactionFormula);
            Assert.Equals("Zenlelio Wartung", read.Names["german"]);
            diag.Dispose();
        }
        finally
        {
            form.Dispose();
            if (made_ini) File.Delete(ini);
            Directory.Delete(folder, true);
        }
    }
}
