/*
 * Runs Start once on a crafted log and checks how its lines become plan rows: limits from
 * PassFailCriteria, merged min and max lines, renamed labels, colorgamut extras, cleaned and
 * numbered names, and the optional header steps. Further runs check the fallbacks, the error boxes
 * and that a rerun matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace pDOTTestPlanGenerator.Tests
{
    // The rules that Start follows from the sample log to the steps of the plan.
    public class StartRuleTests
    {
        /// <summary>
        /// Shared by every fact, so a single Start run serves them all; colorgamut's four numbers
        /// form two limit pairs.
        /// </summary>
        static readonly List<string[]> Plan = Ui.Plan(
            "x.PassFailCriteria=u;70;100/dy;3;0/L;100;400/colorgamut;0.1;0.2;0.3;0.4",
            "x.Lv=250", "x.dy=2", "x.colorgamut1=PASS", "x.colorgamut2=PASS",
            "x.Metric1.min=0.5", "x.Metric1.max=0.9", "x.z.max=9", "x.z.min=1", "x.z=5",
            "x.Metric1.Name=Mura", "x.Metric1.Version=2", "x.Metric1.Result=0.7",
            "x.u (%)=88", "x.L max (cd/m^2)=99.1", "y.PassFailCriteria=L;80;90", "y.L (cd/m^2)=85",
            "x.uAvg=0.2", "x.uAvg1=0.19", "x.vAvg1=0.45",
            "x.a(b)/c'd*=1", "x.dup=1", "x.dup=2", "x.dup=3",
            "SoftwareVersion=3.2", "TrueTestVersion=9.9", "DateTime=2026-12-01 10:00", "TestTime=42.5", "PassFailOverall=PASS");
        static readonly string[] Names = Plan.Select(r => r[3]).ToArray();

        [Fact]
        public void PassFailCriteriaGiveTheLimits()
        {
            Assert.Equal(new[] { "70", "100" }, Ui.Limits(Plan, "x.Uniformity"));
            // "dy;3;0" gives an empty USL, so an upper limit of 0 is left blank.
            Assert.Equal(new[] { "3", "" }, Ui.Limits(Plan, "x.dy"));
            Assert.Equal(new[] { "100", "400" }, Ui.Limits(Plan, "x.Luminance"));
            Assert.Equal(new[] { "80", "90" }, Ui.Limits(Plan, "y.Luminance"));
            Assert.Equal(new[] { "0.1", "0.2" }, Ui.Limits(Plan, "x.colorgamut1"));
            Assert.Equal(new[] { "0.3", "0.4" }, Ui.Limits(Plan, "x.colorgamut2"));
        }

        [Fact]
        public void MinAndMaxLinesMergeAndMetricsFindThem()
        {
            // x.z.max comes before x.z.min in the log, yet both land on the one x.z step.
            Assert.Equal(new[] { "1", "9" }, Ui.Limits(Plan, "x.z"));
            // Metric1.Name renames the metric to Mura, and its min and max go to the Result step
            // only.
            Assert.Equal(new[] { "", "" }, Ui.Limits(Plan, "x.Mura.Version"));
            Assert.Equal(new[] { "0.5", "0.9" }, Ui.Limits(Plan, "x.Mura.Result"));
        }

        [Fact]
        public void SpecialLabelsMap()
        {
            Assert.Contains("x.Uniformity", Names);
            // "x.L max (cd/m^2)" maps to x.Max_Luminance instead of being cleaned into a plain
            // name.
            Assert.Contains("x.Max_Luminance", Names);
            Assert.DoesNotContain("x.L_max_cdm^2", Names);
        }

        [Fact]
        public void ColorgamutLimitsAddTheirSteps()
        {
            // The colorgamut step sits right before x.uAvg with both limits PASS, and uAvg1 and
            // vAvg1 each gain Lowerlimit and Upperlimit steps ahead of their own.
            int uAvg = Array.IndexOf(Names, "x.uAvg");
            Assert.Equal("x.colorgamut", Names[uAvg - 1]);
            Assert.Equal(new[] { "PASS", "PASS" }, Ui.Limits(Plan, "x.colorgamut"));
            Assert.Equal(new[] { "x.uAvg1.Lowerlimit", "x.uAvg1.Upperlimit", "x.uAvg1", "x.vAvg1.Lowerlimit", "x.vAvg1.Upperlimit", "x.vAvg1" },
                Names.Skip(uAvg + 1).Take(6));
        }

        [Fact]
        public void StepNamesAreCleanedAndRepeatsNumbered()
        {
            // Parentheses, slash, apostrophe and asterisk are dropped from "x.a(b)/c'd*".
            Assert.Contains("x.abcd", Names);
            // The second and third "x.dup" become "x.dup_1" and "x.dup_2".
            Assert.Equal(new[] { "x.dup", "x.dup_1", "x.dup_2" }, Names.Where(n => n.StartsWith("x.dup")));
        }

        [Fact]
        public void OptionalStepsFollowTheLog()
        {
            Assert.Equal("Function=Result|item=SoftwareVersion", Param(Plan, "pDOTSoftwareVersion"));
            Assert.Equal("Function=Result|item=DateTime", Param(Plan, "pDOTStartTime"));
            Assert.Equal("Function=Result|item=TestTime", Param(Plan, "pDOTCycleTime"));
            Assert.Equal("Function=Result|item=PassFailOverall", Param(Plan, "pDOTPassFailOverall"));

            List<string[]> fallbacks = Ui.Plan("run=1", "TrueTestVersion=9.9", "TestTime=10:00:00");
            // Without SoftwareVersion the step reads TrueTestVersion, and without DateTime the
            // start time reads TestTime; no cycle-time or overall step is added.
            Assert.Equal("Function=Result|item=TrueTestVersion", Param(fallbacks, "pDOTSoftwareVersion"));
            Assert.Equal("Function=Result|item=TestTime", Param(fallbacks, "pDOTStartTime"));
            Assert.Null(Param(fallbacks, "pDOTCycleTime"));
            Assert.Null(Param(fallbacks, "pDOTPassFailOverall"));
        }

        [Fact]
        public void ErrorPathsWriteNothingAndAgainGivesTheSamePlan()
        {
            string dir = Ui.NewFolder();
            string sample = Path.Combine(dir, "sample.txt");
            string plan = Path.Combine(dir, Ui.PlanFileName);
            using (pDOTTestPlanGenerator form = Ui.Open())
            {
                Assert.Equal(new[] { "Error", "Please select the directory that save the destination file!!!" }, Ui.Start(form, sample, dir, ""));
                // The destination check is reported first, and with both paths set the missing
                // sample still gives an Error box.
                Assert.Equal("Error", Ui.Start(form, sample, dir, dir)[0]);
                Assert.False(File.Exists(plan));

                File.WriteAllLines(sample, new[] { "run=1", "x.z.min=1" });
                Ui.Start(form, sample, dir, dir);
                string first = File.ReadAllText(plan);
                Ui.Start(form, sample, dir, dir);
                Assert.Equal(first, File.ReadAllText(plan));
            }
        }

        /// <summary>
        /// Column 13 is the input parameter; the result is null when the plan has no such step.
        /// </summary>
        static string Param(List<string[]> plan, string testName)
        {
            return Ui.Step(plan, testName)?[13];
        }
    }
}
