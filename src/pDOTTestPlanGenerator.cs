/*
 * Turns one example log of key=value text lines into a test plan CSV, then puts an MD5 check line
 * at the top of it. pDOTStart_Click drives each run. First parseLimitsFromSourceFile fills
 * mLimitsInfos from criterion, colorgamut and .min/.max lines. Then parseTestItemsFromSourceFile
 * reads the same file again: it stores every pair in mWholeDictRetKeyValues, and renamed items
 * with their looked-up limits in mDictRetKeyValues. The click handler places those items between
 * fixed setup and closing rows in mTestPlanInfos, adding some rows only when a key exists in the
 * whole-log list, after which SaveTestPlanFile and MakeMD5String write the file. Each list is
 * cleared before it is refilled, so a run does not reuse entries from an earlier click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace pDOTTestPlanGenerator
{
    public partial class pDOTTestPlanGenerator : Form
    {
        /// <summary>
        /// Rows of the output plan in file order. The Index column of every row is "1", because
        /// only ResetTestPlanInfo sets it.
        /// </summary>
        List<TestPlanInfo> mTestPlanInfos = new List<TestPlanInfo>();
        /// <summary>
        /// Fixed output name. SaveTestPlanFile joins it to the destination folder with a backslash
        /// and replaces any existing file of that name.
        /// </summary>
        const string mTestPlanFileName = "pDOTKazamTestPlan.csv";
        /// <summary>
        /// Test items built from dotted keys and from the "run" key, renamed and carrying limits.
        /// Each one becomes one plan row between pDOTResultAll and pDOTPassFailOverall.
        /// </summary>
        List<pDotLogInfo> mDictRetKeyValues = new List<pDotLogInfo>();
        /// <summary>
        /// Every key=value pair of the log: the key is trimmed with spaces turned into underscores,
        /// the value is untrimmed and the limits are empty. ItemIsExistInResults searches this list
        /// to decide which optional rows are written.
        /// </summary>
        List<pDotLogInfo> mWholeDictRetKeyValues = new List<pDotLogInfo>();
        /// <summary>
        /// Limits by name. Criterion entries are lower-cased as "testname.criterion", colour gamut
        /// entries end in ".colorgamut" plus a number, and .min/.max entries keep the key's case.
        /// Every lookup compares names case-insensitively.
        /// </summary>
        List<pDotLogInfo> mLimitsInfos = new List<pDotLogInfo>();
        /// <summary>
        /// First field of the line that MakeMD5String puts above the header.
        /// </summary>
        const string mStrCheckVal = "CheckValue";
        /// <summary>
        /// Header of 21 columns. Its order must match the field order in TestPlanStruct2String, or
        /// values land under the wrong heading.
        /// </summary>
        const string mStrHead = "Index,Enable,PREREQ,Test Name,Test Vi Name,LSL,USL,Unit,LimitCheck,Save Result,Property,Dynamic,Casesensitive,Input Parameter,Retry,Next Step CTL,Next Test Name,Goto Counter,ErrorHandle,ErrorCode,Note";
        /// <summary>
        /// Matched as a substring of the lower-cased key, so "W.PassFailCriteria" and
        /// "w.passfailcriteria" both qualify.
        /// </summary>
        const string mLimitsFlag = "passfailcriteria";
        /// <summary>
        /// Used as a label inside a criterion value and as a substring of a key. It is also the
        /// stem of the limit names built for colour gamut pairs.
        /// </summary>
        const string mColorGamut = "colorgamut";
        public pDOTTestPlanGenerator()
        {
            InitializeComponent();
        }

        private void pDOTTestPlanGenerator_Load(object sender, EventArgs e)
        {
            // Replaces the caption set in InitializeComponent with the product name and version
            // from the assembly attributes.
            this.Text = Application.ProductName+" V"+ Application.ProductVersion;
        }

        private void pDotExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Searches linearly with both names trimmed and lower-cased. It returns the first matching
        /// index and copies that entry into loginfo, or returns -1 and leaves loginfo untouched.
        /// Because loginfo is a copy, a caller that changes it must store it back at the returned
        /// index, as the .min and .max branches do.
        /// </summary>
        private int findCurrentLimitItem(string testName, ref pDotLogInfo loginfo)
        {
            try
            {
                for (int i = 0; i < mLimitsInfos.Count; i++)
                {
                    if (mLimitsInfos[i].name.Trim().ToLower() == testName.Trim().ToLower())
                    {
                        loginfo = mLimitsInfos[i];
                        return i;
                    }
                }
                return -1;
            }
            catch(Exception ex)
            {
                throw new Exception("findCurrentLimitItem fail, error:" + ex.Message);
            }
        }

        /// <summary>
        /// testName is used as a regular expression, unanchored and case-insensitive, and its dot
        /// matches any character. So "v_white.colorgamut" returns true when any entry such as
        /// "v_white.colorgamut1" or "v_white.colorgamut2" exists.
        /// </summary>
        private bool IsExistedColorGamutLimit(string testName)
        {
            try
            {
                for (int i = 0; i < mLimitsInfos.Count; i++)
                {
                    if (Regex.IsMatch(mLimitsInfos[i].name.Trim(), testName, RegexOptions.IgnoreCase))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("IsExistedColorGamutLimit fail, error:" + ex.Message);
            }
        }

        /// <summary>
        /// First pass over the example log; it must run before parseTestItemsFromSourceFile, whose
        /// limit lookups read mLimitsInfos. Only lines with an '=' and a '.' in the key count. Each
        /// goes to one of three branches: criterion keys, colorgamut keys, or keys whose last
        /// segment is min or max.
        /// </summary>
        private void parseLimitsFromSourceFile()
        {
            try
            {
                // Emptied first so that limits from a previously chosen file cannot be matched.
                mLimitsInfos.Clear();
                // The path comes straight from the example-log box. An empty or missing path makes
                // this throw, and the message reaches the error box through the catch below.
                StreamReader sr = new StreamReader(pDotKazamLogExample.Text, Encoding.Default);
                string line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    // Splits on every '=', so in "a=b=c" only "b" is read as the value. A line
                    // with no '=' gives one part and is skipped.
                    string[] keyValues = line.Split('=');
                    if (keyValues.Length >= 2)
                    {
                        if (keyValues[0].IndexOf('.') >= 0)
                        {
                            if (keyValues[0].ToLower().Contains(mLimitsFlag))
                            {
                                // Trace: "V_White.PassFailCriteria=l;80;0/u;70;100" gives testName
                                // "v_white" and the sections "l;80;0" and "u;70;100".
                                int pos = keyValues[0].IndexOf('.');
                                string testName = keyValues[0].Substring(0, pos).Trim().ToLower();
                                string[] sections = keyValues[1].Split('/');
                                foreach (string item in sections)
                                {
                                    // One value is created per criterion. pDotLogInfo is a struct,
                                    // so each colorgamut pair adds its own copy.
                                    pDotLogInfo tempLimitsInfo = new pDotLogInfo();
                                    // Each section is label;low;high, or colorgamut followed by
                                    // pairs of bounds.
                                    string[] limits = item.Split(';');
                                    if (limits[0].Trim().ToLower() == mColorGamut)
                                    {
                                        // Pairs are taken at even i, so
                                        // "colorgamut;0.1;0.2;0.3;0.4" yields colorgamut1 =
                                        // 0.1..0.2 and colorgamut2 = 0.3..0.4. An odd trailing
                                        // value is dropped, and bounds are not trimmed.
                                        for (int i = 1; i < limits.Length; i++)
                                        {
                                            if (i % 2 == 0)
                                            {
                                                tempLimitsInfo.name = testName + ".colorgamut"+(i/2).ToString();
                                                tempLimitsInfo.lsl = limits[i - 1];
                                                tempLimitsInfo.usl = limits[i];
                                                mLimitsInfos.Add(tempLimitsInfo);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Label "l" is stored as "lv", so "l;80;0" becomes
                                        // "v_white.lv". FindLowHighLimits relies on this both for
                                        // luminance labels and for plain "lv" keys.
                                        if (limits[0].Trim().ToLower() == "l")
                                        {
                                            tempLimitsInfo.name = testName + ".lv";
                                        }
                                        else
                                        {
                                            tempLimitsInfo.name = testName + "." + limits[0].Trim().ToLower();
                                        }
                                        // Sections with fewer than three parts add nothing.
                                        // "u;70;100" stores 70..100. With equal bounds, as in
                                        // "u;5;5", the entry is added with neither limit set. An
                                        // upper bound of "0", as in "l;80;0", leaves only the
                                        // lower limit 80.
                                        if (limits.Length >= 3)
                                        {
                                            if (limits[1].Trim().ToLower() != limits[2].Trim().ToLower())
                                            {
                                                tempLimitsInfo.lsl = limits[1].Trim();
                                                if (limits[2].Trim() != "0")
                                                {
                                                    tempLimitsInfo.usl = limits[2].Trim();
                                                }                                                
                                            }
                                            mLimitsInfos.Add(tempLimitsInfo);
                                        }
                                    }
                                }
                            }
                            else if (keyValues[0].ToLower().Contains(mColorGamut))
                            {
                                // Handles keys that name colorgamut outside a criterion.
                                // "W.ColorGamut=0.1;0.2;0.3;0.4" is read in pairs at odd i, giving
                                // W.colorgamut0 = 0.1..0.2 and W.colorgamut1 = 0.3..0.4. Numbering
                                // starts at 0 here rather than 1 as in the criterion branch, and
                                // the prefix keeps its case.
                                string[] limits = keyValues[1].Trim().Split(';');
                                string[] parts = keyValues[0].Trim().Split('.');
                                for (int i = 0; i < limits.Length; i++)
                                {
                                    if (i % 2 == 1)
                                    {
                                        pDotLogInfo tempLimitsInfo = new pDotLogInfo();
                                        tempLimitsInfo.name = parts[0] + ".colorgamut" + (i / 2).ToString();
                                        tempLimitsInfo.lsl = limits[i - 1];
                                        tempLimitsInfo.usl = limits[i];
                                        mLimitsInfos.Add(tempLimitsInfo);
                                    }
                                }
                            }
                            else
                            {
                                // Remaining dotted keys, such as "W.Gamma.Min=2.0" and
                                // "W.Gamma.Max=2.4". Only a last segment of min or max is used;
                                // any other tag is ignored.
                                string[] keyitems = keyValues[0].Trim().Split('.');
                                if (keyitems.Length != 0)
                                {
                                    pDotLogInfo tempLimitsInfo = new pDotLogInfo();
                                    string tag = keyitems[keyitems.Length - 1];
                                    if (tag.Trim().ToLower() == "min")
                                    {
                                        pDotLogInfo minInfo = new pDotLogInfo();
                                        // limitName is the key up to its last '.', so both lines
                                        // above map to "W.Gamma".
                                        string limitName = keyValues[0].Substring(0, keyValues[0].LastIndexOf('.')).Trim();
                                        // Whichever of min and max comes first creates the entry
                                        // with the other limit empty. The second fills its own
                                        // limit into that same entry, so "W.Gamma" ends up with
                                        // 2.0..2.4 in either line order.
                                        int pos = findCurrentLimitItem(limitName, ref minInfo);
                                        if (pos == -1)
                                        {                                            
                                            tempLimitsInfo.name = limitName;
                                            tempLimitsInfo.lsl = keyValues[1].Trim();
                                            tempLimitsInfo.usl = "";
                                            mLimitsInfos.Add(tempLimitsInfo);
                                        }
                                        else
                                        {
                                            minInfo.lsl = keyValues[1].Trim();
                                            // Written back because findCurrentLimitItem returned a
                                            // copy; without this line the lower limit would be
                                            // lost.
                                            mLimitsInfos[pos] = minInfo;
                                        }
                                    }
                                    else if (tag.Trim().ToLower() == "max")
                                    {
                                        pDotLogInfo maxInfo = new pDotLogInfo();
                                        string limitName = keyValues[0].Substring(0, keyValues[0].LastIndexOf('.')).Trim();
                                        int pos = findCurrentLimitItem(limitName, ref maxInfo);
                                        if (pos == -1)
                                        {                                            
                                            tempLimitsInfo.name = limitName;
                                            tempLimitsInfo.usl = keyValues[1].Trim();
                                            tempLimitsInfo.lsl = "";
                                            mLimitsInfos.Add(tempLimitsInfo);
                                        }
                                        else
                                        {
                                            maxInfo.usl = keyValues[1].Trim();
                                            // Stored back at the same index, for the same reason
                                            // as in the min case.
                                            mLimitsInfos[pos] = maxInfo;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                // Rethrown with the method name prefixed, so the error box shows a chain such as
                // "parseLimitsFromSourceFile fail, error:findCurrentLimitItem fail, error:...".
                // The original exception type is not kept.
                throw new Exception("parseLimitsFromSourceFile fail, error:"+ex.Message);
            }
            
        }

        /// <summary>
        /// Keys are lower-case measurement labels, since IsSpecialItems lower-cases its input
        /// before the lookup.
        /// </summary>
        static Dictionary<string, string> strSpecialItemsMapping = new Dictionary<string, string>()
        {
            {"l (cd/m^2)","Luminance" },
            {"l min (cd/m^2)","Min_Luminance" },
            {"l max (cd/m^2)","Max_Luminance" },
            {"u (%)","Uniformity" },
            {"dy (%/cm)","dY" },
            {"dl*min (%/cm)","dLmin" },
            {"dl*max (%/cm)","dLmax" },
            {"demax (%/cm)","dEmax" },
            {"dl_1 (%/cm)","dL_1" },
        };

        /// <summary>
        /// Lower-cases src before the dictionary lookup, so "L (cd/m^2)" maps to "Luminance". On a
        /// miss, ret is set to "" and false is returned.
        /// </summary>
        private bool IsSpecialItems(string src, ref string ret)
        {
            try
            {
                if (strSpecialItemsMapping.ContainsKey(src.ToLower()))
                {
                    ret = strSpecialItemsMapping[src.ToLower()];
                    return true;
                }
                else
                {
                    ret = "";
                    return false;
                }
            }
            catch(Exception ex)
            {
                throw new Exception("IsSpecialItems fail, error:" + ex.Message);
            }
        }

        /// <summary>
        /// Resets both limits to "" and then searches mLimitsInfos by a name derived from src, the
        /// trimmed full key. Callers pass only dotted keys, so keyitems[1] exists. The loops do not
        /// stop at a hit, so the last matching entry wins; with no match, both limits stay empty.
        /// </summary>
        private void FindLowHighLimits(string src, ref string lsl, ref string usl)
        {
            try
            {
                lsl = "";
                usl = "";
                string[] keyitems = src.Split('.');
                string specialItem = "";
                if (IsSpecialItems(keyitems[1].Trim(),ref specialItem))
                {
                    // Special labels contain spaces, such as "v_white.l (cd/m^2)". The limit name
                    // is the text before the first space. A criterion "l" is stored as "lv", so
                    // Luminance looks up "v_white.lv".
                    string[] testnames = src.Split(' ');
                    string limitName = specialItem == "Luminance" ? testnames[0] + "v" : testnames[0];
                    foreach (var item in mLimitsInfos)
                    {
                        if (item.name.ToLower() == limitName.ToLower())
                        {
                            lsl = item.lsl;
                            usl = item.usl;
                        }
                    }
                }
                else
                {
                    // A key with "metric" after its first position is looked up by its first two
                    // segments. "W.Metric1.Result" searches "W.Metric1", the name that a
                    // "W.Metric1.Min" or ".Max" line produces. A key that starts with "metric" has
                    // index 0 and is looked up whole.
                    string searchMetricKey = src;
                    if (src.ToLower().IndexOf("metric") > 0)
                    {
                        string[] keyTemps = src.Split('.');
                        searchMetricKey = string.Join(".", keyTemps[0], keyTemps[1]);
                    }
                    // Any other key must match a limit name in full; for example, "W.lv" finds the
                    // "w.lv" entry made from criterion "l".
                    foreach (var item in mLimitsInfos)
                    {
                        if (item.name.ToLower() == searchMetricKey.ToLower())
                        {
                            lsl = item.lsl;
                            usl = item.usl;
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                throw new Exception("FindLowHighLimits fail, error:" + ex.Message); 
            }
        }

        /// <summary>
        /// Second pass over the same file, which stores every pair in mWholeDictRetKeyValues.
        /// Dotted keys and "run" are then classified in order, and the first matching branch
        /// decides the item name and its limits. metricName carries state between lines: a
        /// Metric...Name line sets it for later Version and Result lines. Other branches clear it,
        /// except that the two Avg-digit branches clear it only when colour gamut limits exist. lsl
        /// and usl are shared, but FindLowHighLimits resets them on each call.
        /// </summary>
        private void parseTestItemsFromSourceFile()
        {
            try
            {
                mWholeDictRetKeyValues.Clear();
                mDictRetKeyValues.Clear();
                // Opened with the same encoding as the limits pass, so both passes see the same
                // key text.
                StreamReader sr = new StreamReader(pDotKazamLogExample.Text, Encoding.Default);
                string line = "";
                string metricName = "";
                string lsl = "";
                string usl = "";
                while ((line = sr.ReadLine()) != null)
                {
                    string[] keyValues = line.Split('=');
                    if (keyValues.Length >= 2)
                    {
                        // Key and value are rejoined so that the Avg patterns below can end in
                        // "=", which ties "Avg" to the end of the key. "W.uAvg=0.21" matches
                        // "\\.u.*?Avg=", but "W.uAvg1=0.21" does not.
                        string targetName = keyValues[0].Trim() + "=" + keyValues[1].Trim();
                        pDotLogInfo tempInfo = new pDotLogInfo();
                        tempInfo.name = keyValues[0].Trim().Replace(" ","_");
                        tempInfo.lsl = "";
                        tempInfo.usl = "";
                        tempInfo.result = keyValues[1];
                        mWholeDictRetKeyValues.Add(tempInfo);
                        // Only dotted keys, or a key equal to "run" in any case, become test
                        // items. Other pairs stay only in the whole-log list.
                        if (keyValues[0].IndexOf('.')>=0 || keyValues[0].Trim().ToLower() == "run")
                        {
                            tempInfo = new pDotLogInfo();
                            string[] keyitems = keyValues[0].Trim().Split('.');
                            string specialItem = "";
                            // Only the "run" key reaches this branch, since any key containing '.'
                            // splits into at least two parts.
                            if (keyitems.Length == 1) //pcname=xxxxx
                            {
                                metricName = "";
                                tempInfo.name = keyValues[0].Trim().Replace(" ", "_");
                                tempInfo.lsl = "";
                                tempInfo.usl = "";
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                            else if (IsSpecialItems(keyitems[1].Trim(), ref specialItem)) //v_white.l (cd/m^2)=85.1938
                            {
                                metricName = "";
                                tempInfo.name = keyitems[0] + "." + specialItem;
                                FindLowHighLimits(keyValues[0].Trim(), ref lsl, ref usl);
                                tempInfo.lsl = lsl;
                                tempInfo.usl = usl;
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                            else if (Regex.IsMatch(keyValues[0].Trim(), "Metric.*?Version", RegexOptions.IgnoreCase))
                            {
                                tempInfo.name = Regex.Replace(keyValues[0], "Metric.*?Version", metricName + ".Version", RegexOptions.IgnoreCase).Replace(" ", "_");
                                tempInfo.lsl = "";
                                tempInfo.usl = "";
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                            else if (Regex.IsMatch(keyValues[0].Trim(), "Metric.*?Name", RegexOptions.IgnoreCase))
                            {
                                metricName = keyValues[1].Trim();
                            }
                            else if (Regex.IsMatch(keyValues[0].Trim(), "Metric.*?Result", RegexOptions.IgnoreCase))
                            {
                                tempInfo.name = Regex.Replace(keyValues[0].Trim(), "Metric.*?Result", metricName + ".Result", RegexOptions.IgnoreCase).Replace(" ", "_");
                                FindLowHighLimits(keyValues[0].Trim(), ref lsl, ref usl);
                                tempInfo.lsl = lsl;
                                tempInfo.usl = usl;
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                            else if (Regex.IsMatch(targetName, "\\.u.*?Avg=", RegexOptions.IgnoreCase))
                            {
                                metricName = "";
                                if (IsExistedColorGamutLimit(keyitems[0] + ".colorgamut"))
                                {
                                    tempInfo.name = keyitems[0] + ".colorgamut";
                                    tempInfo.lsl = "PASS";
                                    tempInfo.usl = "PASS";
                                    tempInfo.result = keyValues[1];
                                    mDictRetKeyValues.Add(tempInfo);
                                }
                                tempInfo = new pDotLogInfo();                                
                                tempInfo.name = keyValues[0].Trim().Replace(" ", "_");
                                FindLowHighLimits(keyValues[0].Trim(), ref lsl, ref usl);
                                tempInfo.lsl = lsl;
                                tempInfo.usl = usl;
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                            else if (Regex.IsMatch(targetName, "\\.u.*?Avg\\d", RegexOptions.IgnoreCase) || Regex.IsMatch(targetName, ".xAvg=", RegexOptions.IgnoreCase))
                            {
                                if (IsExistedColorGamutLimit(keyitems[0] + ".colorgamut"))
                                {
                                    metricName = "";
                                    tempInfo.name = keyValues[0].Trim().Replace(" ", "_") + ".Lowerlimit";
                                    tempInfo.lsl = "";
                                    tempInfo.usl = "";
                                    tempInfo.result = keyValues[1];
                                    mDictRetKeyValues.Add(tempInfo);

                                    tempInfo = new pDotLogInfo();
                                    tempInfo.name = keyValues[0].Trim().Replace(" ", "_") + ".Upperlimit";
                                    tempInfo.lsl = "";
                                    tempInfo.usl = "";
                                    tempInfo.result = keyValues[1];
                                    mDictRetKeyValues.Add(tempInfo);
                                }                                
                                tempInfo = new pDotLogInfo();
                                tempInfo.name = keyValues[0].Trim().Replace(" ", "_");
                                FindLowHighLimits(keyValues[0].Trim(), ref lsl, ref usl);
                                tempInfo.lsl = lsl;
                                tempInfo.usl = usl;
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                            else if (Regex.IsMatch(targetName, "\\.v.*?Avg\\d", RegexOptions.IgnoreCase) || Regex.IsMatch(targetName, ".yAvg=", RegexOptions.IgnoreCase))
                            {
                                if (IsExistedColorGamutLimit(keyitems[0] + ".colorgamut"))
                                {
                                    metricName = "";
                                    tempInfo.name = keyValues[0].Trim().Replace(" ", "_") + ".Lowerlimit";
                                    tempInfo.lsl = "";
                                    tempInfo.usl = "";
                                    tempInfo.result = keyValues[1];
                                    mDictRetKeyValues.Add(tempInfo);

                                    tempInfo = new pDotLogInfo();
                                    tempInfo.name = keyValues[0].Trim().Replace(" ", "_") + ".Upperlimit";
                                    tempInfo.lsl = "";
                                    tempInfo.usl = "";
                                    tempInfo.result = keyValues[1];
                                    mDictRetKeyValues.Add(tempInfo);
                                }                                
                                tempInfo = new pDotLogInfo();
                                tempInfo.name = keyValues[0].Trim().Replace(" ", "_");
                                FindLowHighLimits(keyValues[0].Trim(), ref lsl, ref usl);
                                tempInfo.lsl = lsl;
                                tempInfo.usl = usl;
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                            else if(keyitems[1].Trim().ToLower()=="lv")
                            {
                                metricName = "";
                                tempInfo.name = keyitems[0].Trim().Replace(" ", "_")+".Luminance";
                                FindLowHighLimits(keyValues[0].Trim(), ref lsl, ref usl);
                                tempInfo.lsl = lsl;
                                tempInfo.usl = usl;
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                            else if(keyitems[1].Trim().ToLower()=="u")
                            {
                                metricName = "";
                                tempInfo.name = keyitems[0].Trim().Replace(" ", "_") + ".Uniformity";
                                FindLowHighLimits(keyValues[0].Trim(), ref lsl, ref usl);
                                tempInfo.lsl = lsl;
                                tempInfo.usl = usl;
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                            else
                            {
                                metricName = "";
                                tempInfo.name = keyValues[0].Trim().Replace(" ", "_");
                                FindLowHighLimits(keyValues[0].Trim(), ref lsl, ref usl);
                                tempInfo.lsl = lsl;
                                tempInfo.usl = usl;
                                tempInfo.result = keyValues[1];
                                mDictRetKeyValues.Add(tempInfo);
                            }
                        }
                    }
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("parseSourceFile fail, error:"+ex.Message);
            }
        }

        /// <summary>
        /// Searches the whole-log list, not the item list, by exact case-insensitive name, which is
        /// the key with spaces as underscores. The first hit is copied into logInfo. On a miss
        /// logInfo keeps whatever it held, which matters because pDOTStart_Click reuses one
        /// variable for several lookups.
        /// </summary>
        private bool ItemIsExistInResults(string itemName,ref pDotLogInfo logInfo)
        {
            try
            {
                foreach (var item in mWholeDictRetKeyValues)
                {
                    if (itemName.ToLower() == item.name.ToLower())
                    {
                        logInfo = item;
                        return true;
                    }
                }
                return false;
            }
            catch(Exception ex)
            {
                throw new Exception("ItemIsExistInResults fail, error:" + ex.Message);
            }
        }

        /// <summary>
        /// Runs the whole generation, adding rows to mTestPlanInfos in the order they appear in the
        /// file. Only the two folder boxes are checked here; the example-log box is checked only
        /// when the reader opens it. Any exception, including the two prompts below, ends the run
        /// and is shown in a message box titled Error.
        /// </summary>
        private void pDOTStart_Click(object sender, EventArgs e)
        {
            try
            {
                mTestPlanInfos.Clear();
                if (pDotLogPathName.Text.Length == 0)
                {
                    throw new Exception("Please select or input the directory of Kazam LOG path!!!");
                }
                if (pDotDestPathName.Text.Length == 0)
                {
                    throw new Exception("Please select the directory that save the destination file!!!");
                }
                // Limits are parsed first because the item pass looks them up through
                // FindLowHighLimits and IsExistedColorGamutLimit.
                parseLimitsFromSourceFile();
                parseTestItemsFromSourceFile();
                TestPlanInfo tempTestPlanInfo = new TestPlanInfo();                
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTStart";
                tempTestPlanInfo.LSL = "PASS";
                tempTestPlanInfo.USL = "PASS";
                // LOGPATH carries the folder chosen in the log-path box, which this program does
                // not read itself.
                tempTestPlanInfo.InputParameter = string.Format("Function=Start|LOGPATH={0}", pDotLogPathName.Text);
                // A log path with a comma is quoted so it stays one CSV field.
                if (pDotLogPathName.Text.Contains(","))
                {
                    tempTestPlanInfo.InputParameter = "\"" + tempTestPlanInfo.InputParameter + "\"";
                }
                tempTestPlanInfo.SaveResult = "0";
                tempTestPlanInfo.Property = "Once";
                mTestPlanInfos.Add(tempTestPlanInfo);

                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTWaitForRunDone";
                tempTestPlanInfo.LSL = "PASS";
                tempTestPlanInfo.USL = "PASS";
                tempTestPlanInfo.InputParameter = string.Format("Function=WaitForRunDone");
                tempTestPlanInfo.SaveResult = "0";
                tempTestPlanInfo.Property = "Once";
                mTestPlanInfos.Add(tempTestPlanInfo);

                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTInitContext";
                tempTestPlanInfo.LSL = "PASS";
                tempTestPlanInfo.USL = "PASS";
                tempTestPlanInfo.SaveResult = "0";
                tempTestPlanInfo.InputParameter = string.Format("Function=InitContext|Store=SN>Slots_info.SN;Operator>SYS_info.Operator;build>Slots_info.Amazon_HW_Ver;buildConfg>Slots_info.Build_Config");
                mTestPlanInfos.Add(tempTestPlanInfo);

                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                // The only row with "SN" in LimitCheck. It also clears TestViName and keeps
                // SaveResult at "1".
                tempTestPlanInfo.TestName = "pDOTPrintSN";
                tempTestPlanInfo.TestViName = "";
                tempTestPlanInfo.LimitCheck = "SN";
                tempTestPlanInfo.LSL = "";
                tempTestPlanInfo.USL = "";
                tempTestPlanInfo.InputParameter = "";
                tempTestPlanInfo.SaveResult = "1";
                tempTestPlanInfo.Property = "";
                mTestPlanInfos.Add(tempTestPlanInfo);

                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTSequenceFile";
                tempTestPlanInfo.InputParameter = string.Format("Function=Result|item=SequenceFile");
                mTestPlanInfos.Add(tempTestPlanInfo);
                
                // Reused by every ItemIsExistInResults call below. Each condition that reads its
                // result first requires a successful lookup in the same expression.
                pDotLogInfo resultInfo = new pDotLogInfo();

                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTSoftwareVersion";
                // SoftwareVersion is preferred, and TrueTestVersion is used only when it is
                // absent. With neither key, no version row is written.
                if(ItemIsExistInResults("SoftwareVersion",ref resultInfo))
                {
                    tempTestPlanInfo.InputParameter = string.Format("Function=Result|item=SoftwareVersion");
                    mTestPlanInfos.Add(tempTestPlanInfo);
                }
                else if(ItemIsExistInResults("TrueTestVersion",ref resultInfo))
                {
                    tempTestPlanInfo.InputParameter = string.Format("Function=Result|item=TrueTestVersion");
                    mTestPlanInfos.Add(tempTestPlanInfo);
                }

                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTStartTime";
                double timeVal;
                // DateTime is taken as the start time when present. Otherwise TestTime serves only
                // when its value does not parse as a number, such as "09:15:02". A numeric
                // TestTime such as "35.2" goes to pDOTCycleTime below instead, so one TestTime key
                // never yields both rows.
                if (ItemIsExistInResults("DateTime", ref resultInfo))
                {
                    tempTestPlanInfo.InputParameter = string.Format("Function=Result|item=DateTime");
                    mTestPlanInfos.Add(tempTestPlanInfo);
                }
                else if (ItemIsExistInResults("TestTime", ref resultInfo) && !double.TryParse(resultInfo.result, out timeVal))
                {
                    tempTestPlanInfo.InputParameter = string.Format("Function=Result|item=TestTime");
                    mTestPlanInfos.Add(tempTestPlanInfo);
                }

                if (ItemIsExistInResults("TestTime", ref resultInfo) && double.TryParse(resultInfo.result, out timeVal))
                {
                    tempTestPlanInfo = new TestPlanInfo();
                    ResetTestPlanInfo(ref tempTestPlanInfo);
                    tempTestPlanInfo.TestName = "pDOTCycleTime";
                    tempTestPlanInfo.InputParameter = string.Format("Function=Result|item=TestTime");
                    mTestPlanInfos.Add(tempTestPlanInfo);
                }

                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTResultAll";
                tempTestPlanInfo.SaveResult = "0";
                tempTestPlanInfo.InputParameter = string.Format("Function=ResultAll");
                mTestPlanInfos.Add(tempTestPlanInfo);
                // One counter serves all duplicate names, so suffixes count clashes across the
                // whole list. A second "W.Luminance" gets "_1", and a later second "B.Luminance"
                // gets "_2".
                int tempCounter = 0;
                foreach (var item in mDictRetKeyValues)
                {
                    tempTestPlanInfo = new TestPlanInfo();
                    ResetTestPlanInfo(ref tempTestPlanInfo);
                    tempTestPlanInfo.TestName = item.name.Trim();
                    // Drops ( ) / ' and * from the name, so a generic key "W.Ratio (%)", stored as
                    // "W.Ratio_(%)", becomes "W.Ratio_%".
                    tempTestPlanInfo.TestName = Regex.Replace(tempTestPlanInfo.TestName, "[()/'*]", "");
                    // Compares case-insensitively against every row added so far, fixed rows
                    // included. Only one suffix is added, and the suffixed name is not checked
                    // again.
                    foreach (var itemPlanInfo in mTestPlanInfos)
                    {
                        if (itemPlanInfo.TestName.ToLower() == tempTestPlanInfo.TestName.ToLower())
                        {
                            tempCounter++;
                            tempTestPlanInfo.TestName += string.Format("_{0}",tempCounter);
                            break;
                        }
                    }
                    tempTestPlanInfo.TestViName = "";
                    // LimitCheck keeps the lower-cased item name from before characters were
                    // removed and any suffix was added, so duplicates share one LimitCheck value.
                    tempTestPlanInfo.LimitCheck = item.name.ToLower();
                    tempTestPlanInfo.LSL = item.lsl;
                    tempTestPlanInfo.USL = item.usl;
                    tempTestPlanInfo.InputParameter = "";
                    mTestPlanInfos.Add(tempTestPlanInfo);
                }
                
                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTPassFailOverall";
                tempTestPlanInfo.LSL = "PASS";
                tempTestPlanInfo.USL = "PASS";
                tempTestPlanInfo.Casesensitive = "NO";
                // Written only when the log has a PassFailOverall key. Casesensitive "NO" is set
                // on this row alone.
                if (ItemIsExistInResults("PassFailOverall", ref resultInfo))
                {
                    tempTestPlanInfo.InputParameter = string.Format("Function=Result|item=PassFailOverall");
                    mTestPlanInfos.Add(tempTestPlanInfo);
                }

                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTSetRouteCheck";
                tempTestPlanInfo.TestViName = "TST_Result";
                tempTestPlanInfo.LSL = "";
                tempTestPlanInfo.USL = "";
                tempTestPlanInfo.InputParameter = string.Format("Store=route_check>Slots_info.route_check|Result=PASS|route_check=1|");
                tempTestPlanInfo.SaveResult = "0";
                tempTestPlanInfo.Property = "";
                mTestPlanInfos.Add(tempTestPlanInfo);

                tempTestPlanInfo = new TestPlanInfo();
                ResetTestPlanInfo(ref tempTestPlanInfo);
                tempTestPlanInfo.TestName = "pDOTEnd";
                tempTestPlanInfo.LSL = "PASS";
                tempTestPlanInfo.USL = "PASS";
                tempTestPlanInfo.InputParameter = string.Format("Function=END");
                tempTestPlanInfo.SaveResult = "0";
                tempTestPlanInfo.Property = "Once";
                mTestPlanInfos.Add(tempTestPlanInfo);
                // Runs only after every row is built, so nothing is saved if any earlier step
                // threw.
                SaveTestPlanFile();
                MessageBox.Show("Kazam pDot Test Plan File : "+ mTestPlanFileName + " is generated in "+pDotDestPathName.Text);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Builds a ResultAll parameter with one Store pair per bound of each numbered u or v
        /// average item: the name without dots, lower-cased, plus "l" or "h". For "W.uAvg1" it
        /// appends "wuavg1l&gt;Slots_info.wuavg1l;wuavg1h&gt;Slots_info.wuavg1h;". The patterns are
        /// unanchored, so the Lowerlimit and Upperlimit items match too.
        /// </summary>
        private string BuildResultAllParam()
        {
            try
            {
                string retStr = "Function=ResultAll|Store=";
                foreach (pDotLogInfo item in mDictRetKeyValues)
                {
                    if (Regex.IsMatch(item.name, "u.*?Avg\\d", RegexOptions.IgnoreCase) || Regex.IsMatch(item.name, "v.*?Avg\\d", RegexOptions.IgnoreCase))//colorgamut Avg1 limits
                    {
                        retStr = retStr + item.name.Replace(".", "").ToLower() + "l" + ">" + "Slots_info." + item.name.Replace(".", "").ToLower() + "l" + ";";//uavg1l
                        retStr = retStr + item.name.Replace(".", "").ToLower() + "h" + ">" + "Slots_info." + item.name.Replace(".", "").ToLower() + "h" + ";";//uavg1h
                    }
                }
                return retStr;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the header and one line per row into the destination folder under
        /// mTestPlanFileName, then hands the file to MakeMD5String.
        /// </summary>
        private void SaveTestPlanFile()
        {
            try
            {
                string filename = pDotDestPathName.Text + "\\" + mTestPlanFileName;
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                // A StreamWriter built on a stream without an encoding writes UTF-8 without a byte
                // order mark, and MakeMD5String writes the same way when it rewrites the file.
                FileStream fs = new FileStream(filename, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                // Fields are joined with commas and only the Start step quotes its log path. Any
                // other value containing a comma shifts the columns after it.
                sw.WriteLine(mStrHead);
                // Rows are written in list order, which is the step order of the plan.
                foreach (var item in mTestPlanInfos)
                {
                    sw.WriteLine(TestPlanStruct2String(item));
                }
                sw.Close();
                fs.Close();
                // Called after both writers are closed, so the hash covers the complete header and
                // all rows.
                MakeMD5String(filename);
            }
            catch(Exception ex)
            {
                throw new Exception("SaveTestPlanFile fail, error:" + ex.Message);
            }
        }

        /// <summary>
        /// Joins the 21 fields with commas, in header order and without quoting, so each field's
        /// text goes out exactly as stored.
        /// </summary>
        string TestPlanStruct2String(TestPlanInfo planInfo)
        {
            return string.Join(",", planInfo.Index, planInfo.Enable, planInfo.PREREQ, planInfo.TestName, planInfo.TestViName,
                planInfo.LSL, planInfo.USL, planInfo.Unit, planInfo.LimitCheck, planInfo.SaveResult, planInfo.Property,
                planInfo.Dynamic, planInfo.Casesensitive, planInfo.InputParameter, planInfo.Retry, planInfo.NextStepCTL, planInfo.NextTestName,
                planInfo.GotoCounter, planInfo.ErrorHandle, planInfo.ErrorCode, planInfo.Note);
        }

        /// <summary>
        /// Sets the defaults for every row: Index "1", TestViName "TST_pDOT", SaveResult "1",
        /// Casesensitive "YES" and NextStepCTL "Next". Each builder in pDOTStart_Click calls this
        /// first and then overrides only the fields that differ.
        /// </summary>
        void ResetTestPlanInfo(ref TestPlanInfo planInfo)
        {
            planInfo.Index = "1";
            planInfo.Enable = "1";
            planInfo.PREREQ = "";
            planInfo.TestName = "";
            planInfo.TestViName = "TST_pDOT";
            planInfo.LSL = "";
            planInfo.USL = "";
            planInfo.Unit = "";
            planInfo.LimitCheck = "";
            planInfo.SaveResult = "1";
            planInfo.Property = "";
            planInfo.Dynamic = "0";
            planInfo.Casesensitive = "YES";
            planInfo.InputParameter = "";
            planInfo.Retry = "0";
            planInfo.NextStepCTL = "Next";
            planInfo.NextTestName = "";
            planInfo.GotoCounter = "";
            planInfo.ErrorHandle = "";
            planInfo.ErrorCode = "";
            planInfo.Note = "";
           
        }

        private void pDotDestPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog foldDialog = new FolderBrowserDialog();
            foldDialog.Description = "Select Kazam test plan File dest Path";
            if (foldDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder fills the destination box. The box can also be typed into, and
                // cancelling the dialog leaves it unchanged.
                pDotDestPathName.Text = foldDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Computes MD5 over the file's raw bytes and returns 32 lower-case hex digits. Each byte
        /// gives two digits through "x2", so byte 10 gives "0a".
        /// </summary>
        private string GetMD5HashFromFile(string fileName)
        {
            try
            {
                FileStream pFileStream = new FileStream(fileName, FileMode.Open);
                MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
                byte[] bytesHashString = md5Provider.ComputeHash(pFileStream);
                pFileStream.Close();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < bytesHashString.Length; i++)
                {
                    sb.Append(bytesHashString[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch(Exception ex)
            {
                throw new Exception("GetMD5HashFromFile fail,error:" + ex.Message);
            }
        }


        private void MakeMD5String(string filePath)
        {
            try
            {
                // Hashes the file as SaveTestPlanFile left it, then rewrites it as
                // "CheckValue,<hash>" followed by the old text. The order matters: hashing after
                // the rewrite would include the check line. The bytes after the new first line are
                // the ones the hash was taken over.
                string strMd5Value = GetMD5HashFromFile(filePath);
                // The file is read back as UTF-8, as StreamWriter wrote it, so the rewritten body
                // matches the stored hash.
                StreamReader sr = new StreamReader(filePath, Encoding.UTF8);
                string oldStr = sr.ReadToEnd();
                sr.Close();
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                FileStream fs = new FileStream(filePath, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                // The check line comes first, so the CSV header moves to the second line.
                sw.WriteLine(mStrCheckVal + "," + strMd5Value);
                sw.Write(oldStr);
                sw.Close();
                fs.Close();
            }
            catch(Exception ex)
            {
                throw new Exception("MakeMD5String fail,error:" + ex.Message);
            }
        }

        private void pDotlogPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog foldDialog = new FolderBrowserDialog();
            foldDialog.Description = "Select Kazam log path in pDot program";
            if (foldDialog.ShowDialog() == DialogResult.OK)
            {
                // Fills the log-path box, which only feeds the LOGPATH value of the pDOTStart row.
                pDotLogPathName.Text = foldDialog.SelectedPath;
            }
        }

        private void pDotLogExample_Click(object sender, EventArgs e)
        {
            OpenFileDialog sFileDialog = new OpenFileDialog();
            sFileDialog.Multiselect = false;
            sFileDialog.Title = "Select File";
            sFileDialog.Filter = "pDOt log file|*.txt|all file|*.*";

            if (sFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen file is the example log that both parse passes read. The filter
                // offers .txt files first and all files second.
                pDotKazamLogExample.Text = sFileDialog.FileName;
            }
        }
    }
}
