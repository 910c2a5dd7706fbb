// Stand-in for the programming tool's data layer interfaces (Pritatro.CommonTool.DL.Interface).
// The tool itself can't be had; these hold only the members that the constraint functions and the
// example call.
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL;

namespace Pritatro.CommonTool.DL.Interface
{
    public interface INode
    {
        string Name { get; }
        string FullName { get; }
        INode Parent { get; }
        Document Document { get; }
        bool IsSelfValidating { get; }
        IField GetField(string path);
        IRecSet GetSet(string path);
        INode GetChild(string name);
        bool ValidateConsInternal(INode node);
    }

    public interface IField : INode
    {
        int[] Cursor { get; }
        IField CopyField { get; }
    }

    public interface IBoolField : IField
    {
        bool Value { get; set; }
    }

    public interface IRangeField : IField
    {
        double Value { get; set; }
        double Min { get; }
        double Max { get; }
        void RestoreLegacyValue();
    }

    public interface IStrField : IField
    {
        string Value { get; set; }
        string StrValue { get; }
    }

    public interface IScanListField : IField
    {
        string Value { get; set; }
    }

    public interface IListField : IField
    {
        int AbsIndex { get; set; }
        string StrValue { get; }
        string[] AllChoices { get; }
        string[] Choices { get; }
        string SelChoice { set; }
        bool Visible { get; }
        void RestoreLegacyValue();
        AbsCPT Transform { get; }
    }

    public interface IRecSet : INode
    {
        IField this[int record, string name] { get; }
        int TotalNum { get; }
    }

    public interface IRecord : INode
    {
        int RecNum { get; }
        INode this[string name] { get; }
    }
}
