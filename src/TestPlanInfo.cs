/*
 * Holds one test-plan step as strings, one field per column.
 */
namespace pDOTTestPlanGenerator
{
    public struct TestPlanInfo
    {
        /// <summary>
        /// The field order lines up with the columns the tests read by index: 3 is the test name, 5
        /// and 6 the limits, 13 the input parameter.
        /// </summary>
        public string Index;
        public string Enable;
        public string PREREQ;
        public string TestName;
        public string TestViName;
        public string LSL;
        public string USL;
        public string Unit;
        public string LimitCheck;
        public string SaveResult;
        public string Property;
        public string Dynamic;
        public string Casesensitive;
        public string InputParameter;
        public string Retry;
        public string NextStepCTL;
        public string NextTestName;
        public string GotoCounter;
        public string ErrorHandle;
        public string ErrorCode;
        public string Note;
    }
}
