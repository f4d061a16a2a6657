/*
 * Wraps an Evaluant.Calculator Expression so that a formula text and a parameter table can be set
 * separately and evaluated together. Changing the text builds a fresh Expression, and the current
 * parameter table is reattached to it just before each evaluation. The test fixture runs
 * expressions directly against the library. It covers built-in math functions, if(condition, then,
 * else), string literals, bracketed [Name] parameters, and service interval formulas whose
 * expected values follow from the parameters given.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Evaluant.Calculator;
using csUnit;



namespace MaintenanceApp
{
	/// <summary>
	/// 
	/// MaintenExpression
	/// 
	/// </summary>
	public class MaintenExpression
	{
        #region private
		/// <summary>
		/// Rebuilt on each assignment of Expression_txt; it holds the parsed formula.
		/// </summary>
		private Expression e;
		private string expression_txt;
		/// <summary>
		/// Parameter table shared with the caller: the setter stores the given Hashtable itself, so
		/// later changes made through that reference are seen at the next Evaluate.
		/// </summary>
		private Hashtable myparameters;
		#endregion

		#region properties
		public string Expression_txt 
		{
			get { return expression_txt; }
			// The new Expression does not receive myparameters here; Evaluate and the parameters
			// setter attach them.
			set { e = new Expression(value); expression_txt = value;}
		}

		#endregion

		#region construction
		public MaintenExpression(string expression_txt)
		{
			myparameters = new Hashtable();
			Expression_txt = expression_txt;
		}

		#endregion

		#region logic
		public object Evaluate()
		{
			// Reattaching is needed because Expression_txt may have replaced e since the table was
			// last set; without this step a new formula would evaluate with no parameters.
			e.Parameters = myparameters;
			return e.Evaluate();
		}


		public Hashtable parameters
		{
			get { return myparameters; }
			// Attaches at once as well, so the current e uses the new table even before Evaluate.
			set { myparameters = value;  e.Parameters = myparameters; }
		}
		#endregion
	}

	#region testing

	/// <summary>
	/// 
	/// Expression_tests
	/// 
	/// </summary>
	[ TestFixture() ]
    public class Expression_tests
    {
		[ Test() ]
		public void test_Evaluate()
		{
			Evaluant.Calculator.Expression e;

			e = new Evaluant.Calculator.Expression("Abs(-1)");
			Assert.Equals(1,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Acos(1)");
			Assert.Equals(0,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Asin(0)");
			Assert.Equals(0,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Atan(0)");
			Assert.Equals(0,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Ceiling(1.5)");
			Assert.Equals(2,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Cos(0)");
			Assert.Equals(1,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Exp(0)");
			Assert.Equals(1,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Floor(1.5)");
			Assert.Equals(1,e.Evaluate());

			// IEEERemainder(3,2) is 3 - 2*round(1.5); rounding to even gives 2, so the expected
			// value is 3 - 4 = -1.
			e = new Evaluant.Calculator.Expression("IEEERemainder(3,2)");
			Assert.Equals(-1,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Log(1,10)");
			Assert.Equals(0,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Log10(1)");
			Assert.Equals(0,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Pow(3,2)");
			Assert.Equals(9,e.Evaluate());

			// Round(3.222,2) keeps two decimals: 3.22.
			e = new Evaluant.Calculator.Expression("Round(3.222,2)");
			Assert.Equals(3.22,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Sign(-10)");
			Assert.Equals(-1,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Sin(0)");
			Assert.Equals(0,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Sqrt(4)");
			Assert.Equals(2,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Tan(0)");
			Assert.Equals(0,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Max(1,3)");
			Assert.Equals(3,e.Evaluate());

			e = new Evaluant.Calculator.Expression("Min(1,3)");
			Assert.Equals(1,e.Evaluate());
		}

		[ Test() ]
		public void if_then_else()
		{
			Evaluant.Calculator.Expression e;

			e = new Evaluant.Calculator.Expression("if( 3 > 4 , 66 , 99 )");
			Assert.Equals(99,e.Evaluate());

			e = new Evaluant.Calculator.Expression("if( 3 < 4 , 66 , 99 )");
			Assert.Equals(66,e.Evaluate());

			e = new Evaluant.Calculator.Expression("if( ! false , 'Das hier'  , 'was anderes' )");
			Assert.Equals("Das hier",e.Evaluate());

			// Both sides are string literals, not a parameter; they differ, so the else branch is
			// expected.
			e = new Evaluant.Calculator.Expression("if ( 'LastAction' = 'kleine Wartung' , 'grosse Wartung' , 'kleine Wartung')");
			Assert.Equals("kleine Wartung",e.Evaluate());

            // 12000 / 200000 = 0.06, so integer operands are expected to give a fractional result.
            e = new Evaluant.Calculator.Expression("( 12000 / 200000 )");
			Assert.Equals(0.06,e.Evaluate());

            e = new Evaluant.Calculator.Expression("15");
			Assert.Equals(15,e.Evaluate());

            e = new Evaluant.Calculator.Expression("'Bla'");
			Assert.Equals("Bla",e.Evaluate());

            e = new Evaluant.Calculator.Expression("'BallancerChange'");
			Assert.Equals("BallancerChange",e.Evaluate());

            e = new Evaluant.Calculator.Expression("'KMGCheck'");
			Assert.Equals("KMGCheck",e.Evaluate());


		}

		[ Test() ]
		public void parameter()
		{
			Evaluant.Calculator.Expression e;
			// Pi2 is itself an Expression over [Pi], expected to act as Pi squared: Pi^2 ≈
			// 9.869604 and (Pi^2)^2 ≈ 97.409091; adding X = 10 gives 117.278695, which rounds to
			// 117.2787 at four places.
			e = new Evaluant.Calculator.Expression("Round(Pow([Pi], 2) + Pow([Pi2], 2) + [X], 4)");
			e.Parameters.Add("Pi", 3.14159265358979);
			e.Parameters.Add("Pi2", new Expression("[Pi] * [Pi]"));
			e.Parameters.Add("X", 10);

			Assert.Equals(117.2787, e.Evaluate());

			// 123456 / 83333 ≈ 1.48148, compared against a long decimal literal.
			e = new Evaluant.Calculator.Expression("( [PROBINGS] / 83333)");
			e.Parameters.Add("PROBINGS",123456);
			Assert.Equals(1.4814779259117036985182962185670341430157e0,e.Evaluate());

		}

        
        [ Test() ]
        public void serviceintervall_00()
		{
			Evaluant.Calculator.Expression e;
			
			// (6 - 18) / (-10 * 100000^3) = -12 / -1e16 = 1.2e-15.
			e = new Evaluant.Calculator.Expression ("([S1]-[S2]) / ((-10)*Pow([P_PERYEAR],3))");
			e.Parameters.Add ("S1", 6);
			e.Parameters.Add ("S2", 18);
			e.Parameters.Add ("P_PERYEAR", 100000);
			Assert.Equals (1.2e-15, e.Evaluate());

			
			// -1 * 6 * 100000 * 1.2e-15 = -7.2e-10, the inner quotient being the value from the
			// first case.
			e = new Evaluant.Calculator.Expression ("-1*[S1]*[P_PERYEAR] *  (([S1]-[S2]) / ((-10)*Pow([P_PERYEAR],3))) ");
			e.Parameters.Add ("S1", 6);
			e.Parameters.Add ("S2", 18);
			e.Parameters.Add ("P_PERYEAR", 100000);
			Assert.Equals (-0.00000000072, e.Evaluate());

			
        }
        
        [ Test() ]
        public void serviceintervall_01()
		{
			Evaluant.Calculator.Expression e;
			
			// An arctangent curve between S2 and S1: at x = 0, -Atan(-1) = Pi/4, and *2/Pi gives
			// 0.5; times 12 that is 6, and adding 6 + 6 gives 18. At x = MW the Atan term is 0,
			// giving 12; at x = 2*MW it is -6, giving 6.
			e = new Evaluant.Calculator.Expression ("Round(-Atan(([x]/[MW])-1) * 2 / [Pi]   * ([S2]-[S1])  +  ( [S2] - [S1] )/2  +  [S1], 12)");
			e.Parameters.Add ("MW", 1000000);
			e.Parameters.Add ("S1", 6);
			e.Parameters.Add ("S2", 18);
			e.Parameters.Add ("Pi", 3.14159265358979);
			// The indexer adds or replaces "x", so one Expression is reused for every point.
			e.Parameters ["x"] = 0;
			Assert.Equals (18, decimal.Parse(e.Evaluate().ToString()));
			e.Parameters ["x"] = 100000;
			Assert.Equals (17.598294999442, e.Evaluate());
			e.Parameters ["x"] = 200000;
			Assert.Equals (17.154641100545, e.Evaluate());
			e.Parameters ["x"] = 300000;
			Assert.Equals (16.665602693141, e.Evaluate());
			e.Parameters ["x"] = 400000;
			Assert.Equals (16.128500870943, e.Evaluate());
			e.Parameters ["x"] = 500000;
			Assert.Equals (15.54200682361, e.Evaluate());
			e.Parameters ["x"] = 600000;
			Assert.Equals (14.90685459818, e.Evaluate());
			e.Parameters ["x"] = 700000;
			Assert.Equals (14.226565897866, e.Evaluate());
			e.Parameters ["x"] = 800000;
			Assert.Equals (13.507990996536, e.Evaluate());
			e.Parameters ["x"] = 900000;
			Assert.Equals (12.761412418333, e.Evaluate());
			e.Parameters ["x"] = 1000000;
			Assert.Equals (12d, e.Evaluate());
			e.Parameters ["x"] = 1100000;
			Assert.Equals (11.238587581667, e.Evaluate());
			e.Parameters ["x"] = 1200000;
			Assert.Equals (10.492009003464, e.Evaluate());
			e.Parameters ["x"] = 1300000;
			Assert.Equals (9.773434102134, e.Evaluate());
			e.Parameters ["x"] = 1400000;
			Assert.Equals (9.09314540182, e.Evaluate());
			e.Parameters ["x"] = 1500000;
			Assert.Equals (8.45799317639, e.Evaluate());
			e.Parameters ["x"] = 1600000;
			Assert.Equals (7.871499129057, e.Evaluate());
			e.Parameters ["x"] = 1700000;
			Assert.Equals (7.334397306859, e.Evaluate());
			e.Parameters ["x"] = 1800000;
			Assert.Equals (6.845358899455, e.Evaluate());
			e.Parameters ["x"] = 1900000;
			Assert.Equals (6.401705000558, e.Evaluate());
			e.Parameters ["x"] = 2000000;
			Assert.Equals (6d, e.Evaluate());
			// Past 2*MW the curve keeps falling below S1; for example x = 2100000 gives about
			// 5.636.
			e.Parameters ["x"] = 2100000;
			Assert.Equals (5.636491867479, e.Evaluate());
			e.Parameters ["x"] = 2200000;
			Assert.Equals (5.307409478969, e.Evaluate());
			e.Parameters ["x"] = 2300000;
			Assert.Equals (5.009145603844, e.Evaluate());
			e.Parameters ["x"] = 2400000;
			Assert.Equals (4.73835703893, e.Evaluate());
			e.Parameters ["x"] = 2500000;
			Assert.Equals (4.492009003464, e.Evaluate());
			e.Parameters ["x"] = 2600000;
			Assert.Equals (4.267384427744, e.Evaluate());
			e.Parameters ["x"] = 2700000;
			Assert.Equals (4.062072655928, e.Evaluate());
			
        }
        
        [ Test() ]
        public void serviceintervall_monate()
		{
			Evaluant.Calculator.Expression e;
					
			// The same curve with MW renamed PROBINGS_AVG, wrapped in an if that returns S1
			// whenever the rounded curve is below S1. The result is clamped to a minimum of 6, so
			// every point past 2000000 expects 6.
			e = new Evaluant.Calculator.Expression ("if( Round(-Atan(([PROBINGS]/[PROBINGS_AVG])-1) * 2 / [Pi]   * ([S2]-[S1])  +  ( [S2] - [S1] )/2  +  [S1], 12) < [S1], [S1], Round(-Atan(([PROBINGS]/[PROBINGS_AVG])-1) * 2 / [Pi]   * ([S2]-[S1])  +  ( [S2] - [S1] )/2  +  [S1], 12))");
			e.Parameters.Add ("PROBINGS_AVG", 1000000);
			e.Parameters.Add ("S1", 6);
			e.Parameters.Add ("S2", 18);
			e.Parameters.Add ("Pi", 3.14159265358979);
			e.Parameters ["PROBINGS"] = 0;
			Assert.Equals (18, decimal.Parse(e.Evaluate().ToString()));
			e.Parameters ["PROBINGS"] = 100000;
			Assert.Equals (17.598294999442, e.Evaluate());
			e.Parameters ["PROBINGS"] = 200000;
			Assert.Equals (17.154641100545, e.Evaluate());
			e.Parameters ["PROBINGS"] = 300000;
			Assert.Equals (16.665602693141, e.Evaluate());
			e.Parameters ["PROBINGS"] = 400000;
			Assert.Equals (16.128500870943, e.Evaluate());
			e.Parameters ["PROBINGS"] = 500000;
			Assert.Equals (15.54200682361, e.Evaluate());
			e.Parameters ["PROBINGS"] = 600000;
			Assert.Equals (14.90685459818, e.Evaluate());
			e.Parameters ["PROBINGS"] = 700000;
			Assert.Equals (14.226565897866, e.Evaluate());
			e.Parameters ["PROBINGS"] = 800000;
			Assert.Equals (13.507990996536, e.Evaluate());
			e.Parameters ["PROBINGS"] = 900000;
			Assert.Equals (12.761412418333, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1000000;
			Assert.Equals (12d, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1100000;
			Assert.Equals (11.238587581667, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1200000;
			Assert.Equals (10.492009003464, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1300000;
			Assert.Equals (9.773434102134, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1400000;
			Assert.Equals (9.09314540182, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1500000;
			Assert.Equals (8.45799317639, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1600000;
			Assert.Equals (7.871499129057, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1700000;
			Assert.Equals (7.334397306859, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1800000;
			Assert.Equals (6.845358899455, e.Evaluate());
			e.Parameters ["PROBINGS"] = 1900000;
			Assert.Equals (6.401705000558, e.Evaluate());
			e.Parameters ["PROBINGS"] = 2000000;
			Assert.Equals (6d, e.Evaluate());
			// Without the clamp this point would give about 5.636; with it the result is S1.
			e.Parameters ["PROBINGS"] = 2100000;
			Assert.Equals (6d, e.Evaluate());
			e.Parameters ["PROBINGS"] = 2200000;
			Assert.Equals (6d, e.Evaluate());
			e.Parameters ["PROBINGS"] = 2300000;
			Assert.Equals (6d, e.Evaluate());
			e.Parameters ["PROBINGS"] = 2400000;
			Assert.Equals (6d, e.Evaluate());
			e.Parameters ["PROBINGS"] = 2500000;
			Assert.Equals (6d, e.Evaluate());
			e.Parameters ["PROBINGS"] = 2600000;
			Assert.Equals (6d, e.Evaluate());
			e.Parameters ["PROBINGS"] = 2700000;
			Assert.Equals (6d, e.Evaluate());

		}
		[ Test() ]
        public void serviceintervall_nextAction()
		{
			
			string txt;
			Expression exp;

			txt = "if( ! false , 'BLA'  , 'BLABLA' )";
			exp = new Expression (txt);
			Assert.Equals ("BLA", exp.Evaluate());
			
			txt = "if( ! false , [BLA]  , [BLABLA] )";
			exp = new Expression (txt);
			exp.Parameters.Add ("BLA", "blah");
			exp.Parameters.Add ("BLABLA", "blahblah");
			Assert.Equals ("blah", exp.Evaluate());

			// LETZTEWARTUNG equals 'GW', so the then branch returns [KW]; INTERVALL is supplied
			// but not referenced.
			txt = "if( [LETZTEWARTUNG] = 'GW' , [KW]  , [GW] )";
			exp = new Expression (txt);
			exp.Parameters.Clear();
			exp.Parameters.Add("LETZTEWARTUNG","GW");
			exp.Parameters.Add("GW","grosse Wartung");
			exp.Parameters.Add("KW","kleine Wartung");
			exp.Parameters.Add ("INTERVALL", 11.5);
			Assert.Equals ("kleine Wartung", exp.Evaluate());
			

			// Two-level choice: a value of 'KW' returns [GW]. Otherwise INTERVALL below 12.0
			// returns [KW] and anything else returns [GW]. Here 'GW' with 11.5 takes the inner
			// then branch.
			txt = "if( [LETZTEWARTUNG] = 'KW' , [GW]  , if( [INTERVALL] < 12.0 , [KW]  , [GW] ) )";
			exp = new Expression (txt);
			exp.Parameters.Clear();
			exp.Parameters.Add("LETZTEWARTUNG","GW");
			exp.Parameters.Add("GW","grosse Wartung");
			exp.Parameters.Add("KW","kleine Wartung");
			exp.Parameters.Add ("INTERVALL", 11.5);
			Assert.Equals ("kleine Wartung", exp.Evaluate());

			txt = "if( [LETZTEWARTUNG] = 'KW' , [GW]  , if( [INTERVALL] < 12.0 , [KW]  , [GW] ) )";
			exp = new Expression (txt);
			exp.Parameters.Clear();
			exp.Parameters.Add("LETZTEWARTUNG","KW");
			exp.Parameters.Add("GW","grosse Wartung");
			exp.Parameters.Add("KW","kleine Wartung");
			exp.Parameters.Add ("INTERVALL", 11.5);
			Assert.Equals ("grosse Wartung", exp.Evaluate());

			txt = "if( [LETZTEWARTUNG] = 'KW' , [GW]  , if( [INTERVALL] < 12.0 , [KW]  , [GW] ) )";
			exp = new Expression (txt);
			exp.Parameters.Clear();
			// INIT is neither 'KW' nor special, so with 11.5 the inner test picks [KW].
			exp.Parameters.Add("LETZTEWARTUNG","INIT");
			exp.Parameters.Add("GW","grosse Wartung");
			exp.Parameters.Add("KW","kleine Wartung");
			exp.Parameters.Add ("INTERVALL", 11.5);
			Assert.Equals ("kleine Wartung", exp.Evaluate());

			txt = "if( [LETZTEWARTUNG] = 'KW' , [GW]  , if( [INTERVALL] < 12.0 , [KW]  , [GW] ) )";
			exp = new Expression (txt);
			exp.Parameters.Clear();
			exp.Parameters.Add("LETZTEWARTUNG","GW");
			exp.Parameters.Add("GW","grosse Wartung");
			exp.Parameters.Add("KW","kleine Wartung");
			// Here 14 is not below 12.0, so the inner else returns [GW].
			exp.Parameters.Add ("INTERVALL", 14);
			Assert.Equals ("grosse Wartung", exp.Evaluate());

			txt = "if( [LETZTEWARTUNG] = 'KW' , [GW]  , if( [INTERVALL] < 12.0 , [KW]  , [GW] ) )";
			exp = new Expression (txt);
			exp.Parameters.Clear();
			exp.Parameters.Add("LETZTEWARTUNG","KW");
			exp.Parameters.Add("GW","grosse Wartung");
			exp.Parameters.Add("KW","kleine Wartung");
			// With 'KW' the outer test returns [GW] before INTERVALL is checked, so the value 12
			// plays no part.
			exp.Parameters.Add ("INTERVALL", 12);
			Assert.Equals ("grosse Wartung", exp.Evaluate());

			txt = "if( [LETZTEWARTUNG] = 'KW' , [GW]  , if( [INTERVALL] < 12.0 , [KW]  , [GW] ) )";
			exp = new Expression (txt);
			exp.Parameters.Clear();
			exp.Parameters.Add("LETZTEWARTUNG","INIT");
			exp.Parameters.Add("GW","grosse Wartung");
			exp.Parameters.Add("KW","kleine Wartung");
			// INIT with 15 fails the inner test and returns [GW].
			exp.Parameters.Add ("INTERVALL", 15);
			Assert.Equals ("grosse Wartung", exp.Evaluate());

		}

		[ Test()]
        public void DRIVEDISTANCE_Z()
		{
            string txt = "[DRIVEDISTANCE_Z] / 220000 ";
            Expression exp;

            exp = new Expression(txt);
			// PROBINGS is not referenced by this formula.
			exp.Parameters["PROBINGS"] = 600000;
            // The parameter is the string "220"; the expected 220 / 220000 = 0.001 treats it as a
            // number.
            exp.Parameters.Add("DRIVEDISTANCE_Z","220");
			Assert.Equals(0.001, exp.Evaluate());
		}
        
    }
    #endregion
}
