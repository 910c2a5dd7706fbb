// Stand-in for the programming tool's codeplug document (Pritatro.CommonTool.DL): opens a layout
// for a radio, binds the layout's functions by reflection, and runs a user's edit, a copy and the
// whole-codeplug check the way the tool does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Pritatro.CommonTool.DL
{
    public class RadioInfor
    {
        public RadioInfor(string model, string version, string firmwareVersion)
        {
            Model = model;
            Version = version;
            FirmwareVersion = firmwareVersion;
        }

        public string Model { get; }
        public string Version { get; }
        public string FirmwareVersion { get; }
    }

    public class Document
    {
        private static readonly string[] Kinds = { "Valid", "Visible", "Editable", "Applicable", "Choices", "Min", "Max", "Copy" };
        internal Field SelfValidating;

        private Document(RadioInfor radio)
        {
            RadioInfor = radio;
        }

        public RadioInfor RadioInfor { get; }
        public string ModelId => RadioInfor.Model;
        public string Language => "en";
        public string Warning { get; set; }
        public bool IsInCopyMode { get; private set; }
        public Node Root { get; private set; }

        public static Document Open(string layoutPath, RadioInfor radio)
        {
            XElement layout = XElement.Load(layoutPath);
            Document document = new Document(radio);
            document.Root = document.Build(layout, null, Type.GetType((string)layout.Attribute("constraints"), true), 0);
            return document;
        }

        // Inside a record set, a value attribute may give one value a record, split by '|'; the
        // records past the last take the last. A list's value is its index.
        private Node Build(XElement element, Node parent, Type constraints, int record)
        {
            Node node = element.Name.LocalName switch
            {
                "block" => new Node(),
                "recset" => new RecSet(),
                "bool" => new BoolField(),
                "range" => new RangeField { LayoutMin = (double)element.Attribute("min"), LayoutMax = (double)element.Attribute("max") },
                "str" => new StrField(),
                "list" => new ListField { Items = ((string)element.Attribute("items"))?.Split('|') },
                string other => throw new InvalidDataException("unknown layout element " + other)
            };
            node.Attach((string)element.Attribute("name"), parent, this);
            if (node is Field field)
            {
                foreach (string kind in Kinds)
                {
                    if (element.Attribute(kind) is XAttribute name)
                        field.Bound[kind] = constraints.GetMethod(name.Value) ?? throw new MissingMethodException(constraints.FullName, name.Value);
                }
                string[] values = ((string)element.Attribute("value"))?.Split('|');
                string value = values?[Math.Min(record, values.Length - 1)];
                if (field is ListField list)
                    list.AbsIndex = int.Parse(value ?? "0");
                else if (value != null)
                    field.Text = value;
            }
            if (node is RecSet)
            {
                for (int r = 0; r < (int)element.Attribute("count"); r++)
                {
                    Record child = new Record();
                    child.Attach(r.ToString(), node, this);
                    foreach (XElement inner in element.Elements())
                        Build(inner, child, constraints, r);
                }
            }
            else
            {
                foreach (XElement inner in element.Elements())
                    Build(inner, node, constraints, record);
            }
            return node;
        }

        // A user's edit: the field's Valid function runs with IsSelfValidating true for it alone.
        // An edit whose check fails is undone; then it returns false.
        public bool Edit(Field field, string text)
        {
            Warning = null;
            field.Legacy = field.Raw;
            field.Text = text;
            SelfValidating = field;
            bool valid = field.Validate();
            SelfValidating = null;
            if (!valid)
                field.RestoreLegacyValue();
            return valid;
        }

        // Copies source's value into target: through target's Copy function where it takes the
        // copy, else as an edit.
        public bool Copy(Field target, Field source)
        {
            Warning = null;
            IsInCopyMode = true;
            target.CopyField = source;
            bool copied = target.Call("Copy", () => false) || Edit(target, source.Text);
            IsInCopyMode = false;
            return copied;
        }

        // The whole-codeplug check: the fields whose Valid function fails.
        public List<Field> Check() => Root.Fields().Where(field => !field.Validate()).ToList();
    }
}
