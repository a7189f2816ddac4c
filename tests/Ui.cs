using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Norrivex.Tests
{
    /// <summary>
    /// Answers the windows that open while an action runs, as a user would: each new window
    /// (a message box or a form) gets the next answer. Returns what each window said: a message
    /// box its text, a form its type name. A window beyond the answers is closed and reported.
    /// </summary>
    static class Ui
    {
        public static List<string> Run(Action action, params Action<Form>[] answers)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Exception failure = null;
            int next = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !handled.Contains(f));
                if (form == null)
                    return;
                handled.Add(form);
                seen.Add(Describe(form));
                Action<Form> answer = next < answers.Length ? answers[next++] : Dismiss;
                // Posted, so that a window the answer opens is answered in its turn.
                form.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        answer(form);
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? ex;
                        Dismiss(form);
                    }
                }));
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (failure != null)
                throw new Exception("An answer failed", failure);
            return seen;
        }

        public static string Describe(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(form) : form.GetType().Name;
        }

        /// <summary>Presses the message box button that gives this result.</summary>
        public static Action<Form> Press(DialogResult result)
        {
            return form =>
            {
                Button[] buttons = (Button[])form.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                buttons.First(b => b != null && b.Text == result.ToString()).PerformClick();
            };
        }

        public static readonly Action<Form> Ok = Press(DialogResult.OK);

        public static void Dismiss(Form form)
        {
            if (form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) != null)
                form.DialogResult = DialogResult.Cancel;
            form.Close();
        }

        /// <summary>The control of a form or window by its name, at any depth.</summary>
        public static T Find<T>(Control owner, string name) where T : Control
        {
            return (T)owner.Controls.Find(name, true).Single();
        }

        /// <summary>Types into a box as a user would: focus, then the text.</summary>
        public static void Type(Control owner, string name, string text)
        {
            TextBox box = Find<TextBox>(owner, name);
            box.Focus();
            box.Text = text;
        }

        public static void Choose(Control owner, string name, object item)
        {
            Find<ComboBox>(owner, name).SelectedItem = item;
        }

        /// <summary>Lets the window work until the condition holds, as a user waits.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            if (!condition())
                throw new TimeoutException();
        }

        public static void Click(Control owner, string name)
        {
            Find<Button>(owner, name).PerformClick();
        }
    }
}
