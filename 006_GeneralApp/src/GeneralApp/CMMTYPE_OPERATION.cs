/*
 * Tests whether two CMM_Type_type values match, with All in the first argument acting as a
 * wildcard. A csUnit fixture checks only that the class can be constructed.
 */
using System.Collections.Generic;
using csUnit;

namespace GeneralApp
{
    /// <summary>
    /// Helper methods
    /// </summary>
    public class CMMTYPE_OPERATION
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CMMTYPE_OPERATION() 
        {
        }

        /// <summary>
        /// Returns true if A=B or if A=All
        /// </summary>
        public static bool equals(CMM_Type_type A, CMM_Type_type B)
        {
            // Argument order matters: equals(All, x) is true for any x, while equals(x, All) is
            // true only when x is All.
            if (A == B)
            {
                return true;
            }
            else if (A == CMM_Type_type.All)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    [TestFixture]
    public class CMMTYPE_OPERATION_tests
    {
        [Test]
        public void constructor()
        {
            CMMTYPE_OPERATION op = new CMMTYPE_OPERATION();
            List<CMMTYPE_OPERATION> lst = new List<CMMTYPE_OPERATION>();
            lst.Add(op);
            // This passes as long as the list holds a CMMTYPE_OPERATION instance.
            csUnit.Assert.AreInstancesOfType(typeof(CMMTYPE_OPERATION), lst);
        }
    }
}
