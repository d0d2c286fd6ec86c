using System;
using System.Linq;
using System.Windows.Forms;
using CamBam;
using CamBam.CAD;
using CamBam.CAM;
using CamBam.UI;
using MyNamespace;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the plug-in as the host does, with a WinForms Timer playing the user in the drawing view.
public class PluginTests
{
    readonly CADFile file = new CADFile();
    /// <summary>
    /// Id 1 appears twice, so the swap test can show that only the first match changes.
    /// </summary>
    readonly MOPFromGeometry profile = new MOPFromGeometry { Name = "Profile", PrimitiveIds = new[] { 1, 2, 1 } };
    /// <summary>
    /// Id 1 is only in the boundary here, so the preview names this op by its boundary alone.
    /// </summary>
    readonly MOP3DSurface surface = new MOP3DSurface { Name = "Surface", PrimitiveIds = new[] { 3 }, BoundaryShapeIds = new[] { 2, 1 } };
    readonly CamBamUI ui;

    public PluginTests()
    {
        for (int id = 1; id <= 4; id++) file.Entities.Add(new Entity { ID = id });
        file.Parts.Add(new CAMPart { Name = "Part1", MachineOps = { profile } });
        file.Parts.Add(new CAMPart { Name = "Part2", MachineOps = { surface } });
        ui = new CamBamUI(file);
        ThisApplication.TopWindow.Show();
        EntityReplacePlugin.InitPlugin(ui);
    }

    // Each step selects the entity with that id (none for -1) and presses Enter; 0, or the end of the steps, presses Escape.
    Form1 Click(params int[] steps)
    {
        var view = (ListBox)ui.ActiveView;
        int step = 0, waits = 0;
        EntitySelectEditMode acted = null;
        // A WinForms Timer raises Tick on this UI thread, and only while messages are pumped.
        var timer = new Timer { Interval = 20 };
        timer.Tick += (s, e) =>
        {
            // One step a prompt: the next waits until Run moves on, or a second has passed.
            if (ui.ActiveView.CurrentEditMode == acted && ++waits < 50) return;
            waits = 0;
            acted = ui.ActiveView.CurrentEditMode;
            // Past the last step the id is 0, so Escape ends the run; Click(1, 4) sends Enter,
            // Enter, then Escape.
            int id = step < steps.Length ? steps[step++] : 0;
            view.ClearSelected();
            // Entities were listed in id order, so id n sits at index n - 1.
            if (id > 0) view.SetSelected(id - 1, true);
            // OnKeyDown is protected, so reflection calls it to reach the view's override without
            // real keys.
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(view, new object[] { new KeyEventArgs(id != 0 ? Keys.Enter : Keys.Escape) });
        };
        timer.Start();
        ui.Menus.mnuMachining.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Entity Replace").PerformClick();
        timer.Dispose();
        // This is null when no visible Form1 is owned by the main window, as after a cancel.
        return ThisApplication.TopWindow.OwnedForms.OfType<Form1>().SingleOrDefault(f => f.Visible);
    }

    [Fact]
    public void MenuItemIsInMachiningMenu()
    {
        Assert.Equal("Entity Replace", ui.Menus.mnuMachining.DropDownItems.Cast<ToolStripItem>().Single().Text);
    }

    [Fact]
    public void PreviewListsEveryOpUsingTheEntity()
    {
        string text = Click(1, 4).textBox1.Text;
        Assert.Contains(" Entity ID4  will replace Entity ID1", text);
        Assert.Contains(" PART: Part1    MOP: Profile" + Environment.NewLine, text);
        Assert.Contains(" PART: Part2    MOP: Surface    Boundary ID", text);
        Assert.DoesNotContain("MOP: Surface" + Environment.NewLine, text);
    }

    [Fact]
    public void ButtonSwapsFirstMatchingIds()
    {
        var form = Click(1, 4);
        form.Controls.OfType<Button>().Single().PerformClick();
        // Only the first 1 becomes 4: {1,2,1} gives {4,2,1}, and boundary {2,1} gives {2,4}.
        Assert.Equal(new[] { 4, 2, 1 }, profile.PrimitiveIds);
        Assert.Equal(new[] { 2, 4 }, surface.BoundaryShapeIds);
        Assert.True(file.Modified);
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void EnterWithNoSelectionKeepsWaiting()
    {
        // Here -1 presses Enter with nothing selected, and the same prompt must then take the
        // following steps.
        Assert.Contains(" Entity ID4  will replace Entity ID1", Click(-1, 1, 4).textBox1.Text);
    }

    [Fact]
    public void CancellingEitherSelectionStopsRun()
    {
        Assert.Null(Click(0));
        Assert.Null(Click(1, 0));
    }
}
