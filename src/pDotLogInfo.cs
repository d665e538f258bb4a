/*
 * Pairs a logged item's name and result with its two limits, all as strings.
 */
namespace pDOTTestPlanGenerator
{
    public struct pDotLogInfo
    {
        public string name;
        public string lsl;
        public string usl;
        public string result;
    }
}
