// Test helper: answers the modal dialogs that a job opens, in the order given, and closes (and keeps the text of)
// every message box. The dialogs' message loop runs on the test's thread, so a WinForms timer reaches them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MaintenanceApp;

public class Dialogs : IDisposable
{
    private readonly Timer timer = new Timer();
    private readonly Queue<KeyValuePair<string, Action<Form>>> answers = new Queue<KeyValuePair<string, Action<Form>>>();
    private readonly List<Form> seen = new List<Form>();
    public readonly List<string> Messages = new List<string>();

    public Dialogs Answer(string formtype, Action<Form> action)
    {
        answers.Enqueue(new KeyValuePair<string, Action<Form>>(formtype, action));
        return this;
    }

    public Dialogs()
    {
        // The timer checks the open forms every 100 ms, so a dialog waits at most about that long
        // to be answered.
        timer.Interval = 100;
        timer.Tick += delegate
        {
            // OpenForms is copied first because closing or opening a form while it is being
            // enumerated would change the collection under the loop.
            foreach (Form f in new List<Form>(Application.OpenForms.Count > 0 ? EachOpenForm() : new Form[0]))
            {
                // A form already handled is skipped. Its queued action may not have run by the
                // next tick.
                if (!f.Visible || seen.Contains(f)) continue;
                string type = f.GetType().Name;
                // Answers are used strictly in the order added. A form of another type is left
                // open until the answer at the head of the queue matches it.
                if (answers.Count > 0 && answers.Peek().Key == type)
                {
                    seen.Add(f);
                    Action<Form> act = answers.Dequeue().Value;
                    // BeginInvoke runs the action after the tick returns, inside the dialog's own
                    // message loop, not nested in the timer handler.
                    f.BeginInvoke((MethodInvoker)delegate { act(f); });
                }
                else if (type == "MessageBoxForm")
                {
                    seen.Add(f);
                    // The text is read from the private field msgbox_text by reflection. Renaming
                    // that field makes GetField return null here.
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.BeginInvoke((MethodInvoker)delegate { f.Close(); });
                }
            }
        };
        timer.Start();
    }

    private IEnumerable<Form> EachOpenForm()
    {
        foreach (Form f in Application.OpenForms) yield return f;
    }

    public static Control Find(Control parent, string name)
    {
        // This searches all descendants and throws when no control has that name.
        return parent.Controls.Find(name, true)[0];
    }

    public static void Click(Control parent, string name)
    {
        ((Button)Find(parent, name)).PerformClick();
    }

    public void Dispose()
    {
        timer.Stop();
        timer.Dispose();
    }

    /// <summary>
    /// a new installation: an empty working folder, whose Tools.datapath() gets the shipped defaults
    /// </summary>
    public static string NewInstallation()
    {
        // Each installation gets its own random folder, so tests do not share data files.
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        // The working folder is set before installing, because the defaults are put where
        // Tools.datapath() points.
        Environment.CurrentDirectory = dir;
        Program.InstallDefaults();
        return dir;
    }

    /// <summary>
    /// the made CMM's files, as FileReplication copies them
    /// </summary>
    public static string MadeCMM()
    {
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../cmm");
    }
}
