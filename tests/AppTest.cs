using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;


namespace FileConverter.Tests
{
    /// <summary>
    /// Base of the tests: a fresh registry and a temporary source and destination folder for each
    /// test, the main window as the program builds it, reflection on private members, and modal
    /// dialogs answered from a Windows Forms timer.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected const string KeyPath = @"Software\BrimerelFisher\Foundation";
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "fc-test-" + Guid.NewGuid().ToString("N"));
        protected readonly string Source;
        protected readonly string Destination;

        protected AppTest()
        {
            ClearRegistry();
            Source = Directory.CreateDirectory(Path.Combine(Root, "src")).FullName;
            Destination = Directory.CreateDirectory(Path.Combine(Root, "dest")).FullName;
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
                form.Dispose();
            }
            ClearRegistry();
            Directory.Delete(Root, true);
        }

        private static void ClearRegistry()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\BrimerelFisher", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\BrimerelFisher", false);
        }

        /// <summary>Sets a current-user value below the Foundation key (null names the key itself).</summary>
        protected static void SetUserValue(string subKey, string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subKey == null ? KeyPath : KeyPath + @"\" + subKey))
            {
                key.SetValue(name, value);
            }
        }

        protected static object GetUserValue(string subKey, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subKey == null ? KeyPath : KeyPath + @"\" + subKey))
            {
                return key.GetValue(name);
            }
        }

        protected string WriteFile(string folder, string name, int bytes)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, new byte[bytes]);
            return path;
        }

        /// <summary>Saves a folder history and its last folder (the first) as the program does at close.</summary>
        protected static void SaveHistory(string prefix, params string[] folders)
        {
            for (int slot = 0; slot < 25; slot++)
            {
                SetUserValue("AppSettings", prefix + slot, slot < folders.Length ? folders[slot] : "");
            }
            SetUserValue("AppSettings", prefix + "Last", folders[0]);
        }

        /// <summary>The main window as Program.Main shows it, with Source and Destination as the saved folders.</summary>
        protected FileConverter OpenMainWindow()
        {
            SaveHistory("SPath", Source);
            SaveHistory("DPath", Destination);
            var form = new FileConverter();
            form.Show();
            Application.DoEvents();
            return form;
        }

        protected static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (field != null)
            {
                return (T)field.GetValue(target);
            }
            return (T)type.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target, null);
        }

        protected static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target as Type != null
                ? ((Type)target).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                : target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return method.Invoke(target as Type != null ? null : target, args);
            }
            catch (TargetInvocationException exception)
            {
                throw exception.InnerException;
            }
        }

        /// <summary>Clicks a button through its handler, as a click does.</summary>
        protected static void Click(Form form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the action; each message box that it opens is closed, each other modal dialog is
        /// handed to answer on every tick and closed when that returns false. Returns the text of
        /// each message box and the title of each dialog.
        /// </summary>
        protected static List<string> WithDialogs(Action action, Func<Form, bool> answer = null)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (handled.Add(dialog))
                    {
                        seen.Add(text != null ? (string)text.GetValue(dialog) : dialog.Text);
                    }
                    if (text != null || answer == null || !answer(dialog))
                    {
                        dialog.Close();
                    }
                }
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
            return seen;
        }
    }
}
