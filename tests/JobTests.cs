/*
 * Drives the whole form end to end through Ui: it opens the form, fills the three path boxes,
 * clicks Start, Browse and Exit, and checks both the message boxes and the CSV plan that gets
 * written. Start must put a CheckValue line above the plan holding the MD5 of everything after it,
 * followed by fixed steps that frame the steps taken from the log. An empty log path must stop the
 * run before any file appears.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace pDOTTestPlanGenerator.Tests
{
    public class JobTests
    {
        [Fact]
        public void OpenTheWindow()
        {
            using (pDOTTestPlanGenerator form = Ui.Open())
            {
                Assert.Equal("pDOTTestPlanGenerator V1.0.0.0", form.Text);
            }
        }

        [Fact]
        public void StartWritesThePlan()
        {
            string dir = Ui.NewFolder();
            string sample = Path.Combine(dir, "sample.txt");
            File.WriteAllLines(sample, new[] { "run=1", "SoftwareVersion=1.2.3", "DateTime=2026-12-01 08:00:00",
                "v_white.PassFailCriteria=u;70;100/dy;0;5", "v_white.u=85", "v_white.dY=2", "PassFailOverall=PASS" });
            // A folder name with a space and an accented letter shows that the log path reaches
            // the first step unchanged.
            string logPath = Path.Combine(dir, "logs é");
            using (pDOTTestPlanGenerator form = Ui.Open())
            {
                string[] box = Ui.Start(form, sample, logPath, dir);
                Assert.Equal("Kazam pDot Test Plan File : pDOTKazamTestPlan.csv is generated in " + dir, box[1]);
            }

            string text = File.ReadAllText(Path.Combine(dir, Ui.PlanFileName));
            string body = text.Substring(text.IndexOf('\n') + 1);
            // The hash covers the UTF-8 bytes of the text after the first newline, written as
            // lowercase hex, and the StartsWith also requires that first line to end in a bare
            // '\n'.
            string md5 = string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(body)).Select(b => b.ToString("x2")));
            Assert.StartsWith("CheckValue," + md5 + "\n", text);
            string[] lines = body.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("Index,Enable,PREREQ,Test Name,Test Vi Name,LSL,USL,", lines[0]);
            // The "run" line and the PassFailCriteria line become steps too, and "v_white.u" is
            // renamed to "v_white.Uniformity".
            Assert.Equal(new[] { "pDOTStart", "pDOTWaitForRunDone", "pDOTInitContext", "pDOTPrintSN", "pDOTSequenceFile",
                "pDOTSoftwareVersion", "pDOTStartTime", "pDOTResultAll", "run", "v_white.PassFailCriteria", "v_white.Uniformity",
                "v_white.dY", "pDOTPassFailOverall", "pDOTSetRouteCheck", "pDOTEnd" }, lines.Skip(1).Select(l => l.Split(',')[3]));
            Assert.Contains(",Function=Start|LOGPATH=" + logPath + ",", lines[1]);
            // LSL 70 and USL 100 come from "u;70;100" in the criteria, and column 8 holds the item
            // name in lower case.
            Assert.StartsWith("1,1,,v_white.Uniformity,,70,100,,v_white.uniformity,", lines[11]);
            Assert.StartsWith("1,1,,v_white.dY,,0,5,,v_white.dy,", lines[12]);
        }

        [Fact]
        public void StartWithTheLogPathEmpty()
        {
            string dir = Ui.NewFolder();
            using (pDOTTestPlanGenerator form = Ui.Open())
            {
                string[] box = Ui.Start(form, Path.Combine(dir, "sample.txt"), "", dir);
                // The log-path message is shown even though sample.txt was never written.
                Assert.Equal(new[] { "Error", "Please select or input the directory of Kazam LOG path!!!" }, box);
            }
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void BrowseFillsEachBox()
        {
            string sample = Path.Combine(Ui.NewFolder(), "sample.txt");
            File.WriteAllText(sample, "run=1");
            using (pDOTTestPlanGenerator form = Ui.Open())
            {
                Ui.Click(form, "pDotLogExample", dialog =>
                {
                    // The file dialog's name box is the ComboBox that is still empty; typing the
                    // path there and pressing Open hands it back.
                    FindAll(dialog).OfType<ComboBox>().First(c => c.Text == "").Text = sample;
                    FindAll(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                });
                Assert.Equal(sample, Ui.Get<TextBox>(form, "pDotKazamLogExample").Text);

                // The folder dialog lists the home folder as "Personal", under "Desktop".
                string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // One answer serves both folder buttons, because each of them opens a folder
                // dialog with the same tree.
                Action<Form> pickHome = dialog =>
                {
                    TreeView tree = FindAll(dialog).OfType<TreeView>().First();
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Personal");
                    dialog.AcceptButton.PerformClick();
                };
                Ui.Click(form, "pDotlogPath", pickHome);
                Assert.Equal(home, Ui.Get<TextBox>(form, "pDotLogPathName").Text);
                Ui.Click(form, "pDotDestPath", pickHome);
                Assert.Equal(home, Ui.Get<TextBox>(form, "pDotDestPathName").Text);
            }
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            pDOTTestPlanGenerator form = Ui.Open();
            Ui.Click(form, "pDotExit", null);
            // DoEvents lets the pending close finish before the form's visibility and OpenForms
            // are checked.
            Application.DoEvents();
            Assert.False(form.Visible);
            Assert.DoesNotContain(form, Application.OpenForms.Cast<Form>());
        }

        /// <summary>
        /// Lists every descendant depth-first, each parent before its children, and leaves out the
        /// starting control.
        /// </summary>
        static Control[] FindAll(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(FindAll(c))).ToArray();
        }
    }
}
