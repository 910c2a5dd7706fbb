// Stand-in for the programming tool's model service (Pritatro.CommonTool.CPService): it reads the
// product's model table, Models.xml beside the program.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Pritatro.CommonTool.CpCore;

namespace Pritatro.CommonTool.CPService
{
    public static class CPServiceFactory
    {
        public static CpModelInfor CpModelInfor { get; } = new CpModelInfor(Path.Combine(AppContext.BaseDirectory, "Models.xml"));
    }

    public class CpModelInfor
    {
        private readonly XElement table;

        public CpModelInfor(string path)
        {
            table = XElement.Load(path);
        }

        private XElement Find(string model) => table.Elements("model").FirstOrDefault(row => (string)row.Attribute("id") == model);

        // The model's version, which the host opens a radio with, or null where the table lacks the model.
        public string GetVersion(string model) => (string)Find(model)?.Attribute("version");

        public CpModel GetCpModel(string model, string version)
        {
            XElement row = Find(model);
            if (row == null || (string)row.Attribute("version") != version)
                return null;
            return new CpModel((string)row.Attribute("series"), (string)row.Attribute("region"));
        }
    }
}
