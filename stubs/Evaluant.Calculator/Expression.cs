// Stand-in for Evaluant.Calculator (NCalc's predecessor, not served by any registry):
// the Expression the code calls, handing the evaluation on to CoreCLR-NCalc.
using System.Collections;

namespace Evaluant.Calculator
{
    public class Expression
    {
        private readonly string text;

        public Hashtable Parameters = new Hashtable();

        public Expression(string expression)
        {
            text = expression;
        }

        private NCalc.Expression ToNCalc()
        {
            var e = new NCalc.Expression(text);
            foreach (DictionaryEntry p in Parameters)
            {
                var inner = p.Value as Expression;
                e.Parameters[(string)p.Key] = inner != null ? inner.ToNCalc() : p.Value;
            }
            return e;
        }

        public object Evaluate()
        {
            return ToNCalc().Evaluate();
        }
    }
}
