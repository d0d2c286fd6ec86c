// Example host: opens the drawing file named on the command line, loads the plug-in and saves the drawing if it changed.
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CamBam;
using CamBam.CAD;
using CamBam.UI;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var xml = new XmlSerializer(typeof(CADFile));
        CADFile file;
        using (var reader = File.OpenRead(args[0])) file = (CADFile)xml.Deserialize(reader);
        MyNamespace.EntityReplacePlugin.InitPlugin(new CamBamUI(file));
        Application.Run(ThisApplication.TopWindow);
        if (file.Modified)
            using (var writer = File.Create(args[0])) xml.Serialize(writer, file);
    }
}
