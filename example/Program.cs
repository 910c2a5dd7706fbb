// The start: plays the programming tool's part. It opens the Nome codeplug for a radio through the
// stand-ins, with the constraint functions bound, and takes each argument in turn:
// PATH=VALUE edits a field, PATH shows it, TARGET<SOURCE copies SOURCE into TARGET.
using System;
using System.IO;
using System.Linq;
using Pritatro.CommonTool.CPService;
using Pritatro.CommonTool.DL;
using Pritatro.CommonTool.ResourceManager;

// Two leading arguments are required: the model, looked up in Models.xml, and the firmware, which
// is passed straight into RadioInfor. Exit code 2 marks a usage error and 1 an unknown model.
if (args.Length < 2)
{
    Console.WriteLine("usage: example MODEL FIRMWARE [PATH=VALUE | PATH | TARGET<SOURCE]...");
    return 2;
}
string version = CPServiceFactory.CpModelInfor.GetVersion(args[0]);
if (version == null)
{
    Console.WriteLine($"model {args[0]} is not in the model table");
    return 1;
}
// Open builds the whole tree and binds each field's named functions before any argument is
// handled, so a missing layout or a missing function throws here.
Document document = Document.Open(Path.Combine(AppContext.BaseDirectory, "NomeLayout.xml"), new RadioInfor(args[0], version, args[1]));
IResourceService resource = ResourceServiceSingleton.LanguageResource();

// Paths are full, such as "/root/DynamicBlock/ChannelBlock/0/repeater", and their first name must
// be the root's. A path naming a block or record set, not a field, also gives null and prints the
// message.
Field FieldAt(string path)
{
    Field field = document.Root.GetField(path) as Field;
    if (field == null)
        Console.WriteLine($"{path}: the layout has no such field");
    return field;
}

foreach (string arg in args.Skip(2))
{
    // Both splits run on every argument so the branches can tell the forms apart. The count of 2
    // keeps any later '=' or '<' in the value, so "a=b=c" edits a with "b=c".
    string[] edit = arg.Split('=', 2);
    string[] copy = arg.Split('<', 2);
    try
    {
        // A failed lookup prints and falls through to the next branch rather than stopping.
        if (edit.Length == 2 && FieldAt(edit[0]) is Field edited)
        {
            bool kept = document.Edit(edited, edit[1]);
            Console.WriteLine($"{edit[0]} = {edited.Text}{(kept ? "" : " (edit undone)")}");
        }
        else if (copy.Length == 2 && FieldAt(copy[0]) is Field target && FieldAt(copy[1]) is Field source)
        {
            // False means the target's Copy function declined and the fallback edit failed
            // validation and was undone.
            bool kept = document.Copy(target, source);
            Console.WriteLine($"{copy[0]} = {target.Text} (copied from {copy[1]}{(kept ? "" : ", undone")})");
        }
        else if (edit.Length == 1 && copy.Length == 1 && FieldAt(arg) is Field shown)
        {
            Console.WriteLine($"{arg} = {shown.Text} (visible: {shown.Visible}, editable: {shown.Editable}, applicable: {shown.Applicable})");
            if (shown is ListField list)
                Console.WriteLine("  choices: " + string.Join(" | ", list.Choices));
        }
    }
    catch (FormatException)
    {
        // The Text setters throw while parsing, before assigning, so the field is left unchanged
        // and nothing needs undoing.
        Console.WriteLine($"{arg}: not a value for that field");
        continue;
    }
    // Warning holds a resource key. It is printed in the document's language, or as the key itself
    // where Strings.xml has no text.
    if (document.Warning != null)
        Console.WriteLine("  warning: " + resource.GetString(document.Warning, document.Language));
    // Cleared here because a show-only argument doesn't clear it, while Edit and Copy do.
    document.Warning = null;
}

// Check validates every field in tree order. The exit code stays 0 even when fields fail.
var failed = document.Check();
Console.WriteLine(failed.Count == 0 ? "check: all fields pass" : "check: these fields fail:");
foreach (Field field in failed)
    Console.WriteLine("  " + field.FullName);
return 0;
