using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// WinForms on parallel threads crashes the test host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pDOTTestPlanGenerator.Tests
{
    // Drives the form as a user would: fills its boxes, clicks its buttons, and answers the
    // message boxes and dialogs that Mono shows as forms.
    static class Ui
    {
        public const string PlanFileName = "pDOTKazamTestPlan.csv";

        public static pDOTTestPlanGenerator Open()
        {
            pDOTTestPlanGenerator form = new pDOTTestPlanGenerator();
            form.Show();
            return form;
        }

        public static T Get<T>(Form form, string name)
        {
            return (T)typeof(pDOTTestPlanGenerator).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // Clicks the button and hands the modal form it opens to answer, then closes that form if
        // it is still open. Returns its caption and, for a message box, its message (Mono's message
        // box keeps it in msgbox_text).
        public static string[] Click(Form form, string button, Action<Form> answer)
        {
            string[] seen = new string[2];
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Modal);
                if (box != null)
                {
                    timer.Stop();
                    seen[0] = box.Text;
                    FieldInfo message = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    seen[1] = message == null ? null : (string)message.GetValue(box);
                    if (answer != null)
                    {
                        answer(box);
                    }
                    if (box.Visible)
                    {
                        box.Close();
                    }
                }
            };
            timer.Start();
            Get<Button>(form, button).PerformClick();
            timer.Dispose();
            return seen;
        }

        // Types the three paths, clicks Start and closes the box that it shows.
        public static string[] Start(Form form, string sample, string logPath, string dest)
        {
            Get<TextBox>(form, "pDotKazamLogExample").Text = sample;
            Get<TextBox>(form, "pDotLogPathName").Text = logPath;
            Get<TextBox>(form, "pDotDestPathName").Text = dest;
            return Click(form, "pDOTStart", null);
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Writes the sample log, runs Start on it in a new window and returns the plan's steps,
        // each split into its columns.
        public static List<string[]> Plan(params string[] logLines)
        {
            string dir = NewFolder();
            string sample = Path.Combine(dir, "sample.txt");
            File.WriteAllLines(sample, logLines);
            using (pDOTTestPlanGenerator form = Open())
            {
                Start(form, sample, dir, dir);
            }
            return File.ReadAllLines(Path.Combine(dir, PlanFileName)).Skip(2).Select(line => line.Split(',')).ToList();
        }

        // The columns of the step so named, or null when the plan has no such step.
        public static string[] Step(List<string[]> plan, string testName)
        {
            return plan.FirstOrDefault(r => r[3] == testName);
        }

        // The LSL and USL of the step so named, or null when the plan has no such step.
        public static string[] Limits(List<string[]> plan, string testName)
        {
            string[] row = Step(plan, testName);
            return row == null ? null : new[] { row[5], row[6] };
        }
    }
}
