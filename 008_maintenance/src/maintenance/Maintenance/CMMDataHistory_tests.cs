/*
 * Tests for CMMDataHistory that build a data history XML file and a matching XSD in a fresh
 * temporary directory, sign both through VerifyFile, and then construct CMMDataHistory over them
 * with an empty grid, an empty label table and a file logger. Each test writes its own copies, so
 * the two tests share no files or state and can run in either order. Constructor only checks that
 * construction completes. GetLastData also asks the built object for the timestamp of the
 * PERFORMED entry. The second test differs in that it adds a SerialNumber element to every entry
 * and to the schema sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using csUnit;

namespace MaintenanceApp
{
    /// <summary>
    /// csUnit finds this class by its TestFixture attribute and runs each method marked Test. The
    /// class holds no fields, so each test arranges everything it needs in local variables.
    /// </summary>
    [TestFixture]
    public class CMMDataHistory_tests
    {

        /// <summary>
        /// Passes when the CMMDataHistory constructor returns without throwing on a two-entry
        /// history that conforms to its schema. The final assertion adds little beyond that, since
        /// the list it checks holds only the object just created.
        /// </summary>
        [Test]
        public void Constructor()
        {

            // GetRandomFileName yields a new random name under the user's temp folder, so repeated
            // runs and the other test do not share a folder even though all of them use the same
            // file base name.
            string pfad = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The directory must exist before StreamWriter opens files in it, or StreamWriter
            // throws DirectoryNotFoundException. The same folder is also handed to the FileLogger
            // created below.
            Directory.CreateDirectory(pfad);


            // One base name serves both files, which then differ only in their .xml and .xsd
            // extension.
            string filenameXML = "irgendeinname";

            // The XML declaration starts right after the opening quote, because any character
            // before it would make the document invalid. Single-quoted attributes avoid escaping
            // inside the verbatim string. There are two entries, INIT then PERFORMED, each with
            // MaintenID, Event, DateTime, ltdata and an empty collisions element in schema order.
            // ltdata is a sectioned listing of name = value lines. Its header writes angle
            // brackets as &gt; and &lt;, since literal ones would be parsed as markup. The entries
            // differ in some driveDistance values and in ph.collisionCount, which rises by one.
            string xml = @"<?xml version='1.0' standalone='yes'?>
                                    <CMMDataHistory>
                                      <Entry>
                                        <MaintenID>ZenlelioMaintenance</MaintenID>
                                        <Event>INIT</Event>
                                        <DateTime>2011-01-01T09:47:37</DateTime>
                                        <ltdata>[COMMENT]
                                     &gt;&gt;&gt;&gt;&gt;&gt;&gt; !!!! This is a system file - please do not change !!!! &lt;&lt;&lt;&lt;&lt;&lt;&lt;
                                     Saved at (date/time):         10.12.10,10:15:53
                                     CMM NC-Kernel Rev.  V 19.06     TERMINAL 608426-V18.07   210905 
                                     Date Jun 26 2006  Time 14:35:52 PRO        134389            

                                    [ARRAY_Data]
                                     cmm.joystickMove[4]      =   
                                         62707.8573,    57343.1701,    42995.8357,     603.29689
                                     cmm.driveDistance[10]    =   
                                         76204.9608,    66478.1838,    53099.6408,   149893932.3,        .00000,
                                            1.91279,       3.16636,        .15542,        .00000,        .00000
                                     cmm.accelerationSum[10]  =   
                                         420777.717,    342383.979,    338256.638,   153102541.9,        .00000,
                                           63.96452,     193.35953,       1.04574,        .00000,        .00000
                                     mp.tarationCount[6]      =   
                                        12833.00000,   12831.00000,   12833.00000,     350.00000,     350.00000,
                                         4842.00000

                                    [DOUBLE_Data]
                                     cmm.workingHours         =      15577.09064
                                     00040000.workHours       =        179.07493
                                     cmm.drivesOn             =      15434.35697
                                     cmm.switchModeAuto       =      15357.80818
                                     000C0621.workHours       =          2.47494
                                     000C0000.workHours       =         26.09707
                                     000C0140.workHours       =          3.31492
                                     cmm.commandWait          =           .10542
                                     00000140.workHours       =           .28690
                                     00040140.workHours       =      15357.47774
                                     cmm.drivesOff            =        142.73364
                                     cmm.switchModeBreak      =          4.65292
                                     cmm.switchModeMan        =        214.62952
                                     cmm.overrideZero         =        198.60039
                                     000C0420.workHours       =          5.95953
                                     000C0230.workHours       =          2.40463
                                     cmm.commandBreak         =         14.48019

                                    [INT_Data]
                                     ph.probingCount          =     1602185 
                                     000C0621.probing         =         798 
                                     mp.surfaceTouch          =     1452425 
                                     000C0140.probing         =        1485 
                                     cmm.driveMonitorOff      =        6299 
                                     000C0230.probing         =          25 
                                     000C0230.W008            =           4 
                                     000C0230.W009            =           5 
                                     000C0140.M007            =           3 
                                     ph.collisionCount        =         651 
                                     000C0140.collision       =           1 
                                     000C0140.M008            =           2 
                                     000C0621.W009            =           1 
                                     ph.probingOpti           =           1 
                                     000C0621.probingOpt      =           1 
                                     000C0621.W008            =           1 
                                     000C0140.M011            =           1 
                                     000C0140.M012            =           1 
                                     00040140.M007            =        5825 
                                     00040140.probing         =     1599877 
                                     00040140.collision       =         650 
                                     00040140.M008            =          46 
                                     00040140.M011            =       10248 
                                     00040140.M012            =       14699 
                                     00040140.M009            =          30 
                                    </ltdata>
                                        <collisions>
                                        </collisions>
                                      </Entry>
                                      <Entry>
                                        <MaintenID>Customer_01</MaintenID>
                                        <Event>PERFORMED</Event>
                                        <DateTime>2011-01-14T16:25:04</DateTime>
                                        <ltdata>[COMMENT]
                                     &gt;&gt;&gt;&gt;&gt;&gt;&gt; !!!! This is a system file - please do not change !!!! &lt;&lt;&lt;&lt;&lt;&lt;&lt;
                                     Saved at (date/time):         10.12.10,10:15:53
                                     CMM NC-Kernel Rev.  V 19.06     TERMINAL 608426-V18.07   210905 
                                     Date Jun 26 2006  Time 14:35:52 PRO        134389            

                                    [ARRAY_Data]
                                     cmm.joystickMove[4]      =   
                                         62707.8573,    57343.1701,    42995.8357,     603.29689
                                     cmm.driveDistance[10]    =   
                                         76304.9608,    66878.1838,    73249.6408,   149896932.3,        .00000,
                                            1.91279,       3.16636,        .15542,        .00000,        .00000
                                     cmm.accelerationSum[10]  =   
                                         420777.717,    342383.979,    338256.638,   153102541.9,        .00000,
                                           63.96452,     193.35953,       1.04574,        .00000,        .00000
                                     mp.tarationCount[6]      =   
                                        12833.00000,   12831.00000,   12833.00000,     350.00000,     350.00000,
                                         4842.00000

                                    [DOUBLE_Data]
                                     cmm.workingHours         =      15577.09064
                                     00040000.workHours       =        179.07493
                                     cmm.drivesOn             =      15434.35697
                                     cmm.switchModeAuto       =      15357.80818
                                     000C0621.workHours       =          2.47494
                                     000C0000.workHours       =         26.09707
                                     000C0140.workHours       =          3.31492
                                     cmm.commandWait          =           .10542
                                     00000140.workHours       =           .28690
                                     00040140.workHours       =      15357.47774
                                     cmm.drivesOff            =        142.73364
                                     cmm.switchModeBreak      =          4.65292
                                     cmm.switchModeMan        =        214.62952
                                     cmm.overrideZero         =        198.60039
                                     000C0420.workHours       =          5.95953
                                     000C0230.workHours       =          2.40463
                                     cmm.commandBreak         =         14.48019

                                    [INT_Data]
                                     ph.probingCount          =     1602185 
                                     000C0621.probing         =         798 
                                     mp.surfaceTouch          =     1452425 
                                     000C0140.probing         =        1485 
                                     cmm.driveMonitorOff      =        6299 
                                     000C0230.probing         =          25 
                                     000C0230.W008            =           4 
                                     000C0230.W009            =           5 
                                     000C0140.M007            =           3 
                                     ph.collisionCount        =         652 
                                     000C0140.collision       =           1 
                                     000C0140.M008            =           2 
                                     000C0621.W009            =           1 
                                     ph.probingOpti           =           1 
                                     000C0621.probingOpt      =           1 
                                     000C0621.W008            =           1 
                                     000C0140.M011            =           1 
                                     000C0140.M012            =           1 
                                     00040140.M007            =        5825 
                                     00040140.probing         =     1599877 
                                     00040140.collision       =         650 
                                     00040140.M008            =          46 
                                     00040140.M011            =       10248 
                                     00040140.M012            =       14699 
                                     00040140.M009            =          30 
                                    </ltdata>
                                        <collisions>
                                        </collisions>
                                      </Entry>
                                    </CMMDataHistory>";

            // The root CMMDataHistory holds zero or more Entry elements whose children must appear
            // exactly in the listed sequence. MaintenID and Event are string enumerations, so a
            // value outside the seven IDs or the four event names (INIT, SMALL_MAINTENANCE,
            // BIG_MAINTENANCE, PERFORMED) fails validation. DateTime must parse as xs:dateTime.
            // ltdata and collisions are plain strings, so the empty collisions element is valid.
            // No targetNamespace is declared, so the unprefixed element names in the XML match. As
            // with the XML, the declaration sits at the very start of the string.
            string xsd = @"<?xml version='1.0'?>
                                                <xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'   elementFormDefault='qualified'>

                                                  <xs:element name='CMMDataHistory'>   	    
                                                    <xs:complexType>  	   	   
                                                      <xs:sequence>
                                                        <xs:element name='Entry' type='CMMDataHistoryEntryType' minOccurs='0'  maxOccurs='unbounded' />      
                                                      </xs:sequence>                                              
                                                    </xs:complexType>          
                                                  </xs:element>

                                                  <xs:simpleType name='MaintenIDType'>            
                                                    <xs:restriction base='xs:string'>
                                                      <xs:enumeration value='ZenlelioMaintenance'/>            
                                                      <xs:enumeration value='ZenlelioBalancerChange'/>
                                                      <xs:enumeration value='Customer_01'/>
                                                      <xs:enumeration value='Customer_02'/>
                                                      <xs:enumeration value='Customer_03'/>
                                                      <xs:enumeration value='Customer_04'/>
                                                      <xs:enumeration value='Customer_05'/>
                                                    </xs:restriction>
                                                  </xs:simpleType>

                                                  <xs:simpleType name='DataHistoryEvent'>
                                                     <xs:restriction base='xs:string'>
                                                       <xs:enumeration value='INIT'/>            
                                                       <xs:enumeration value='SMALL_MAINTENANCE'/>
                                                       <xs:enumeration value='BIG_MAINTENANCE'/>  
                                                       <xs:enumeration value='PERFORMED'/>        
                                                     </xs:restriction>
                                                   </xs:simpleType>


                                                  <xs:complexType name='CMMDataHistoryEntryType'>
                                                    <xs:sequence>      
                                                      <xs:element name='MaintenID' type='MaintenIDType'/>     
                                                      <xs:element name='Event' type='DataHistoryEvent'/>     
                                                      <xs:element name='DateTime'  type='xs:dateTime'/>          
                                                      <xs:element name='ltdata' type='xs:string'/>
                                                      <xs:element name='collisions' type='xs:string'/>
                                                    </xs:sequence>   
                                                  </xs:complexType>

                                                </xs:schema>";



            // String.Format appends the extension to the base name and Path.Combine joins it to
            // the random folder, giving for example <temp>\<random>\irgendeinname.xml.
            string xmlpath = Path.Combine(pfad, String.Format("{0}.xml", filenameXML));
            // StreamWriter(path) creates or overwrites the file and writes UTF-8. This fits the
            // XML declaration, which names no encoding, so XML defaults to UTF-8.
            TextWriter writer = new StreamWriter(xmlpath);
            writer.Write(xml);
            // Close flushes the buffered text to disk. Until then the file may be empty or
            // partial, so closing has to come before the signing and loading below.
            writer.Close();

            // The schema goes into the same folder under the same base name with the .xsd
            // extension. The writer variable is reused only after the XML writer has been closed.
            string xsdpath = Path.Combine(pfad, String.Format("{0}.xsd", filenameXML));
            writer = new StreamWriter(xsdpath);
            writer.Write(xsd);
            writer.Close();

            // Each file is wrapped in VerifyFile and signed only after it has been fully written
            // and closed. Both are signed before CMMDataHistory is constructed, so the constructor
            // opens the files as they are after signing.
            VerifyFile file = new VerifyFile(xmlpath);
            file.sign();

            // file is reassigned to a new VerifyFile for the schema, and the earlier instance is
            // not used again.
            file = new VerifyFile(xsdpath);
            file.sign();


            // The grid is created without any form and the test never inspects it. It only fills
            // the parameter that DataHistoryDlg supplies with its own dgv_Mainten_def.
            System.Windows.Forms.DataGridView actual_dgv = new System.Windows.Forms.DataGridView();

            // The label table is left empty, whereas DataHistoryDlg passes the table it also reads
            // its title and button text from. Any lookup in this one by key returns null, as
            // Hashtable does for a missing key.
            System.Collections.Hashtable chartlabels = new System.Collections.Hashtable();

            // The logger gets INFO level and the test directory as its folder argument, so the
            // only path it receives is the temporary folder created above.
            GeneralApp.FileLogger dummy_log = new GeneralApp.FileLogger(GeneralApp.LogType.INFO, pfad);

            // Construction takes the explicit XML and XSD paths. DataHistoryDlg calls the same
            // constructor but takes the schema path from GeneralApp.Tools.xsdpath_DataHistory, so
            // this test supplies its own schema instead of the application's. If the constructor
            // throws, csUnit records the test as failed, and that is the main outcome this test
            // can detect.
            CMMDataHistory dataHistory = new CMMDataHistory(xmlpath, xsdpath, actual_dgv, chartlabels, dummy_log);

            // The list exists because AreInstancesOfType works on a collection, and it holds just
            // this one object.
            List<CMMDataHistory> list1 = new List<CMMDataHistory>();
            list1.Add(dataHistory);

            // With a single element that was created as a CMMDataHistory, this check holds
            // whenever the constructor returned.
            Assert.AreInstancesOfType(typeof(CMMDataHistory), list1);

        }


        /// <summary>
        /// Like Constructor, but every entry and the schema carry a SerialNumber element, and after
        /// construction the test asks for a timestamp. Only the second entry has the PERFORMED
        /// event, so the expected text is that entry's DateTime as it appears in the XML.
        /// </summary>
        [Test]
        public void GetLastData()
        {

            // A separate random folder keeps this test's files apart from those of Constructor,
            // even though both use the same base name.
            string pfad = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(pfad);


            string filenameXML = "irgendeinname";

            // These are the same two entries as in Constructor, except that each has a
            // SerialNumber element placed between DateTime and ltdata. The position matters
            // because the schema below lists SerialNumber at that point in its sequence, and an
            // element out of order would not match. Only the INIT and PERFORMED events appear, so
            // a lookup for PERFORMED has a single candidate, the second entry.
            string xml = @"<?xml version='1.0' standalone='yes'?>
                                    <CMMDataHistory>
                                      <Entry>
                                        <MaintenID>ZenlelioMaintenance</MaintenID>
                                        <Event>INIT</Event>
                                        <DateTime>2011-01-01T09:47:37</DateTime>
                                        <SerialNumber>001051</SerialNumber>
                                        <ltdata>[COMMENT]
                                     &gt;&gt;&gt;&gt;&gt;&gt;&gt; !!!! This is a system file - please do not change !!!! &lt;&lt;&lt;&lt;&lt;&lt;&lt;
                                     Saved at (date/time):         10.12.10,10:15:53
                                     CMM NC-Kernel Rev.  V 19.06     TERMINAL 608426-V18.07   210905 
                                     Date Jun 26 2006  Time 14:35:52 PRO        134389            

                                    [ARRAY_Data]
                                     cmm.joystickMove[4]      =   
                                         62707.8573,    57343.1701,    42995.8357,     603.29689
                                     cmm.driveDistance[10]    =   
                                         76204.9608,    66478.1838,    53099.6408,   149893932.3,        .00000,
                                            1.91279,       3.16636,        .15542,        .00000,        .00000
                                     cmm.accelerationSum[10]  =   
                                         420777.717,    342383.979,    338256.638,   153102541.9,        .00000,
                                           63.96452,     193.35953,       1.04574,        .00000,        .00000
                                     mp.tarationCount[6]      =   
                                        12833.00000,   12831.00000,   12833.00000,     350.00000,     350.00000,
                                         4842.00000

                                    [DOUBLE_Data]
                                     cmm.workingHours         =      15577.09064
                                     00040000.workHours       =        179.07493
                                     cmm.drivesOn             =      15434.35697
                                     cmm.switchModeAuto       =      15357.80818
                                     000C0621.workHours       =          2.47494
                                     000C0000.workHours       =         26.09707
                                     000C0140.workHours       =          3.31492
                                     cmm.commandWait          =           .10542
                                     00000140.workHours       =           .28690
                                     00040140.workHours       =      15357.47774
                                     cmm.drivesOff            =        142.73364
                                     cmm.switchModeBreak      =          4.65292
                                     cmm.switchModeMan        =        214.62952
                                     cmm.overrideZero         =        198.60039
                                     000C0420.workHours       =          5.95953
                                     000C0230.workHours       =          2.40463
                                     cmm.commandBreak         =         14.48019

                                    [INT_Data]
                                     ph.probingCount          =     1602185 
                                     000C0621.probing         =         798 
                                     mp.surfaceTouch          =     1452425 
                                     000C0140.probing         =        1485 
                                     cmm.driveMonitorOff      =        6299 
                                     000C0230.probing         =          25 
                                     000C0230.W008            =           4 
                                     000C0230.W009            =           5 
                                     000C0140.M007            =           3 
                                     ph.collisionCount        =         651 
                                     000C0140.collision       =           1 
                                     000C0140.M008            =           2 
                                     000C0621.W009            =           1 
                                     ph.probingOpti           =           1 
                                     000C0621.probingOpt      =           1 
                                     000C0621.W008            =           1 
                                     000C0140.M011            =           1 
                                     000C0140.M012            =           1 
                                     00040140.M007            =        5825 
                                     00040140.probing         =     1599877 
                                     00040140.collision       =         650 
                                     00040140.M008            =          46 
                                     00040140.M011            =       10248 
                                     00040140.M012            =       14699 
                                     00040140.M009            =          30 
                                    </ltdata>
                                        <collisions>
                                        </collisions>
                                      </Entry>
                                      <Entry>
                                        <MaintenID>Customer_01</MaintenID>
                                        <Event>PERFORMED</Event>
                                        <DateTime>2011-01-14T16:25:04</DateTime>
                                        <SerialNumber>001051</SerialNumber>
                                        <ltdata>[COMMENT]
                                     &gt;&gt;&gt;&gt;&gt;&gt;&gt; !!!! This is a system file - please do not change !!!! &lt;&lt;&lt;&lt;&lt;&lt;&lt;
                                     Saved at (date/time):         10.12.10,10:15:53
                                     CMM NC-Kernel Rev.  V 19.06     TERMINAL 608426-V18.07   210905 
                                     Date Jun 26 2006  Time 14:35:52 PRO        134389            

                                    [ARRAY_Data]
                                     cmm.joystickMove[4]      =   
                                         62707.8573,    57343.1701,    42995.8357,     603.29689
                                     cmm.driveDistance[10]    =   
                                         76304.9608,    66878.1838,    73249.6408,   149896932.3,        .00000,
                                            1.91279,       3.16636,        .15542,        .00000,        .00000
                                     cmm.accelerationSum[10]  =   
                                         420777.717,    342383.979,    338256.638,   153102541.9,        .00000,
                                           63.96452,     193.35953,       1.04574,        .00000,        .00000
                                     mp.tarationCount[6]      =   
                                        12833.00000,   12831.00000,   12833.00000,     350.00000,     350.00000,
                                         4842.00000

                                    [DOUBLE_Data]
                                     cmm.workingHours         =      15577.09064
                                     00040000.workHours       =        179.07493
                                     cmm.drivesOn             =      15434.35697
                                     cmm.switchModeAuto       =      15357.80818
                                     000C0621.workHours       =          2.47494
                                     000C0000.workHours       =         26.09707
                                     000C0140.workHours       =          3.31492
                                     cmm.commandWait          =           .10542
                                     00000140.workHours       =           .28690
                                     00040140.workHours       =      15357.47774
                                     cmm.drivesOff            =        142.73364
                                     cmm.switchModeBreak      =          4.65292
                                     cmm.switchModeMan        =        214.62952
                                     cmm.overrideZero         =        198.60039
                                     000C0420.workHours       =          5.95953
                                     000C0230.workHours       =          2.40463
                                     cmm.commandBreak         =         14.48019

                                    [INT_Data]
                                     ph.probingCount          =     1602185 
                                     000C0621.probing         =         798 
                                     mp.surfaceTouch          =     1452425 
                                     000C0140.probing         =        1485 
                                     cmm.driveMonitorOff      =        6299 
                                     000C0230.probing         =          25 
                                     000C0230.W008            =           4 
                                     000C0230.W009            =           5 
                                     000C0140.M007            =           3 
                                     ph.collisionCount        =         652 
                                     000C0140.collision       =           1 
                                     000C0140.M008            =           2 
                                     000C0621.W009            =           1 
                                     ph.probingOpti           =           1 
                                     000C0621.probingOpt      =           1 
                                     000C0621.W008            =           1 
                                     000C0140.M011            =           1 
                                     000C0140.M012            =           1 
                                     00040140.M007            =        5825 
                                     00040140.probing         =     1599877 
                                     00040140.collision       =         650 
                                     00040140.M008            =          46 
                                     00040140.M011            =       10248 
                                     00040140.M012            =       14699 
                                     00040140.M009            =          30 
                                    </ltdata>
                                        <collisions>
                                        </collisions>
                                      </Entry>
                                    </CMMDataHistory>";

            // This schema differs from the one in Constructor only by the SerialNumber element
            // after DateTime. With no minOccurs it defaults to exactly one, so it is required. The
            // Constructor test's XML, which lacks SerialNumber, would therefore not validate
            // against this schema, and this XML would not validate against the other one.
            string xsd = @"<?xml version='1.0'?>
                                                <xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'   elementFormDefault='qualified'>

                                                  <xs:element name='CMMDataHistory'>   	    
                                                    <xs:complexType>  	   	   
                                                      <xs:sequence>
                                                        <xs:element name='Entry' type='CMMDataHistoryEntryType' minOccurs='0'  maxOccurs='unbounded' />      
                                                      </xs:sequence>                                              
                                                    </xs:complexType>          
                                                  </xs:element>

                                                  <xs:simpleType name='MaintenIDType'>            
                                                    <xs:restriction base='xs:string'>
                                                      <xs:enumeration value='ZenlelioMaintenance'/>            
                                                      <xs:enumeration value='ZenlelioBalancerChange'/>
                                                      <xs:enumeration value='Customer_01'/>
                                                      <xs:enumeration value='Customer_02'/>
                                                      <xs:enumeration value='Customer_03'/>
                                                      <xs:enumeration value='Customer_04'/>
                                                      <xs:enumeration value='Customer_05'/>
                                                    </xs:restriction>
                                                  </xs:simpleType>

                                                  <xs:simpleType name='DataHistoryEvent'>
                                                     <xs:restriction base='xs:string'>
                                                       <xs:enumeration value='INIT'/>            
                                                       <xs:enumeration value='SMALL_MAINTENANCE'/>
                                                       <xs:enumeration value='BIG_MAINTENANCE'/>  
                                                       <xs:enumeration value='PERFORMED'/>        
                                                     </xs:restriction>
                                                   </xs:simpleType>


                                                  <xs:complexType name='CMMDataHistoryEntryType'>
                                                    <xs:sequence>      
                                                      <xs:element name='MaintenID' type='MaintenIDType'/>     
                                                      <xs:element name='Event' type='DataHistoryEvent'/>     
                                                      <xs:element name='DateTime'  type='xs:dateTime'/>   
                                                      <xs:element name='SerialNumber' type='xs:string'/>       
                                                      <xs:element name='ltdata' type='xs:string'/>
                                                      <xs:element name='collisions' type='xs:string'/>
                                                    </xs:sequence>   
                                                  </xs:complexType>

                                                </xs:schema>";



            // Files are written, closed and signed in the same order as in Constructor, so the
            // only inputs that change between the two tests are the XML and XSD texts.
            string xmlpath = Path.Combine(pfad, String.Format("{0}.xml", filenameXML));
            TextWriter writer = new StreamWriter(xmlpath);
            writer.Write(xml);
            writer.Close();

            // The schema file again shares the base name and folder with the XML file.
            string xsdpath = Path.Combine(pfad, String.Format("{0}.xsd", filenameXML));
            writer = new StreamWriter(xsdpath);
            writer.Write(xsd);
            writer.Close();

            // Both files are signed after closing, as in Constructor, before the object that loads
            // them is created.
            VerifyFile file = new VerifyFile(xmlpath);
            file.sign();

            file = new VerifyFile(xsdpath);
            file.sign();


            // As in Constructor, the grid and the label table are only there to satisfy the
            // constructor and are not read back by the test.
            System.Windows.Forms.DataGridView actual_dgv = new System.Windows.Forms.DataGridView();

            System.Collections.Hashtable chartlabels = new System.Collections.Hashtable();

            // A new logger is made for this test's folder, since nothing is shared with the
            // Constructor test.
            GeneralApp.FileLogger dummy_log = new GeneralApp.FileLogger(GeneralApp.LogType.INFO, pfad);

            // GetLastData is called on this object afterwards, so its answer depends on what the
            // constructor loaded from this XML.
            CMMDataHistory dataHistory = new CMMDataHistory(xmlpath, xsdpath, actual_dgv, chartlabels, dummy_log);

            // The call asks for the PERFORMED event and the TIMESTAMP member of
            // DataHistoryDataType. The other members, LTDATA and COLLISION, select other parts of
            // an entry. The result is typed as string.
            string akt_zeit = dataHistory.GetLastData(GeneralApp.DataHistoryEventType.PERFORMED, DataHistoryDataType.TIMESTAMP);

            // The expected value is the PERFORMED entry's DateTime text character for character,
            // in the form xs:dateTime uses. A result formatted any other way, for example in a
            // locale date format, would not equal it.
            string expected_zeit = "2011-01-14T16:25:04";

            Assert.Equals(expected_zeit, akt_zeit);
            



        }
    }
}
