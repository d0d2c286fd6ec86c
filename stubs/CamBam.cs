// Stand-in for the CAD/CAM host's API (CamBam.*) and the bit of its main window that the plug-in runs in,
// written from the plug-in's calls alone. It is not the host: nothing is drawn or machined.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using CamBam.CAD;
using CamBam.CAM;

namespace CamBam
{
    public static class ThisApplication
    {
        public static Form TopWindow;
        public static void AddLogMessage(string message) { Console.WriteLine(message); }
    }
}

namespace CamBam.Util
{
    public static class TextTranslation
    {
        public static string Translate(string text) { return text; }
    }
}

namespace CamBam.CAD
{
    public class Entity
    {
        public int ID { get; set; }
    }

    public class CADFile
    {
        public List<Entity> Entities = new List<Entity>();
        public List<CAMPart> Parts = new List<CAMPart>();
        [XmlIgnore] public bool Modified;
    }
}

namespace CamBam.CAM
{
    public class CAMPart
    {
        public string Name;
        public List<MachineOp> MachineOps = new List<MachineOp>();
    }

    [XmlInclude(typeof(MOPFromGeometry)), XmlInclude(typeof(MOP3DSurface))]
    public class MachineOp
    {
        public string Name;
        public virtual string MOPTypeName { get { return GetType().Name; } }
    }

    public class MOPFromGeometry : MachineOp
    {
        public int[] PrimitiveIds = new int[0];
        // The host regenerates the toolpath here; the stand-in logs what it would use.
        public void Update() { ThisApplication.AddLogMessage(Name + " ids " + string.Join(",", PrimitiveIds)); }
    }

    public class MOP3DSurface : MOPFromGeometry
    {
        public int[] BoundaryShapeIds;
        public override string MOPTypeName { get { return "3DSurface"; } }
    }
}

namespace CamBam.UI
{
    public interface ICADView
    {
        EntitySelectEditMode CurrentEditMode { get; }
        CADFile CADFile { get; }
        Entity[] SelectedEntities { get; }
        void SetEditMode(EntitySelectEditMode mode);
        void RepaintEditMode();
    }

    public class EntitySelectEditMode
    {
        public EntitySelectEditMode(ICADView view) { }
        public object DefaultValue;
        public string Prompt;
        public event EventHandler OnReturnOK, OnReturnCancel;
        internal void Return(bool ok) { (ok ? OnReturnOK : OnReturnCancel)?.Invoke(this, EventArgs.Empty); }
    }

    public class Menus
    {
        public ToolStripMenuItem mnuMachining = new ToolStripMenuItem("Machining");
    }

    public class CamBamUI
    {
        public static CamBamUI MainUI;
        public ICADView ActiveView;
        public Menus Menus = new Menus();

        // Makes the main window: a menu strip with the Machining menu over the drawing view.
        public CamBamUI(CADFile file)
        {
            var view = new CADView(file);
            var strip = new MenuStrip();
            strip.Items.Add(Menus.mnuMachining);
            ThisApplication.TopWindow = new Form { Text = "Drawing", MainMenuStrip = strip };
            ThisApplication.TopWindow.Controls.AddRange(new Control[] { view, strip });
            ActiveView = view;
            MainUI = this;
        }
    }

    // The drawing view: lists the drawing's entity ids; Enter confirms the current edit mode, Escape cancels and ends it.
    public class CADView : ListBox, ICADView
    {
        public CADView(CADFile file)
        {
            CADFile = file;
            Dock = DockStyle.Fill;
            SelectionMode = SelectionMode.MultiExtended;
            DisplayMember = "ID";
            Items.AddRange(file.Entities.ToArray());
        }

        public CADFile CADFile { get; }
        public EntitySelectEditMode CurrentEditMode { get; private set; }
        public Entity[] SelectedEntities { get { return SelectedItems.Cast<Entity>().ToArray(); } }
        public void SetEditMode(EntitySelectEditMode mode) { CurrentEditMode = mode; }
        public void RepaintEditMode() { ThisApplication.TopWindow.Text = CurrentEditMode?.Prompt; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var mode = CurrentEditMode;
            if (mode == null) return;
            if (e.KeyCode == Keys.Escape) CurrentEditMode = null;
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter) mode.Return(e.KeyCode == Keys.Enter);
        }
    }
}
