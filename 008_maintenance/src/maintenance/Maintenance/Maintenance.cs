/*
 * Holds one maintenance item and evaluates its formulas against a parameter table to get a status
 * percentage, the date of the next event and a next-action text. The constructor copies the
 * definition and history data and then runs three steps: setparameters fills Parameters from
 * constants and the counters in sincelast, CalculateStatus evaluates the main formula, and
 * calculateNextEvent adds event names and the interval before it evaluates the next-action
 * formula. The order matters, because setparameters reads dauer and sincelast, and
 * calculateNextEvent reads intervallaenge, which CalculateStatus sets. addParamCollVMax and
 * addParamDaysSinceLast each add one value and then re-run only CalculateStatus.
 */
using System;
using System.Collections;
using GeneralApp;
using FileData;

namespace MaintenanceApp
{
    public class Maintenance
    {
        string Name;
        double status = 0;
        /// <summary>
        /// Formula result from the last successful Interval-type evaluation. It stays 0 for other
        /// formula types, and calculateNextEvent passes it to the next-action formula as INTERVALL.
        /// </summary>
        double intervallaenge = 0;
        FormulaReturnType FRetType;
        string Note;
        TimeSpan dauer;

        public Maintenanc_Domain_type domain;
        public Workflow_type workflow;
        public TimeSpan NoChangeDays;
        public CMM_Type_type cmmtype;

        ltdata sincelast;
        public DateTime DateOfNextEvent;

        /// <summary>
        /// Name-to-value table that both formulas read. setparameters rebuilds it and later steps
        /// add to it; Hashtable.Add throws if the key is already present.
        /// </summary>
        Hashtable Parameters;

        string formula_rawtext;
        string formula_nextaction;
        DataHistoryEventType lastaction;

        /// <summary>
        /// Text result of the next-action formula, set once by the constructor. It is empty when
        /// that formula is empty or its evaluation fails.
        /// </summary>
        public string nextaction;

        public string name
        {
            get { return Name; }
        }
        
        public string note
        {
            get { return Note; }
            set { Note = value; }
        }

        public double Status
        {
            get { return status; }
        }

        public TimeSpan Dauer
        {
            get { return dauer; }
            set { dauer = value; }
        }

        public Hashtable parameters
        {
            get { return Parameters; }
        }

        public DataHistoryEventType Lastaction
        {
            get { return lastaction; }
        }

        public Maintenance(
            Maintenanc_Domain_type domain,
            int NoChangedays,
            CMM_Type_type cmmtype,
            ltdata sincelast,
            TimeSpan Dauer,
            DataHistoryEventType LastAction,
            MDefData mdef_struct
            )
        {

            this.Name = mdef_struct.Name;
            this.sincelast = sincelast;
            this.domain = domain;
            // Enum.Parse throws ArgumentException if the workflow text or the formula type text is
            // not a member name, and the constructor does not catch it.
            this.workflow = (Workflow_type)Enum.Parse(typeof(Workflow_type), mdef_struct.Workflow);
            this.NoChangeDays = new TimeSpan(NoChangedays, 0, 0, 0);
            this.cmmtype = cmmtype;
            formula_rawtext = mdef_struct.Formula;
            formula_nextaction = mdef_struct.nextactionFormula;
            this.dauer = Dauer;
            lastaction = LastAction;
            
            FRetType = (FormulaReturnType)Enum.Parse(typeof(FormulaReturnType), mdef_struct.FormulaType);
            setparameters();
            CalculateStatus();
            calculateNextEvent();
        }

        /// <summary>
        /// Because of Hashtable.Add this can succeed only once per instance. It recomputes status
        /// and DateOfNextEvent, but not nextaction.
        /// </summary>
        public void addParamCollVMax(double kvmax)
        {
            Parameters.Add("COLLVMAX", kvmax);
            CalculateStatus();
        }

        public void addParamDaysSinceLast(int days)
        {
            Parameters.Add("DAYS_SINCE_LAST", days);
            CalculateStatus();
        }

        private void calculateNextEvent()
        {
            // GW, KW and LETZTEWARTUNG hold enum member names as strings, so the next-action
            // formula can compare the name of the last action with the guide-wear and collision
            // names.
            Parameters.Add("GW", Enum.GetName(typeof(DataHistoryEventType), DataHistoryEventType.GUIDE_WEAR));
            Parameters.Add("KW", Enum.GetName(typeof(DataHistoryEventType), DataHistoryEventType.COLLISION));
            Parameters.Add("LETZTEWARTUNG", Enum.GetName(typeof(DataHistoryEventType), lastaction));
            Parameters.Add("INTERVALL", intervallaenge );

            string tmpnextaction;
            
            try
            {

                // An empty formula gives an empty nextaction. Any exception from building the
                // expression, evaluating it or converting its result also gives an empty string
                // instead of propagating.
                if (formula_nextaction != string.Empty)
                {
                    MaintenExpression me = new MaintenExpression(formula_nextaction);
                    me.parameters = Parameters;
                    tmpnextaction = me.Evaluate().ToString();
                }
                else
                {
                    tmpnextaction = "";
                } 
            }

            catch (Exception e)
            {
                tmpnextaction = "";
            }
            nextaction = tmpnextaction;
        }
        
        //setparameters initialisiert Parameters
        //danach werden Parameter mit Werten d. Datenbank zugewiesen

        private void setparameters()
        {
            Hashtable counters = new Hashtable();

            if (Parameters == null)
                Parameters = new Hashtable();
            else
                Parameters.Clear();

            // Each key names a counter to fetch from sincelast. For keys ending in _PERYEAR, the
            // counter is fetched without the suffix and then scaled.
            counters.Add("WORKINGHOURS", 40.0);
            counters.Add("COLLISIONS", 10);
            counters.Add("PROBINGS", 10);
            counters.Add("DRIVEDISTANCE_X", 100);
            counters.Add("DRIVEDISTANCE_Y", 100);
            counters.Add("DRIVEDISTANCE_Z", 100);
            counters.Add("WORKINGHOURS_PERYEAR", 8000);
            counters.Add("COLLISIONS_PERYEAR", 500);
            counters.Add("PROBINGS_PERYEAR", 1000000);
            counters.Add("DRIVEDISTANCE_X_PERYEAR", 70000);
            counters.Add("DRIVEDISTANCE_Y_PERYEAR", 70000);
            counters.Add("DRIVEDISTANCE_Z_PERYEAR", 10000);

            Parameters.Add("PROBINGS_AVG", Constants.CMM_Probing_Average());
            Parameters.Add("S1", Constants.CMM_Formula_S1());
            Parameters.Add("S2", Constants.CMM_Formula_S2());
            Parameters.Add("Pi", Math.PI);

            string per_year_suffix = "_PERYEAR";
            // Without sincelast, only PROBINGS_AVG, S1, S2 and Pi are set, so formulas that use
            // the counter names have no values for them.
            if (sincelast != null)
            {
                foreach (string Par in counters.Keys)
                {
                    if (Par.EndsWith(per_year_suffix))
                    {
                        string counterName = 
                            Par.Substring(0, Par.Length - per_year_suffix.Length);
                        // Scales the count since the last event to a 360-day year and uses at
                        // least one day as the divisor. For example, 20 collisions over a dauer of
                        // 90 days give 20 * 360 / 90 = 80 for COLLISIONS_PERYEAR.
                        int dauer_in_tagen = dauer.Days > 1 ? dauer.Days : 1;
                        Parameters.Add(Par, (this.sincelast.getdatabyname(counterName) * 360) / dauer_in_tagen);
                    }
                    else
                        Parameters.Add(Par, this.sincelast.getdatabyname(Par));
                }
            }

            }

        //CalculateStatus() berechnet einen Formular Ausdruck
        //falls der Ausdruck einen Fehler wirft, and parameters fehlen o.ä. 
        //sehen wir davon ab den Status zu berechnen
        //Wechsel des Formulartyps in den Mdef - Anweisungen
        //Die Ausdrücke werden verschieden ausgewertet.
        //
        //Ist der Ausdruck ein Intervalle wird DateOfNextEvent berechnet
        //dahinter verbirgt sich die Zeit in Tagen, nachdem jetzt ein Event
        //stattfinden sollte

        private void CalculateStatus()
        {
            double ev;
            try
            {
                MaintenExpression me = new MaintenExpression(formula_rawtext);
                me.parameters = Parameters;
                object expr_ret = me.Evaluate();

                // A decimal result is converted directly. Any other result goes through its text
                // and double.Parse, which uses the current culture, so a result that cannot be
                // parsed lands in the catch.
                if (expr_ret.GetType() == typeof(decimal))
                {
                    ev = decimal.ToDouble((decimal)expr_ret);
                }
                else
                {
                    ev = double.Parse(expr_ret.ToString());
                }
            }
            catch (Exception e)
            {
                // On any failure, status, intervallaenge and DateOfNextEvent keep their previous
                // values, which are their defaults on the first call.
                return;
            }

            // For an Interval formula, ev counts 30-day units. With ev = 6 and a dauer of 90 days,
            // status = 90 / 180 * 100 = 50 and DateOfNextEvent = today - 90 + 180 days. The int
            // cast truncates, so ev = 2.5 adds 75 days.
            if (FRetType == FormulaReturnType.Interval)
            {
                this.intervallaenge = ev;
                this.status = this.Dauer.Days / (ev * 30);
                this.status *= 100;
                this.DateOfNextEvent = DateTime.Today;
                this.DateOfNextEvent -= this.dauer;
                this.DateOfNextEvent += new TimeSpan((int)(ev * 30), 0, 0, 0);
            }
            else
            {
                // Here ev is read as a fraction for status and as a day count for the date. For
                // example, ev = 0.4 gives status 40 and adds (int)0.4 = 0 days to today minus
                // dauer.
                this.status = ev * 100;
                this.DateOfNextEvent = DateTime.Today;
                this.DateOfNextEvent -= this.dauer;
                this.DateOfNextEvent += new TimeSpan((int)ev, 0, 0, 0);
            }

        }
    }
}
