// Stand-in for csUnit, the test framework the fixtures were written for (not served by any registry):
// the attributes, the Assert members the fixtures call, and a console runner in place of csUnit's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace csUnit
{
    /// <summary>
    /// Supplies csUnit's attributes, Assert members and a console runner. The attributes mark
    /// fixture classes, test methods and skipped tests, and an Ignore on a fixture skips all its
    /// tests. Each Assert member throws AssertionException when its check fails; Equals compares
    /// two numbers of different types by value, through decimal when either is decimal and through
    /// double otherwise, and Less and Greater compare numbers through double. Runner.Main loads
    /// each assembly named on its command line and runs the [Test] methods of the [TestFixture]
    /// types, or only the fixture named after --fixture. It makes a new instance for each test,
    /// prints PASS, FAIL or SKIP, and returns 0 only when no test failed and at least one passed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TestFixtureAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class TestAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class IgnoreAttribute : Attribute
    {
        public string Reason;
        public IgnoreAttribute(string reason) { Reason = reason; }
    }

    public class AssertionException : Exception
    {
        public AssertionException(string message) : base(message) { }
    }

    public class Assert
    {
        static void Fail(string message) { throw new AssertionException(message); }

        static bool IsNumber(object o)
        {
            return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint
                || o is long || o is ulong || o is float || o is double || o is decimal;
        }

        public static new void Equals(object expected, object actual)
        {
            bool same;
            if (IsNumber(expected) && IsNumber(actual))
            {
                if (expected is decimal || actual is decimal)
                {
                    try { same = Convert.ToDecimal(expected) == Convert.ToDecimal(actual); }
                    catch (OverflowException) { same = false; }
                }
                else
                    same = Convert.ToDouble(expected) == Convert.ToDouble(actual);
            }
            else
                same = object.Equals(expected, actual);
            if (!same)
                Fail(string.Format("Expected <{0}> ({1}) but was <{2}> ({3})", expected,
                    expected == null ? "null" : expected.GetType().Name, actual,
                    actual == null ? "null" : actual.GetType().Name));
        }

        public static void AreInstancesOfType(Type type, IEnumerable collection)
        {
            foreach (object o in collection)
                if (!type.IsInstanceOfType(o))
                    Fail(string.Format("<{0}> is not an instance of {1}", o, type));
        }

        public static void AreInstancesOfType<T>(Type type, IEnumerable<T> collection)
        {
            AreInstancesOfType(type, (IEnumerable)collection);
        }

        public static void Less(IComparable a, IComparable b)
        {
            if (!(Compare(a, b) < 0)) Fail(string.Format("<{0}> is not less than <{1}>", a, b));
        }

        public static void Greater(IComparable a, IComparable b)
        {
            if (!(Compare(a, b) > 0)) Fail(string.Format("<{0}> is not greater than <{1}>", a, b));
        }

        static int Compare(IComparable a, IComparable b)
        {
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            return a.CompareTo(b);
        }

        public static void NotNull(object o)
        {
            if (o == null) Fail("Expected a value but was null");
        }

        public static void True(bool condition)
        {
            if (!condition) Fail("Expected true but was false");
        }

        public static void False(bool condition)
        {
            if (condition) Fail("Expected false but was true");
        }

        public static void Contains(object item, IEnumerable collection)
        {
            foreach (object o in collection)
                if (object.Equals(o, item)) return;
            Fail(string.Format("<{0}> is not in the collection", item));
        }
    }

    /// <summary>
    /// Console runner: csUnit.exe assembly... [--fixture Name]
    /// runs every [Test] method of every [TestFixture] class of the given assemblies.
    /// </summary>
    public static class Runner
    {
        public static int Main(string[] args)
        {
            int passed = 0, failed = 0, skipped = 0;
            string only = null;
            var files = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--fixture" && i + 1 < args.Length) only = args[++i];
                else files.Add(args[i]);
            }
            foreach (string file in files)
            {
                Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(file));
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type fixture in types.Where(t => t.IsDefined(typeof(TestFixtureAttribute), false)).OrderBy(t => t.FullName))
                {
                    if (only != null && fixture.Name != only && fixture.FullName != only) continue;
                    var tests = fixture.GetMethods().Where(m => m.IsDefined(typeof(TestAttribute), false)).OrderBy(m => m.MetadataToken).ToList();
                    var ignoreFixture = (IgnoreAttribute)fixture.GetCustomAttributes(typeof(IgnoreAttribute), false).FirstOrDefault();
                    foreach (MethodInfo test in tests)
                    {
                        string name = fixture.FullName + "." + test.Name;
                        var ignore = ignoreFixture ?? (IgnoreAttribute)test.GetCustomAttributes(typeof(IgnoreAttribute), false).FirstOrDefault();
                        if (ignore != null)
                        {
                            skipped++;
                            Console.WriteLine("SKIP {0}: {1}", name, ignore.Reason);
                            continue;
                        }
                        try
                        {
                            object instance = test.IsStatic ? null : Activator.CreateInstance(fixture);
                            test.Invoke(instance, null);
                            passed++;
                            Console.WriteLine("PASS {0}", name);
                        }
                        catch (Exception e)
                        {
                            Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                            failed++;
                            Console.WriteLine("FAIL {0}: {1}", name, inner.Message);
                            if (!(inner is AssertionException)) Console.WriteLine(inner);
                        }
                    }
                }
            }
            Console.WriteLine(skipped > 0 ? "{0} passed, {1} failed, {2} skipped" : "{0} passed, {1} failed", passed, failed, skipped);
            return failed == 0 && passed > 0 ? 0 : 1;
        }
    }
}
