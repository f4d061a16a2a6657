/*
 * Contains two FileReplication tests, and the whole fixture is excluded from normal runs by its
 * Ignore attribute. Constructor builds a replication object from temporary paths, a debug logger
 * and fixed settings, then checks that the list holding it contains only FileReplication
 * instances. It pauses at numbered message boxes between steps, so it needs an interactive
 * desktop. ParseConfig writes a sample configuration text to a temporary file, parses it through a
 * stream, and expects the machine type and serial number from the CMM_Nr line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using GeneralApp;
using csUnit;


namespace C99ConnectApp
{
    [TestFixture, Ignore("Test dauert zu lange für ständigen Test")]
    public class FileReplication_tests
    {
        [Test]
        public void Constructor()
        {
            // The message boxes numbered 1 to 9 mark progress, and each blocks until it is
            // dismissed, showing how far construction got before a failure.
            System.Windows.Forms.MessageBox.Show("1");
            // GetTempFileName creates an empty file and returns its full path.
            string tempName    = System.IO.Path.GetTempFileName();
            System.Windows.Forms.MessageBox.Show("2");
            string LocalPath  = System.IO.Path.GetTempPath()+ "//" + tempName;
            System.Windows.Forms.MessageBox.Show("3");

            string cmmIp = "203.0.113.10"; //alle C99
            System.Windows.Forms.MessageBox.Show("4");
            string lastCmmDir = "LocalDataPath";
            // The same path serves as the replication's local path and as the logger's folder.
            string logsubpath = LocalPath;
            System.Windows.Forms.MessageBox.Show("5   logsubpath = " + logsubpath);
            FileLogger lg = new FileLogger(LogType.Debug, logsubpath);
            System.Windows.Forms.MessageBox.Show("6");
            Console.WriteLine(string.Format("FileReplication_tests Constructor logsubpath = '{0}'", logsubpath));
            System.Windows.Forms.MessageBox.Show("7");
            // Arguments are the local path, the controller address, the last directory name and
            // the logger, followed by fixed numeric, boolean and title settings.
            FileReplication replication = new FileReplication(LocalPath,
                                                     cmmIp,
                                                     lastCmmDir,
                                                     lg,
                                                     120,
                                                     1000,
                                                     false,
                                                     "Boxtitle",
                                                     true,
                                                     10);
            System.Windows.Forms.MessageBox.Show("8");
            // A one-element list lets AreInstancesOfType check the object's type; the test
            // effectively passes when construction does not throw.
            List<FileReplication> replications = new List<FileReplication>(); replications.Add(replication);
            Assert.AreInstancesOfType(typeof(FileReplication), replications);
            System.Windows.Forms.MessageBox.Show("9");
        }


        [Test]
        public void ParseConfig()
        {
            // The sample follows the controller's file layout: bracketed sections, key = value
            // lines, and comments after ;% or on lines starting with %. Tabs in some lines
            // exercise whitespace handling. The expected values come only from the CMM_Nr line,
            // VISTA and 001051, so the parser must ignore the similar value on the CMM_Control
            // line, C_99 N 099999. The trailing ;% !Installation comment on CMM_Nr must also be
            // dropped.
            string content = "[COMMENT]\r\n"
            +"    Initialisierungs-File - IM-E\r\n"
            +"  *******************************\r\n"
            +"filename:       CONFIG.KMG\r\n"
            +"revision of     02/02/2008\r\n"
            +"changes:\r\n"
            +"15.11.2006/Abc: set to FW 20\r\n"
            +"31.03.2004 Bcd: RTOS Parameter ergaenzt\r\n"
            +"%**************************************\r\n"
            +"10.01.2005 CDe: Modifications for AK_SE (autodetect of hardware)\r\n"
            +"02/02/2008 DEf: new structure, dublicate files reduced,\r\n"
            +"                guideway, square and tempcorr with option added\r\n\r\n\r\n"
            +"[CMM]\r\n"
            +"%               12345678901234567890\r\n"
            +" CMM_Control =  C_99 N        099999  ;%Steuerung  S/N\r\n"
            +"    CMM_Nr          = VISTA         001051        ;% !Installation\r\n"
            +"    Install_typ     = CNC                         ;% !Installation\r\n"
            +"    Install_version = V20.16  -  20091210         ;% !Installation\r\n"
            +"    Install_mode    = Update                      ;% !Installation\r\n"
            +"    Install_via     = TCP                         ;% !Installation\r\n"
            +"    Install_file    = 20_16$20091210$VISTA$CNC.ZIP ;% !Installation\r\n"
            +"    Install_toolVer = 21.2.0.1                    ;% !Installation\r\n"
            +"    NSP             = 0000                        ;% !Installation\r\n"
            +"    RT_Keyboard     = US                          ;% !Installation\r\n"
            +" HPIB_Id =                            ;%HPIB-Adresse\r\n"
            +" Ren_probe =\tTP2                   ;%Renishaw probehead:TP-2-6-20-200...\r\n"
            +" CarrierMountDir = -Z-Y               ;% Einbaulage Carrier  BRIDGE TYPE;  PORTAL\r\n"
            +" ControlPanel =      608426-9930.000  ;%Operator-Panel\r\n"
            +" CMM_group =    Vista                 ;%Vista\r\n\r\n\r\n"
            +"[NC_Options]\r\n"
            +"    Opt_CAAC99      = 0                           ;% CAA is in C99 (guideway and square)\r\n"
            +"    Opt_tempSensors = 0                           ;% temp sensor for scales and for workpiece connected, correction in C99\r\n\r\n"
            +"[LAN_PARAMETER]\r\n\r\n"
            +"    IP_Address      = \"203.0.113.10\"               ;% !Installation\r\n"
            +"% Parameter for LAN\r\n"
            +"% Following parameters are for RTOS only\r\n"
            +" Subnet_Mask      = \"255.255.0.0\"          ;%\r\n"
            +" DefaultGateway   = \"0.0.0.0\"              ;%\r\n\r\n\r\n"
            +"[NC_Connect]\r\n"
            +"%  define connections, do not change\r\n"
            +" HardwareConnect =               ioConnect[03] ;%Connection to hardware \r\n"
            +" MeasuringSystem[*]  =               board[00] ;%Connection to first axis board \r\n"
            +"%MeasuringSystem[**] =               board[01] ;%Connection to second axis board\r\n"
            +" SystemClock =                       clock[00] ;%Source of system clock\r\n"
            +" ControlPanel   = tty[01],\"Default\"            ;%Connection to Control Panel\r\n"
            +" HostComputer_0 = tty[00],\"Default\"            ;%Connection Host Computer 0 (serial)\r\n"
            +" HostComputer_1 = lan[00],\"Default\"            ;%Connection Host Computer 1\r\n"
            +" HostComputer_2 = lan[00] \"Default\"            ;%Connection Host Computer 2\r\n"
            +" HostComputer_3 = lan[00] \"Default\"            ;%Connection Host Computer 3\r\n"
            +" HostComputer_4 = lan[00] \"Default\"            ;%Connection Host Computer 4\r\n"
            +" HostComputer_5 = lan[00] \"Default\"            ;%Connection Host ComputerA 5\r\n"
            +" InputOutputPort[03] = board[00],0,0000H       ;%Connection D33-Port 3,InputOutput-Init-Value\r\n\r\n\r\n"

            +"[NC_Driver]\r\n"
            +"%Drivers to hardware devices\r\n"
            +" board[00] = \"Drv_AK\"     , 0              ;% Axis Board0 - AutoDetect\r\n"
            +" board[01] = \"Drv_AK\"     , 1              ;% Axis Board1 - AutoDetect\r\n"
            +" board[02] = \"Drv_AK\"     , 2              ;% Axis Board2 - AutoDetect\r\n"
            +" board[05] = \"Drv_TKEL\"   , 0              ;% TKEL - AutoDetect\r\n"
            +" clock[00] = \"Drv_Clock\"  , 1000           ;% System Clock - 1000Hz - AutoDetect\r\n"
            +" ioConnect[03] = \"Drv_PC_Bus\",000CE000H    ;%PC-Bus,IO-/Memory-mapped IO\r\n"
            +"%LAN - Connections\r\n"
            +" lan[00] = \"Drv_LAN\", 0 , 0, 0,  0 , 4712,\"lan0: PKTDRV Port 4712\"\r\n"
            +"%RS 232 - Devices (Parity: No=0 Even=1 Odd=2);\r\n"
            +"%Name    = \"Driver\"     ,BaseHexAd,iPC, iIEL, Baud,Bit,Parity,Stop, \"Comment\"\r\n"
            +" tty[00] = \"Drv_16450\"  ,000003F8H,  4,  NIL, 9600,  8,  0,1   ,\"tty0: PC COM1\"\r\n"
            +" tty[01] = \"Drv_16450\"  ,000002F8H,  3,  NIL, 9600,  8,  0,1   ,\"tty1: PC COM2\"\r\n"
            +" tty[02] = \"Drv_16450\"  ,000002A0H,  7,  NIL, 9600,  8,  0,1   ,\"tty2: Baustein 1\"\r\n"
            +" tty[03] = \"Drv_16450\"  ,000002A8H,  7,  NIL, 9600,  8,  0,1   ,\"tty3: Baustein 1\"\r\n"
            +" tty[04] = \"Drv_16450\"  ,000002B0H,  7,  NIL, 9600,  8,  0,1   ,\"tty4: Baustein 1\"\r\n"
            +" tty[05] = \"Drv_16450\"  ,000002B8H,  7,  NIL, 9600,  8,  0,1   ,\"tty5: Baustein 1\"\r\n\r\n\r\n"

            +"[TempSensors]\r\n"
            +"%logical temperatur sensor name = index of D07-command, D7[index]\r\n"
            +"%tempProbe = 2                          ;% temperature probe (X401)\r\n"
            +" scale0[Opt_tempSensors]      = 3\t;% logical name for X-scale sensor = scale0, 3 = X402\r\n"
            +" scale1[Opt_tempSensors]      = 3\t;% logical name for Y-scale sensor = scale1\r\n"
            +" scale2[Opt_tempSensors]      = 3\t;% logical name for Z-scale sensor = scale2\r\n"
            +" workpiece0[Opt_tempSensors]  = 5       ;% logical name temp sensor for workpiece, 5 = X404\r\n\r\n\r\n"
            +"[CAA] ;%Corrections\r\n"
            +"%please note: the order of load commands is the order of the correction routines\r\n"
            +" load[4200,Opt_CAAC99] =\"guideway.caa\"               ;% standard guideway correction\r\n"
            +" load[4800,Opt_CAAC99] =\"square.caa\"                 ;% squareness correction for all cmm\r\n"
            +" load[4900," + "Opt_tempSensors] =\"tempcorr.caa\"          ;% temperature correction for scale\r\n"
            + "";

            // GetTempFileName already returns an absolute path, and Path.Combine returns its
            // second argument when that argument is rooted, so this is just the temporary file's
            // path.
            string configfilepath = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            // The writer is closed before the file is reopened so that the content is flushed and
            // the file is no longer held open for writing.
            TextWriter configfile = new StreamWriter(configfilepath);
            
            configfile.Write(content);
            configfile.Close();
            FileStream stream = new FileStream(configfilepath, FileMode.Open);
            CMM_Nmb_type nmb = FileReplication.ParseConfig(stream);
            // sollnmb holds the expected fields that the parsed result is compared with.
            CMM_Nmb_type sollnmb = new CMM_Nmb_type();
            sollnmb.sernr = "001051"; sollnmb.type = "VISTA";
            csUnit.Assert.Equals(sollnmb.sernr, nmb.sernr);
            csUnit.Assert.Equals(sollnmb.type, nmb.type);
        }
    }
}
