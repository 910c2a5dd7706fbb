// Stand-in for the programming tool's codeplug core (Pritatro.CommonTool.CpCore): a model's record,
// a field's transform and its range table, which gives a list's fixed choices from the layout.
using Pritatro.CommonTool.DL;

namespace Pritatro.CommonTool.CpCore
{
    public class CpModel
    {
        public CpModel(string series, string region)
        {
            Series = series;
            Region = region;
        }

        public string Series { get; }
        public string Region { get; }
    }

    public class AbsCPT
    {
        public AbsCPT(ICpField cpField)
        {
            this.cpField = cpField;
        }

        public ICpField cpField { get; }
    }

    public interface ICpField
    {
        IRangeTable RangeTable { get; }
        Document OwnerCodeplug { get; }
    }

    public interface IRangeTable
    {
        // range is the list's fixed choices, or null where only a Choices function fills it.
        void GetListRange(out string[] range, string modelId, int[] cursor);
    }
}
