// Stand-in for the programming tool's codeplug tree (Pritatro.CommonTool.DL): blocks, record sets,
// records and fields. A field's computed properties go through the function that the layout binds
// to it, else they take the layout's own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Pritatro.CommonTool.CpCore;
using Pritatro.CommonTool.DL.Interface;

namespace Pritatro.CommonTool.DL
{
    public class Node : INode
    {
        internal readonly List<Node> Children = new List<Node>();
        private Node parent;

        public string Name { get; private set; }
        public string FullName => (parent == null ? "" : parent.FullName) + "/" + Name;
        public INode Parent => parent;
        public Document Document { get; private set; }
        public bool IsSelfValidating => Document.SelfValidating == this;

        internal void Attach(string name, Node parent, Document document)
        {
            Name = name;
            this.parent = parent;
            Document = document;
            parent?.Children.Add(this);
        }

        public INode GetChild(string name) => Child(name);

        private Node Child(string name) => Children.Find(child => child.Name == name);

        public IField GetField(string path) => Find(path) as IField;

        public IRecSet GetSet(string path) => Find(path) as IRecSet;

        private Node Find(string path)
        {
            string[] names = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            Node node = names.Length > 0 && names[0] == Document.Root.Name ? Document.Root : null;
            for (int i = 1; node != null && i < names.Length; i++)
            {
                node = node.Child(names[i]);
            }
            return node;
        }

        // The field's own check: a range within Min..Max, a list index within its list.
        public bool ValidateConsInternal(INode node) => !(node is Field field) || field.CheckOwn();

        internal IEnumerable<Field> Fields()
        {
            if (this is Field field)
                yield return field;
            foreach (Node child in Children)
                foreach (Field inner in child.Fields())
                    yield return inner;
        }
    }

    public class RecSet : Node, IRecSet
    {
        public IField this[int record, string name] =>
            record >= 0 && record < Children.Count ? Children[record].GetChild(name) as IField : null;

        public int TotalNum => Children.Count;
    }

    public class Record : Node, IRecord
    {
        public int RecNum => int.Parse(Name);

        public INode this[string name] => GetChild(name);
    }

    public abstract class Field : Node, IField
    {
        internal readonly Dictionary<string, MethodInfo> Bound = new Dictionary<string, MethodInfo>();
        internal string[] Items;
        internal object Legacy;

        public int[] Cursor => Parent is Record record ? new[] { record.RecNum } : new int[0];
        public IField CopyField { get; internal set; }
        public bool Visible => Call("Visible", () => true);
        public bool Editable => Call("Editable", () => true);
        public bool Applicable => Call("Applicable", () => true);
        public string[] Choices => Call("Choices", () => Items);

        // The value as a user types it: a list's entry, a bool's true or false.
        public abstract string Text { get; set; }
        internal abstract object Raw { get; set; }

        public void RestoreLegacyValue() => Raw = Legacy;

        internal virtual bool CheckOwn() => true;

        internal bool Validate() => Call("Valid", () => ValidateConsInternal(this));

        internal T Call<T>(string kind, Func<T> otherwise) =>
            Bound.TryGetValue(kind, out MethodInfo function)
                ? (T)function.Invoke(null, BindingFlags.DoNotWrapExceptions, null, new object[] { this }, null)
                : otherwise();
    }

    public class BoolField : Field, IBoolField
    {
        public bool Value { get; set; }
        public override string Text { get => Value ? "true" : "false"; set => Value = bool.Parse(value); }
        internal override object Raw { get => Value; set => Value = (bool)value; }
    }

    public class RangeField : Field, IRangeField
    {
        internal double LayoutMin, LayoutMax;

        public double Value { get; set; }
        public double Min => Call("Min", () => LayoutMin);
        public double Max => Call("Max", () => LayoutMax);
        public override string Text
        {
            get => Value.ToString(CultureInfo.InvariantCulture);
            set => Value = double.Parse(value, CultureInfo.InvariantCulture);
        }
        internal override object Raw { get => Value; set => Value = (double)value; }

        internal override bool CheckOwn() => Value >= Min && Value <= Max;
    }

    public class StrField : Field, IStrField, IScanListField
    {
        public string Value { get; set; } = "";
        public string StrValue => Value;
        public override string Text { get => Value; set => Value = value; }
        internal override object Raw { get => Value; set => Value = (string)value; }
    }

    // AbsIndex indexes the full list: the layout's choices, or a Choices function's entries where
    // only that function fills the list.
    public class ListField : Field, IListField, ICpField, IRangeTable
    {
        public int AbsIndex { get; set; }
        public string[] AllChoices => Items ?? Choices;
        public string StrValue
        {
            get
            {
                string[] all = AllChoices;
                return AbsIndex >= 0 && AbsIndex < all.Length ? all[AbsIndex] : "";
            }
        }
        public string SelChoice { set => AbsIndex = Array.IndexOf(AllChoices, value); }
        public AbsCPT Transform => new AbsCPT(this);
        public IRangeTable RangeTable => this;
        public Document OwnerCodeplug => Document;
        internal override object Raw { get => AbsIndex; set => AbsIndex = (int)value; }

        // A user picks one of the list's entries; any other text is refused.
        public override string Text
        {
            get => StrValue;
            set => AbsIndex = Array.IndexOf(AllChoices, value) is int index && index >= 0 ? index : throw new FormatException(value);
        }

        public void GetListRange(out string[] range, string modelId, int[] cursor) => range = Items;

        internal override bool CheckOwn() => AbsIndex >= 0 && AbsIndex < AllChoices.Length;
    }
}
