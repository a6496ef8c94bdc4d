/*
 * Lets the tests reach inside the forms. Get and Set read and write private fields, and Click
 * calls a private handler as if its button were pressed. Capture collects console output, and
 * InDialog works with a modal settings dialog from a timer and then closes it. TempFolder makes a
 * unique folder, and WritePly writes ascii PLY files. The assembly attribute turns off parallel
 * test runs, because Capture swaps the process-wide Console.Out and several tests change the
 * working directory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Pelvenex.Controls;
using Pelvenex.Math;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Reaches the forms' private fields and handlers, captures Logger's lines, and gives each
    /// test a temporary folder.
    /// </summary>
    static class TestUtil
    {
        /// <summary>
        /// Matches only private instance members declared on the form's own class. A missing name
        /// makes GetField or GetMethod return null, and the next call then throws
        /// NullReferenceException.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, Private).GetValue(form);
        }

        public static void Set(object form, string field, object value)
        {
            form.GetType().GetField(field, Private).SetValue(form, value);
        }

        public static void Click(object form, string handler)
        {
            // Handlers get a null sender and EventArgs.Empty, so they must not use either. An
            // exception inside a handler arrives wrapped in TargetInvocationException.
            form.GetType().GetMethod(handler, Private).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Runs action and returns what it wrote to standard output.
        /// </summary>
        public static string Capture(Action action)
        {
            // The old writer is restored in finally even when action throws, so later output is
            // not swallowed.
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
            }
            return sw.ToString();
        }

        /// <summary>
        /// Clicks a handler that shows a FormSettingEditor as a modal dialog; use runs on the
        /// open dialog, which is then closed.
        /// </summary>
        public static void InDialog(object form, string handler, Action<FormSettingEditor> use)
        {
            // A WinForms Timer ticks on the UI thread. Click blocks in ShowDialog, whose modal
            // loop keeps ticks running, so the tick finds the open editor, runs use on it and
            // closes it, letting Click return.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        FormSettingEditor editor = f as FormSettingEditor;
                        if (editor == null) continue;
                        // The timer stops before use runs so that a later tick cannot act on the
                        // same dialog twice.
                        timer.Stop();
                        use(editor);
                        editor.Close();
                        return;
                    }
                };
                timer.Start();
                Click(form, handler);
            }
        }

        public static string TempFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call gets a new folder.
            // The folder is not deleted afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "pelvenex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    
        /// <summary>
        /// An ascii PLY of the points, with normals when given.
        /// </summary>
        public static string WritePly(string dir, string name, List<Vector3d> points, List<Vector3d> normals)
        {
            StringBuilder sb = new StringBuilder();
            // An empty face element and its list property are written too, so the file has a
            // vertex element and a face element.
            sb.Append("ply\nformat ascii 1.0\ncomment made by a test\nelement vertex " + points.Count + "\n");
            sb.Append("property float x\nproperty float y\nproperty float z\n");
            if (normals != null) sb.Append("property float nx\nproperty float ny\nproperty float nz\n");
            sb.Append("element face 0\nproperty list uchar int vertex_indices\nend_header\n");
            for (int i = 0; i < points.Count; i++)
            {
                Vector3d p = points[i];
                // InvariantCulture keeps '.' as the decimal mark whatever the machine's culture.
                sb.Append(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", p.X, p.Y, p.Z));
                // When normals are given, the list must be at least as long as points, because it
                // is indexed in step with them.
                if (normals != null)
                    sb.Append(string.Format(CultureInfo.InvariantCulture, " {0} {1} {2}", normals[i].X, normals[i].Y, normals[i].Z));
                sb.Append("\n");
            }
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, sb.ToString());
            return path;
        }
    }
}
