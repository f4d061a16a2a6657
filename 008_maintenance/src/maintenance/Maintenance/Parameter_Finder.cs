/*
 * Extracts the distinct names written in square brackets in a formula text, upper-cased and in
 * order of first appearance. ParameterFinder does all its work in the constructor. The csUnit
 * fixture below checks it against texts that contain spaces, punctuation, unclosed brackets and
 * empty brackets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using csUnit;
using MaintenanceApp;

namespace MaintenanceApp
{
    class ParameterFinder
    {
        String TextToParse;
        List<String> parameters;

        /// <summary>
        /// The constructor fills this once, and the getter returns the list the finder holds.
        /// </summary>
        public List<String> Parameters{
            get { return parameters; }
        }

        public ParameterFinder(String input_txt)
        {
            TextToParse = input_txt;
            create_paramlist();
        }

        private void create_paramlist()
        {
            List<String> retlist = new List<String>();
            // The lookbehind and lookahead keep the brackets out of the match, and only letters,
            // digits and dots may stand between them. So "[ aa ]", "[q-s]" and "[//]" match
            // nothing, while "[]" yields an empty match that is skipped below.
            string myReg = @"(?<=\[)[a-zA-Z.0-9]*(?=\])";

            Regex r = new Regex(myReg, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            MatchCollection mc = r.Matches(this.TextToParse);

            foreach (Match m in mc)
            { // Test the current Match...
                if (!m.Value.Equals(""))
                {
                    // Upper-casing before the Contains check makes duplicates case-insensitive:
                    // "[Probings]" and "[PROBINGS]" give the single entry "PROBINGS".
                    if (!retlist.Contains(m.Value.ToUpper()))
                        retlist.Add(m.Value.ToUpper());
                }
            }

            this.parameters = retlist;
        }
    }

    /// <summary>
    /// Each parse test builds a list of expected names and checks containment in both directions,
    /// so the order of the names is not compared.
    /// </summary>
    [TestFixture]
    public class ParameterFinder_tests
    {
        [Test]
        public void constructor()
        {
            // Texts without any brackets must still construct, and the result is only checked to
            // be ParameterFinder instances.
            ParameterFinder pfind = new ParameterFinder("Bla");
            ParameterFinder pfind2 = new ParameterFinder("Bla  dgf  ");
            ParameterFinder pfind3 = new ParameterFinder("Bla  dgf  ");

            List<Object> finders = new List<Object>();
            finders.Add(pfind);
            finders.Add(pfind2);
            finders.Add(pfind3);
            Assert.AreInstancesOfType<object>(typeof(ParameterFinder), finders);


        }


        [Test]
        public void parse_params_01()
        {

            ParameterFinder pfind = new ParameterFinder(" xx67x [A]  [B]  [C]");
            List<String> expectedReturn = new List<string>();
            expectedReturn.Add("A");
            expectedReturn.Add("B");
            expectedReturn.Add("C");

            Assert.Equals(expectedReturn.Count, pfind.Parameters.Count);

            foreach (String param in pfind.Parameters)
                Assert.Contains(param, expectedReturn);

            foreach (String param in expectedReturn)
                Assert.Contains(param, pfind.Parameters);
         }

        [Test]
        public void parse_params_02()
        {
            StringBuilder TextToParse = new StringBuilder();

            TextToParse.Append("* real twwwww]me results: shows results as you type ");
            TextToParse.Append("* code hinting: roll over y [ph.ert] our expression to see info on specific elements ");
            TextToParse.Append("* detailed results: [1223] roll o[Collisions]ver a match to see details & view group info below ");
            TextToParse.Append("* built in regex guide: doub [x.x]le click exxx   122  es to insert them into your expression ");
            TextToParse.Append("* online & desktop[12.ll] com or download the desktop version for Mac, Windows, or Linux ");
            TextToParse.Append("* save your express  [ph.coll] ons: My Saved express[ssss    saved locally ");
            TextToParse.Append("* share and rate expressions: search Community expressions and share your own ");
            TextToParse.Append("Built by gskinner.co 3 [adobe.com/go/flex] and Spelling Plus Library for text highlighting [gskinner.com.roducts.spl].");

            // Only complete brackets holding letters, digits and dots count. A lone "]", an
            // unclosed "[ssss" and a bracket containing slashes add nothing, while a purely
            // numeric name such as 1223 is kept.
            ParameterFinder pfind = new ParameterFinder(TextToParse.ToString());

            List<String> expectedReturn = new List<string>();
            expectedReturn.Add("PH.ERT");
            expectedReturn.Add("1223");
            expectedReturn.Add("COLLISIONS");
            expectedReturn.Add("X.X");
            expectedReturn.Add("12.LL");
            expectedReturn.Add("PH.COLL");
            expectedReturn.Add("GSKINNER.COM.RODUCTS.SPL");

            Assert.Equals(expectedReturn.Count, pfind.Parameters.Count);

            foreach (String param in pfind.Parameters)
                Assert.Contains(param, expectedReturn);

            foreach (String param in expectedReturn)
                Assert.Contains(param, pfind.Parameters);
        }

        [Test]
        public void parse_params_03()
        {
            string TextToParse = @"
             []  [//] [   aa ]   [q-s]  
                  [cmm.workingHours]         =      20423.65241
                  [00040140.workHours]       =      10252.65891
              [cmm.drivesOff]9            =       3862.90081
                  [cmm.switchModeAuto]       =       9609.68833
                  [cmm.switchModeBreak]      =        215.03599
                  [cmm.drivesOn]             =       6560.75161
                 [00040140.collision]       =         217 
             [ph.probingCount]     [cmm.driveMonitorOff]";

            // Empty, slash, space and hyphen brackets give nothing. Dotted names are kept whether
            // they start with letters or digits, and a digit right after the closing bracket does
            // not change the match.
            ParameterFinder pfind = new ParameterFinder(TextToParse);

            List<String> expectedReturn = new List<string>();
            expectedReturn.Add("CMM.WORKINGHOURS");
            expectedReturn.Add("00040140.WORKHOURS");
            expectedReturn.Add("CMM.DRIVESOFF");
            expectedReturn.Add("CMM.SWITCHMODEAUTO");
            expectedReturn.Add("CMM.SWITCHMODEBREAK");
            expectedReturn.Add("CMM.DRIVESON");
            expectedReturn.Add("00040140.COLLISION");
            expectedReturn.Add("PH.PROBINGCOUNT");
            expectedReturn.Add("CMM.DRIVEMONITOROFF");

            Assert.Equals(expectedReturn.Count, pfind.Parameters.Count);

            foreach (String param in pfind.Parameters)
                Assert.Contains(param, expectedReturn);

            foreach (String param in expectedReturn)
                Assert.Contains(param, pfind.Parameters);
         }

        [Test]
        public void parse_params_04()
        {
            StringBuilder TextToParse = new StringBuilder();

            TextToParse.Append("   []  [BLA]    ");

            // The empty "[]" produces only an empty match, which is dropped, leaving BLA.
            ParameterFinder pfind = new ParameterFinder(TextToParse.ToString());

            List<String> expectedReturn = new List<string>();
            expectedReturn.Add("BLA");
            
            Assert.Equals(expectedReturn.Count, pfind.Parameters.Count);

            foreach (String param in pfind.Parameters)
                Assert.Contains(param, expectedReturn);

            foreach (String param in expectedReturn)
                Assert.Contains(param, pfind.Parameters);
        }

        [Test]
        public void parse_params_05()
        {
            string TextToParse = @"  [PROBINGS]/1000000 ; ([PROBINGS] ";

            // A repeated name and an unclosed parenthesis still give a single PROBINGS.
            ParameterFinder pfind = new ParameterFinder(TextToParse);

            List<String> expectedReturn = new List<string>();
            expectedReturn.Add("PROBINGS");

            Assert.Equals(expectedReturn.Count, pfind.Parameters.Count);

            foreach (String param in pfind.Parameters)
                Assert.Contains(param, expectedReturn);

            foreach (String param in expectedReturn)
                Assert.Contains(param, pfind.Parameters);
        }
    
    }

}
