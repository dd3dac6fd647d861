// Stand-in for the sequencing server: the sequencing outputs of a run, read from its own data
// (Data/sequencing.xml). A run of program 1 may hold several outputs; programs 2 and 3 one each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Xml.Linq;
using HxRemoting.Output;
using SEQ_GUI.HxSequencingService;

namespace HxServices
{
    [StandIn(typeof(IHxSequencing), "HxSequencingService.svc")]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SequencingService : IHxSequencing
    {
        private readonly XElement data;

        public SequencingService(string dataFolder)
        {
            data = XElement.Load(Path.Combine(dataFolder, "sequencing.xml"));
        }

        public OutputSequencing[] GetCdISequencingOutput(int runNumber)
        {
            return Outputs(1, runNumber).ToArray();
        }

        public OutputSequencing GetCdIISequencingOutput(int runNumber)
        {
            return Outputs(2, runNumber).FirstOrDefault();
        }

        public OutputSequencing GetCdIIISequencingOutput(int runNumber)
        {
            return Outputs(3, runNumber).FirstOrDefault();
        }

        // Each attribute of an <Output> sets the member of that name; lists of numbers are space-separated.
        private IEnumerable<OutputSequencing> Outputs(int program, int runNumber)
        {
            foreach (XElement run in data.Elements("Run").Where(r => (int)r.Attribute("Program") == program && (int)r.Attribute("Number") == runNumber))
            {
                foreach (XElement element in run.Elements("Output"))
                {
                    OutputSequencing output = new OutputSequencing();
                    foreach (XAttribute attribute in element.Attributes())
                        Set(output, attribute.Name.LocalName, attribute.Value);
                    yield return output;
                }
            }
        }

        private static void Set(object target, string name, string text)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            FieldInfo field = property == null ? target.GetType().GetField(name) : null;
            Type type = property != null ? property.PropertyType : field.FieldType;
            type = Nullable.GetUnderlyingType(type) ?? type;
            object value = type.IsArray
                ? (object)text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray()
                : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            if (property != null)
                property.SetValue(target, value, null);
            else
                field.SetValue(target, value);
        }
    }
}
