/*
 * Sets up the test environment, reaches private members by reflection, and answers modal dialogs
 * so that event handlers can be driven from test code. The first use of TestEnv creates a per-run
 * temporary folder and points two configuration environment variables into it. Code that reads
 * those variables before TestEnv is touched sees the machine's own values. Dialogs polls the open
 * forms on a WinForms timer, which ticks while a modal dialog runs its message loop, and closes
 * each dialog by setting its DialogResult. Tool combines these pieces: it queues the open-QKB
 * answer, shows the main form, and pumps messages until the project field is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FendeVel.Platform;
using Timer = System.Windows.Forms.Timer;

namespace FendeVel.ParseTool.Tests
{
    /// <summary>Settings of this test run go to a temporary folder; a QKB with locales is made per test.</summary>
    internal static class TestEnv
    {
        /// <summary>
        /// The folder name is a GUID in "N" format, 32 hex digits with no dashes, so separate runs
        /// never share a folder.
        /// </summary>
        public static readonly string Root;

        /// <summary>
        /// Runs once, just before the first access to any TestEnv member.
        /// </summary>
        static TestEnv()
        {
            Root = Path.Combine(Path.GetTempPath(), "parsetool-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            // Both variables are process-wide, so every test in the process shares this config
            // folder and settings file.
            Environment.SetEnvironmentVariable("FENDEVEL_CONFIG_DIR", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("DFEXPORTS_INI", Path.Combine(Root, "settings.ini"));
        }

        /// <summary>A QKB folder with the locales ENUSA and FRFRA.</summary>
        public static string NewQkb()
        {
            // The folder name takes the first 8 hex digits of a new GUID, for example
            // "qkb3f2a9c1d", so each test gets its own QKB under Root.
            string qkb = Path.Combine(Root, "qkb" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(qkb, "locale"));
            // Two locales are written so that a test can start on either one; each file holds a
            // single description line.
            File.WriteAllText(Path.Combine(qkb, "locale", "ENUSA.loc.qkb"), "description=English (United States)\n");
            File.WriteAllText(Path.Combine(qkb, "locale", "FRFRA.loc.qkb"), "description=French (France)\n");
            return qkb;
        }

        public static string NewFile(string name, string text)
        {
            // The 8-hex-digit prefix comes first and the given name is appended, so
            // NewFile(".txt", ...) gives a name such as "3f2a9c1d.txt" and the name works as a
            // suffix.
            string path = Path.Combine(Root, Guid.NewGuid().ToString("N").Substring(0, 8) + name);
            File.WriteAllText(path, text);
            return path;
        }
    }

    /// <summary>Reads and calls the private members the form's handlers work through.</summary>
    internal static class Priv
    {
        /// <summary>
        /// GetMethods and GetField with these flags do not return private members declared on base
        /// types, so each helper below walks the BaseType chain itself.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The first method found, on the most derived type first, whose name and parameter count
        /// match is invoked; overloads with the same count are not told apart. A Type passed as
        /// target means a static call with a null instance, and MissingMethodException is thrown
        /// when nothing matches.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            Type t = target as Type ?? target.GetType();
            for (; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(All))
                {
                    if (m.Name == name && m.GetParameters().Length == args.Length)
                    {
                        // The reflection wrapper is removed so that the test sees the handler's
                        // own exception, such as an assertion failure.
                        try { return m.Invoke(target is Type ? null : target, args); }
                        catch (TargetInvocationException e) { throw e.InnerException; }
                    }
                }
            }
            throw new MissingMethodException(name);
        }

        /// <summary>
        /// Calls the named handler the way an event would, with the target itself as sender and
        /// EventArgs.Empty.
        /// </summary>
        public static void Click(object target, string handler)
        {
            Call(target, handler, target, EventArgs.Empty);
        }

        /// <summary>
        /// At each level of the hierarchy a field is tried before a property. The cast unboxes
        /// value types, so Get&lt;int&gt; needs a field that really is an int.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null)
                    return (T)f.GetValue(target);
                PropertyInfo p = t.GetProperty(name, All);
                if (p != null)
                    return (T)p.GetValue(target, null);
            }
            throw new MissingMemberException(name);
        }

        /// <summary>
        /// Only fields are searched here, never properties.
        /// </summary>
        public static void Set(object target, string name, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new MissingMemberException(name);
        }
    }

    /// <summary>
    /// Answers the modal dialogs the program opens while a test runs: each expected dialog type gets its
    /// action (which sets its DialogResult); message boxes are answered with the queued answer, or OK, and
    /// their texts are kept; anything else is cancelled and noted.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// A WinForms timer ticks on the UI thread, and only while messages are pumped, for example
        /// inside a ShowDialog loop. That is how OnTick runs while the test's call is blocked in a
        /// dialog.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 20 };
        /// <summary>
        /// A list is used rather than a dictionary so that the same dialog type can be expected
        /// several times. Entries are matched in the order they were added, and each one is used
        /// once.
        /// </summary>
        private readonly List<KeyValuePair<Type, Action<Form>>> expected = new List<KeyValuePair<Type, Action<Form>>>();
        /// <summary>
        /// One answer is taken per message box, in the order the boxes appear; when the queue is
        /// empty the answer is OK.
        /// </summary>
        private readonly Queue<DialogResult> answers = new Queue<DialogResult>();
        /// <summary>
        /// A dialog still visible on a later tick is recorded here, so it is never answered twice.
        /// </summary>
        private readonly HashSet<Form> handled = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Unexpected = new List<string>();
        /// <summary>
        /// Only the first exception from an action is kept; Dispose rethrows it.
        /// </summary>
        public Exception Failure;

        /// <summary>
        /// The timer starts at construction, so dialogs opened by any call made after that are
        /// handled.
        /// </summary>
        public Dialogs()
        {
            timer.Tick += OnTick;
            timer.Start();
        }

        /// <summary>
        /// The form is matched with IsInstanceOfType, so a subclass of T also matches; the method
        /// returns this so that calls can be chained.
        /// </summary>
        public Dialogs Expect<T>(Action<T> act) where T : Form
        {
            expected.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => act((T)f)));
            return this;
        }

        public Dialogs Answer(DialogResult answer)
        {
            answers.Enqueue(answer);
            return this;
        }

        private void OnTick(object sender, EventArgs e)
        {
            // OpenForms is copied first because actions open and close forms, which changes the
            // collection during the loop.
            foreach (Form f in new List<Form>(EnumerateForms()))
            {
                // Non-modal forms such as the main form are skipped, and so is a modal form that
                // ShowDialog has not yet made visible.
                if (!f.Modal || handled.Contains(f) || !f.Visible)
                    continue;
                handled.Add(f);
                try
                {
                    // Forms whose type name is MessageBoxForm are treated as message boxes.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add(MessageText(f));
                        // Setting DialogResult on a modal form closes it, and ShowDialog returns
                        // that value to the program.
                        f.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                        continue;
                    }
                    // The entry is removed once used, so a second dialog of the same type needs a
                    // second Expect.
                    int i = expected.FindIndex(kv => kv.Key.IsInstanceOfType(f));
                    if (i < 0)
                    {
                        // Recorded as "TypeName: caption" and cancelled, so the program's call
                        // returns instead of waiting forever.
                        Unexpected.Add(f.GetType().Name + ": " + f.Text);
                        f.DialogResult = DialogResult.Cancel;
                        continue;
                    }
                    Action<Form> act = expected[i].Value;
                    expected.RemoveAt(i);
                    // The action may open a dialog in turn; another timer answers that one.
                    using (Timer nested = new Timer { Interval = 20 })
                    {
                        nested.Tick += OnTick;
                        nested.Start();
                        act(f);
                        nested.Stop();
                    }
                    // If the action left the dialog open with no result, OK is set so that
                    // ShowDialog still returns.
                    if (f.Visible && f.DialogResult == DialogResult.None)
                        f.DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    if (Failure == null)
                        Failure = ex;
                    // The dialog is cancelled anyway so that the program continues and the test
                    // reaches Dispose, where the failure is raised.
                    f.DialogResult = DialogResult.Cancel;
                }
            }
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            // OpenForms is a non-generic FormCollection; yielding each item gives a typed
            // sequence.
            foreach (Form f in Application.OpenForms)
                yield return f;
        }

        /// <summary>
        /// Returns the first non-empty instance string field, in the order reflection lists them,
        /// whose name contains "text" in any case and which differs from the caption. If there is
        /// none, the caption is returned.
        /// </summary>
        private static string MessageText(Form box)
        {
            foreach (FieldInfo fi in box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (fi.FieldType == typeof(string) && fi.Name.IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    string s = (string)fi.GetValue(box);
                    if (!string.IsNullOrEmpty(s) && s != box.Text)
                        return s;
                }
            }
            return box.Text;
        }

        /// <summary>
        /// The timer is stopped before any failure is raised. Inside a using block, an exception
        /// thrown here replaces any exception the block already threw.
        /// </summary>
        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            if (Failure != null)
                throw new Exception("A dialog action failed; messages: " + string.Join(" / ", Messages.ToArray()) + "; unexpected: " + string.Join(" / ", Unexpected.ToArray()), Failure);
        }

        /// <summary>Lets pending window messages and timers run until done() holds (or the time is up).</summary>
        public static void Pump(Func<bool> done, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>The main form with its engine helper, set up as Program.Main does after the licence check,
    /// shown, and started on a QKB and locale through the open-QKB dialog.</summary>
    internal sealed class Tool : IDisposable
    {
        public readonly ParseToolForm Form;
        public readonly BlueFusionEdit Bf;
        public readonly string Qkb;
        public readonly Dialogs Dlg = new Dialogs();

        /// <summary>
        /// The open-QKB expectation is queued before Show so that it is already in place when that
        /// dialog appears. Pump then waits until parseProj is set.
        /// </summary>
        public Tool(string locale = "ENUSA", string qkb = null)
        {
            Qkb = qkb ?? TestEnv.NewQkb();
            Form = new ParseToolForm();
            Bf = new BlueFusionEdit();
            Form.BlueFusion = Bf;
            Dlg.Expect<FendeVel.Controls.Forms.OpenQKBForm>(d => AnswerOpenQkb(d, Qkb, locale));
            Form.Show();
            Dialogs.Pump(() => Project != null);
        }

        public static void AnswerOpenQkb(FendeVel.Controls.Forms.OpenQKBForm d, string path, string locales)
        {
            // The dialog's private fields are set directly, without using its controls; locales is
            // a code such as "ENUSA".
            Priv.Set(d, "openpath", path);
            Priv.Set(d, "openlocales", locales);
            d.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Read through reflection on every access; it stays null until the open-QKB step has
        /// started a project.
        /// </summary>
        public ParseProject Project { get { return Priv.Get<ParseProject>(Form, "parseProj"); } }

        public T Field<T>(string name) { return Priv.Get<T>(Form, name); }

        public void Click(string handler) { Priv.Click(Form, handler); }

        public void Dispose()
        {
            // Close without saving.
            Dlg.Answer(DialogResult.Yes);
            // Dlg is disposed last, so its timer is still answering while the form closes, and any
            // failure surfaces only after the form is gone.
            Form.Close();
            Form.Dispose();
            Dlg.Dispose();
        }
    }
}
