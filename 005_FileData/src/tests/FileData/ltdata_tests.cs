/*
 * csUnit tests for ltdata, built from in-memory text buffers in the maintenance-file layout with
 * [COMMENT], [ARRAY_Data], [DOUBLE_Data] and [INT_Data] sections. They cover construction, the
 * element-wise diff of two parsed buffers, the static helpers parsedouble and
 * RemoveDoubleSpaceCharacters, lookup by name through getdatabyname, and the firmware version read
 * from the header. Some tests compute machine epsilon to set a tolerance for floating-point
 * results. Each test builds its own objects, so no state is shared and the order of the tests does
 * not matter.
 */
using System;
using csUnit;
using System.Collections;
using System.Globalization;

namespace FileData
{
	/// <summary>
	/// Unit tests for the ltdata class
	/// </summary>
	[TestFixture]
	public class ltdata_tests
	{
		/// <summary>
		/// The parameterless constructor must give an object whose acceleration array exists and
		/// starts with 0.0.
		/// </summary>
		[Test]
		public void Constructor_ohneParams()
		{
			ltdata ltdata1 = new ltdata();
			System.Collections.Generic.ICollection<ltdata> thelist = new System.Collections.Generic.List<ltdata>();
			thelist.Add(ltdata1);
			// AreInstancesOfType checks that every element of the list is an ltdata.
			Assert.AreInstancesOfType(typeof(ltdata),thelist);
			Assert.Equals(0.0, ltdata1.acceleration[0]);
		}

		/// <summary>
		/// The two buffers differ in whitespace, the first comment line and the first driveDistance
		/// value, 128426.74 against 128416.73. All other values are equal, so the diff is expected
		/// to be 10.01 in that slot and should not depend on spacing.
		/// </summary>
		[Test]
		public void diff()
		{
			// An empty formula table is enough, since none of these checks evaluate formulas.
			System.Collections.Hashtable FormulaList = new Hashtable();
			// The buffers write decimals with a point even though a German culture is passed in.
			System.Globalization.CultureInfo Culture = new CultureInfo("DE");
			string Buffer1 = "[COMMENT]\r\n            >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n                Saved at (date/time):         16.07.08,13:33:33   \r\n                    CMM NC-Kernel Rev.  V 20.08     TERMINAL 608426-V18.07   210905  \r\n                  Date Mar 12 2008  Time 14:03:27 CENTERMAX     120766       \r\n                 [ARRAY_Data]\r\n                  cmm.driveDistance[10]    =   \r\n                128426.74,   128999.7505,    49983.5157,    1207706327,        .00000,\r\n                          .04201,        .32703,        .00000,        .00000,        .00000\r\n                  mp.tarationCount[6]      =   \r\n                      1192.00000,    1192.00000,    1196.00000,     619.00000,     619.00000,\r\n                  878.00000\r\n                 cmm.joystickMove[4]      =   \r\n                    11664.95331,   10721.82447,    9945.39079,     111.24220\r\n                 cmm.accelerationSum[10]  =   \r\n                 58258.4727,    43568.1666,    41003.6302,    7753406.68,        .00000\r\n                     .30673,       1.22004,        .00000,        .00000,        .87292\r\n                 [DOUBLE_Data]\r\n                  cmm.workingHours         =      20423.65241\r\n                  00040140.workHours       =      10252.65891\r\n                  cmm.drivesOff            =       3862.90081\r\n                  cmm.switchModeAuto       =       9609.68833\r\n                  cmm.switchModeBreak      =        215.03599\r\n                  cmm.drivesOn             =       6560.75161\r\n                  cmm.commandWait          =           .60871\r\n                  cmm.commandBreak         =           .25017\r\n                  cmm.overrideZero         =        113.31492\r\n                  cmm.switchModeMan        =        598.92812\r\n             00040000.workHours       =        170.99351\r\n                \r\n                [INT_Data]\r\n                 mp.surfaceTouch          =       51518 \r\n                 ph.collisionCount        =         217 \r\n                 00040140.collision       =         217 \r\n                 00040140.M011            =         862 \r\n                 00040140.M012            =        1109 \r\n                 00040140.M010            =          21 \r\n                 00040140.M008            =         127 \r\n                 00040140.M007            =         389 \r\n                 00040140.M009            =         208 \r\n                 ph.probingCount          =       52012 \r\n                 00040140.probing         =       52012 \r\n                 cmm.driveMonitorOff      =         190 ";
			string Buffer2 = "[COMMENT]\r\n                  !!!! This is a system file - please do not change !!!! \r\n                Saved at (date/time):         16.07.08,13:33:33   \r\n                    CMM NC-Kernel Rev.  V 20.08     TERMINAL 608426-V18.07   210905   \r\n                  Date Mar 12 2008  Time 14:03:27 CENTERMAX     120766        \r\n                 [ARRAY_Data] \r\n                  cmm.driveDistance[10]    =    \r\n                128416.73,   128999.7505,    49983.5157,    1207706327,        .00000, \r\n                          .04201,        .32703,        .00000,        .00000,        .00000 \r\n                  mp.tarationCount[6]      =    \r\n                      1192.00000,    1192.00000,    1196.00000,     619.00000,     619.00000, \r\n                  878.00000 \r\n                 cmm.joystickMove[4]      =    \r\n                    11664.95331,   10721.82447,    9945.39079,     111.24220 \r\n                 cmm.accelerationSum[10]  =    \r\n                 58258.4727,    43568.1666,    41003.6302,    7753406.68,        .00000 \r\n                     .30673,       1.22004,        .00000,        .00000,        .87292 \r\n                 [DOUBLE_Data] \r\n                  cmm.workingHours         =      20423.65241 \r\n                  00040140.workHours       =      10252.65891 \r\n                  cmm.drivesOff            =       3862.90081 \r\n                  cmm.switchModeAuto       =       9609.68833 \r\n                  cmm.switchModeBreak      =        215.03599 \r\n                  cmm.drivesOn             =       6560.75161 \r\n                  cmm.commandWait          =           .60871 \r\n                  cmm.commandBreak         =           .25017 \r\n                  cmm.overrideZero         =        113.31492 \r\n                  cmm.switchModeMan        =        598.92812 \r\n             00040000.workHours       =        170.99351 \r\n                 \r\n                [INT_Data] \r\n                 mp.surfaceTouch          =       51518  \r\n                 ph.collisionCount        =         217  \r\n                 00040140.collision       =         217  \r\n                 00040140.M011            =         862  \r\n                 00040140.M012            =        1109  \r\n                 00040140.M010            =          21  \r\n                 00040140.M008            =         127  \r\n                 00040140.M007            =         389  \r\n                 00040140.M009            =         208  \r\n                 ph.probingCount          =       52012  \r\n                 00040140.probing         =       52012  \r\n                 cmm.driveMonitorOff      =         190 ";
			ltdata file1 = new ltdata(Buffer1, FormulaList, Culture);
			ltdata file2 = new ltdata(Buffer2, FormulaList, Culture);
			// file1 minus file2, so a positive 10.01 is expected in DriveDistance[0].
			ltdata difference = file1.diff(file2);
			// calculate eps for x,y,z (==> double sediment is 15 digits behind decimal separator minus 1 behind decimal separator x.xxxxxE-00 precision is "2 eps"
			double eps = 1.0;
			double test = 0.0;
			// Halves eps until adding it no longer changes 1.0. With IEEE 754 doubles this stops
			// at eps = 2^-53, about 1.11e-16, so PRECISION is 2^-52, about 2.22e-16, the value the
			// comment quotes.
			while (test != 1.0) { eps *= 0.5; test = 1.0 + eps; } // is "1 eps" for doubles in this system (e.g. Windows = "2.22044604925031E-016")
			double PRECISION = 2.0 * eps;
			// The tolerance scales with the operand: 128416.73 × 2.22e-16 is about 2.85e-11,
			// roughly two steps of the last binary digit at that magnitude.
			Assert.Less(System.Math.Abs(difference.DriveDistance[0] - 10.01), 128416.73 * PRECISION);
		}

		
		[Test]
		public void collision_probing_ratio_permill_nodivbyzero()
		{
			ltdata ltdata1 = new ltdata();
			// This object has read no buffer, so the ratio is computed from the constructor's
			// defaults.
			double ratio = ltdata1.collision_probing_ratio_permill();
			// The expected ratio is 1.0 rather than an exception or a non-finite value.
			Assert.Equals(1.0, ratio);
		}
		
		/// <summary>
		/// parsedouble must accept both a comma and a point as the decimal separator, ignore
		/// leading spaces and honour an explicit sign.
		/// </summary>
		[Test]
		public void parsedouble()
		{
			// A comma as the decimal separator, with leading spaces.
			string doublestring = "  12,534";
			double testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(12.534, testdouble);

			// No digit before the separator.
			doublestring = "  .534";
			testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(0.534, testdouble);

			// Exact equality holds only if parsing yields the same nearest double as the C#
			// literal, so any parse that rounds through another path fails here.
			doublestring = "128426.7487";
			testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(128426.7487, testdouble);

			doublestring = "128416.73";
			testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(128416.73, testdouble);

			// An explicit plus sign combined with a missing leading zero.
			doublestring = "+.0028";
			testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(0.0028, testdouble);

			doublestring = "+.0943";
			testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(0.0943, testdouble);

			// A negative value without a leading zero.
			doublestring = "-.9851";
			testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(-0.9851, testdouble);

			doublestring = "+292.1616";
			testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(292.1616, testdouble);

			doublestring = "-778.4796";
			testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(-778.4796, testdouble);

			doublestring = "-437.3926";
			testdouble = ltdata.parsedouble(doublestring);
			Assert.Equals(-437.3926, testdouble);
		}
		
		
		/// <summary>
		/// The same subtraction as Diff but on parsed values, so if only this test fails,
		/// parsedouble differs from the literals.
		/// </summary>
		[Test]
		public void pd_Diff()
		{
			string doublestring = "1.73";
			double testdouble1 = ltdata.parsedouble(doublestring);
			doublestring = "0.72";
			double testdouble2 = ltdata.parsedouble(doublestring);
			double difference = testdouble1 - testdouble2;
			// Exact comparison with no tolerance, unlike the diff test.
			Assert.Equals(1.01,difference);
		}
		
		
		/// <summary>
		/// Uses literals only, as the reference for pd_Diff.
		/// </summary>
		[Test]
		public void Diff()
		{
			double testdouble1 = 1.73;
			double testdouble2 = 0.72;
			double difference = testdouble1 - testdouble2;
			Assert.Equals(1.01,difference);
		}
		
		
		/// <summary>
		/// Guards the assumption the diff tolerance rests on: 2 × eps must be below 2.5e-16, and
		/// with IEEE doubles it is 2^-52, about 2.22e-16.
		/// </summary>
		[Test]
		public void Eps()
		{
			// calculate eps for x,y,z (==> double sediment is 15 digits behind decimal separator minus 1 behind decimal separator x.xxxxxE-00 precision is "2 eps"
			double eps = 1.0;
			double test = 0.0;
			while (test != 1.0) { eps *= 0.5; test = 1.0 + eps; } // is "1 eps" for doubles in this system (e.g. Windows = "2.22044604925031E-016")
			double PRECISION = 2.0 * eps;
			double limitEps = 2.5E-16;
			// Less passes when its first argument is smaller than the second.
			Assert.Less(PRECISION, limitEps);
		}

		
		/// <summary>
		/// Every run of spaces must shrink to a single space.
		/// </summary>
		[Test]
		public void RemoveDoubleSpaceCharacters_01()
		{
			// Sixteen spaces between two words become one.
			Assert.Equals("A B", ltdata.RemoveDoubleSpaceCharacters("A                B"));
		}

		[Test]
		public void RemoveDoubleSpaceCharacters_02()
		{
			// Leading and trailing runs shrink to one space instead of vanishing; callers such as
			// CollCoordinate trim before calling when they need no edges.
			Assert.Equals(" A B ", ltdata.RemoveDoubleSpaceCharacters("       A          B          "));
		}

		[Test]
		public void RemoveDoubleSpaceCharacters_03()
		{
			// Text that already has single spaces comes back unchanged.
			Assert.Equals("A B", ltdata.RemoveDoubleSpaceCharacters("A B"));
		}

		[Test]
		public void RemoveDoubleSpaceCharacters_04()
		{
			// No trailing run means no trailing space is added.
			Assert.Equals(" A B", ltdata.RemoveDoubleSpaceCharacters("       A        B"));
		}
		
		
		/// <summary>
		/// getdatabyname maps upper-case names to values parsed from the buffer and rejects any
		/// other name.
		/// </summary>
		[Test]
		public void getdatabyname()
		{
			System.Collections.Hashtable FormulaList = new Hashtable();
			System.Globalization.CultureInfo Culture = new CultureInfo("DE");
			string Buffer1 = "[COMMENT]\r\n                  !!!! This is a system file - please do not change !!!! \r\n                Saved at (date/time):         16.07.08,13:33:33   \r\n                    CMM NC-Kernel Rev.  V 20.08     TERMINAL 608426-V18.07   210905   \r\n                  Date Mar 12 2008  Time 14:03:27 CENTERMAX     120766        \r\n                 [ARRAY_Data] \r\n                  cmm.driveDistance[10]    =    \r\n                128416.73,   128999.7505,    49983.5157,    1207706327,        .00000, \r\n                          .04201,        .32703,        .00000,        .00000,        .00000 \r\n                  mp.tarationCount[6]      =    \r\n                      1192.00000,    1192.00000,    1196.00000,     619.00000,     619.00000, \r\n                  878.00000 \r\n                 cmm.joystickMove[4]      =    \r\n                    11664.95331,   10721.82447,    9945.39079,     111.24220 \r\n                 cmm.accelerationSum[10]  =    \r\n                 58258.4727,    43568.1666,    41003.6302,    7753406.68,        .00000 \r\n                     .30673,       1.22004,        .00000,        .00000,        .87292 \r\n                 [DOUBLE_Data] \r\n                  cmm.workingHours         =      20423.65241 \r\n                  00040140.workHours       =      10252.65891 \r\n                  cmm.drivesOff            =       3862.90081 \r\n                  cmm.switchModeAuto       =       9609.68833 \r\n                  cmm.switchModeBreak      =        215.03599 \r\n                  cmm.drivesOn             =       6560.75161 \r\n                  cmm.commandWait          =           .60871 \r\n                  cmm.commandBreak         =           .25017 \r\n                  cmm.overrideZero         =        113.31492 \r\n                  cmm.switchModeMan        =        598.92812 \r\n             00040000.workHours       =        170.99351 \r\n                 \r\n                [INT_Data] \r\n                 mp.surfaceTouch          =       51518  \r\n                 ph.collisionCount        =         217  \r\n                 00040140.collision       =         217  \r\n                 00040140.M011            =         862  \r\n                 00040140.M012            =        1109  \r\n                 00040140.M010            =          21  \r\n                 00040140.M008            =         127  \r\n                 00040140.M007            =         389  \r\n                 00040140.M009            =         208  \r\n                 ph.probingCount          =       52012  \r\n                 00040140.probing         =       52012  \r\n                 cmm.driveMonitorOff      =         190 ";
			// The same buffer layout as Buffer2 in the diff test, with trailing spaces on every
			// line.
			ltdata file1 = new ltdata(Buffer1, FormulaList, Culture);
			// check for wrong parameter handling
			int errcount = 0;
			// An unknown name must throw and not return a default value.
			try
			{
				file1.getdatabyname("IRGENDWAS");
			}
			catch (Exception e)
			{
				// The whole message text is compared, so any change in its wording breaks this
				// test.
				string fehlermeldung = "Parameter 'IRGENDWAS' is no allowed Parameter for getdatabyname. Check the Maintenance Formulas.";
				Assert.Equals(fehlermeldung, e.Message);
				errcount ++ ;
			}
			// errcount is 1 only if the catch ran; had the call returned normally it would stay 0
			// and this assertion would fail.
			Assert.Equals(1, errcount);
			// check for proper parameter handling
			Assert.Equals(20423.65241, file1.getdatabyname("WORKINGHOURS"));
			// Both ph.collisionCount and 00040140.collision hold 217 here, so this does not tell
			// which one COLLISIONS reads; integer entries come back as doubles.
			Assert.Equals(217.0, file1.getdatabyname("COLLISIONS"));
			// ph.probingCount and 00040140.probing are both 52012, so the same ambiguity holds for
			// PROBINGS.
			Assert.Equals(52012.0, file1.getdatabyname("PROBINGS"));
		}
		
		
		
		/// <summary>
		/// Header-only buffers are enough, because the version comes from the "CMM NC-Kernel Rev."
		/// line. The buffers vary spacing, date layout in the "Saved at" line, terminal text and
		/// trailing line breaks, and firmware_number is the part before the point.
		/// </summary>
		[Test]
		public void FirmwareRecognition()
		{
			// This header has no marker line of angle brackets and keeps trailing spaces after
			// each field.
			string Buffer = "[COMMENT]\r\n                  !!!! This is a system file - please do not change !!!! \r\n                Saved at (date/time):         16.07.08,13:33:33   \r\n                    CMM NC-Kernel Rev.  V 20.08     TERMINAL 608426-V18.07   210905   \r\n                  Date Mar 12 2008  Time 14:03:27 CENTERMAX     120766        ";
			ltdata file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			// firmware version
			string firmware2test = "V 20.08";
			// firmware holds the version text with its "V " prefix, and firmware_number turns "V
			// 20.08" into 20.
			Assert.Equals(firmware2test, file1.firmware);
			// firmware number
			Assert.Equals(20, file1.firmware_number());
			
			// firmware version
			Buffer =
				"[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         10.04.2000,14:17:23\r\n CMM NC-Kernel Rev.  V 10.31     TERMINAL 608426-V2.5-245 080799 \r\n Date Sep 17 1999  Time 14:16:57 ECLIPSE       000006       ";
			// Here each line starts with one space, and the terminal field carries an extra dashed
			// suffix; the version must still be 10.
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			// firmware number
			Assert.Equals(10, file1.firmware_number());
			
			
			// A header whose terminal field has no dashed suffix.
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         06.09.07,12:42:51\r\n CMM NC-Kernel Rev.  V 11.04     TERMINAL 608426-V18.07   210905 \r\n Date Jun 22 2001  Time 16:48:58 CONTURA       115508      ";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			Assert.Equals(11, file1.firmware_number());
			
			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         20.10.04,13:06:53\r\n CMM NC-Kernel Rev.  V 12.02     TERMINAL 608426-V3.3-330 080102 \r\n Date Dec 11 2001  Time 08:54:08 PRISMO       0118230 ";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			// firmware number
			Assert.Equals(12, file1.firmware_number());
			
			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         27.07.10,14:11:38\r\n CMM NC-Kernel Rev.  V 13.03     TERMINAL 608426-V15.00   171003 \r\n Date May 03 2002  Time 10:14:58 SMM           116667            \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			// firmware number
			Assert.Equals(13, file1.firmware_number());

			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         18.04.07,09:09:24\r\n CMM NC-Kernel Rev.  V 14.05     TERMINAL 608426-V3.3-330 080102 \r\n Date Nov 26 2002  Time 13:40:49 ECLIPSE       111309 \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			Assert.Equals(14, file1.firmware_number());
			
			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         28.01.05,10:16:29\r\n CMM NC-Kernel Rev.  V 15.06     TERMINAL 608426-V3.3-330 080102 \r\n Date Aug 02 2004  Time 13:01:33 SMC                  088875     \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			// firmware number
			Assert.Equals(15, file1.firmware_number());
			
			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         03.09.07,11:34:08\r\n CMM NC-Kernel Rev.  V 16.07     TERMINAL 608426-V16.00   160704 \r\n Date Aug  2 2004  Time 07:46:34 GAGEMAX       125750 \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			Assert.Equals(16, file1.firmware_number());
			
			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         09.09.04,18:04:23\r\n CMM NC-Kernel Rev.  V 17.00     TERMINAL 608426-V2.5-245 080799 \r\n Date Sep 03 2004  Time 12:40:15 VISTA         291051       \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			// firmware number
			Assert.Equals(17, file1.firmware_number());
			
			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         31.03.08,07:24:13\r\n CMM NC-Kernel Rev.  V 18.12     TERMINAL 608426-V15.00   171003 \r\n Date May 23 2006  Time 15:16:51 ECLIPSE       281555            \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			// firmware number
			Assert.Equals(18, file1.firmware_number());
			
			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         28.04.08,06:40:59\r\n CMM NC-Kernel Rev.  V 19.08     TERMINAL 608426-V15.00   171003 \r\n Date Mar  9 2007  Time 08:02:29 SMM           096278          \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			// firmware number
			Assert.Equals(19, file1.firmware_number());
			
			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         11.06.08,14:17:14\r\n CMM NC-Kernel Rev.  V 20.06     TERMINAL 608426-V3.5-350 150103 \r\n Date Nov  7 2007  Time 15:57:20 PRO           125778            \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			Assert.Equals(20, file1.firmware_number());
			
			
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         07.11.08,10:02:27\r\n CMM NC-Kernel Rev.  V 21.04     TERMINAL 608426-V18.07   210905 \r\n Date Aug  8 2008  Time 09:14:24 DURAMAX       139448            \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			Assert.Equals(21, file1.firmware_number());
			
			
			// The terminal part of this line contains an extra word, which must not change the
			// result of 22.
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         12.01.11,11:01:10\r\n CMM NC-Kernel Rev.  V 22.06     TERMINAL 608426-V23.00 SE 310709\r\n Date Jan 28 2010  Time 08:07:12 CONT_G2       502526    \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			Assert.Equals(22, file1.firmware_number());
			
			
			// Version 23 is not covered; this case jumps from 22 to 24.
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         26.10.10,16:19:29\r\n CMM NC-Kernel Rev.  V 24.01     TERMINAL 608426-V15.00   171003 \r\n Date Aug  9 2010  Time 09:24:32 DEFAULT  000000             \r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			// firmware number
			Assert.Equals(24, file1.firmware_number());
			
			
			// The buffer ends with an empty line, which must not disturb the header parse.
			Buffer = "[COMMENT]\r\n >>>>>>> !!!! This is a system file - please do not change !!!! <<<<<<<\r\n Saved at (date/time):         19.11.10,12:28:39\r\n CMM NC-Kernel Rev.  V 25.01     TERMINAL 608426-V2.5-245 080799 \r\n Date Nov 12 2010  Time 12:59:16 VISTA         001051            \r\n\r\n";
			file1 = new ltdata(Buffer, new Hashtable(), System.Globalization.CultureInfo.CurrentCulture);
			Assert.Equals(25, file1.firmware_number());
		}
	}
}
