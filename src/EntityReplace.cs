/**
 * #=====================================================
 * # Entity Replace
 * # 
 * # version 5.1
 * #
 * # Goal:
 * # This plugin's primary purpose is to change originating entities associated with operations. The example that
 * # started this project was going from Camplugin2DArtParts and splitting that part output into two parts with 
 * # different strategies. The splitting of the design shifted many entity ids, so the geometry operations no longer 
 * # reflected the intended hatched entities. The Replace plugin enables swapping of entities associated with geometry operation
 * # and/or boundaries. 
**/

using System;
using System.Windows.Forms;
using CamBam;
using CamBam.CAD;
using CamBam.CAM;
using CamBam.UI;
using CamBam.Util;
using System.Collections.Generic;


namespace MyNamespace // This is the entry point of this plugin: means it can be called from "Tools"
    // plugins item tool bar at the top of the CamBam Window.
{
   public class EntityReplacePlugin
    {	
        public static void InitPlugin(CamBamUI ui) {
            // Create menu item for plugin - show it in the machining options menu list.
            string txt = "Entity Replace";
            var menuItem = new ToolStripMenuItem();
            menuItem.Text = txt;
            menuItem.Click += plugin_clicked;
            ui.Menus.mnuMachining.DropDownItems.Add(menuItem);
        }
        
        public static void plugin_clicked(object sender, System.EventArgs e) { // Runs when this plugin is selected
			// Another edit mode is already active, so the selection steps below could not start.
			if (CamBam.UI.CamBamUI.MainUI.ActiveView.CurrentEditMode != null)
			{
				System.Windows.Forms.MessageBox.Show (TextTranslation.Translate("Exit current Editmode and try again"));
				return ;  // can't run in edit mode  
			}
			Myplugin SwapEntsPlugin = new Myplugin(); // instantiate the plugin
			SwapEntsPlugin.Run();                     // run the method in it

          
        } //end plugin_clicked

    public class Myplugin{ 
     	private List<string>     _part = new List<string>();  		//keep a full list of each part affected
       	private List<string>     _mop = new List<string>();    		//and each mop name in that part affected
      	private List<string>     _boundary = new List<string>(); 	//and whether the mop is a boundary
										// First method executed when called from main "plugin_clicked"

        public void Run(){ 								
			{
				view = CamBam.UI.CamBamUI.MainUI.ActiveView;
				myfile = view.CADFile;
			    // The form is shown without blocking, and its button later calls MakeChanges using
			    // the ids stored here.
			    Form1 resultedit = new Form1();  // make sure form 1 (created in form designer) isn't disposed 
													// 		when we need it again later
				resultedit.Owner = CamBam.ThisApplication.TopWindow; // needed because form may not be active on top
																     //     window when this plugin is run.
				Params.quit = false;
				
                EntitySelectEditMode b = new EntitySelectEditMode(view);
                b.DefaultValue = null;
                b.Prompt = TextTranslation.Translate("Select Entity to Replace then hit Enter");
                
				b.OnReturnOK += Entity1Select_OnReturnOK;
				b.OnReturnCancel +=Entity1Select_OnReturnCancel;
                view.SetEditMode(b); view.RepaintEditMode();
				Params.busy = true;
                // This loop keeps Windows messages flowing so the edit mode can raise its OK or
                // Cancel handler, and Run waits here until getID or Quit clears busy.
                do { System.Windows.Forms.Application.DoEvents();} while (Params.busy);

					// Quit sets this flag when the user cancels the first selection.
					if (Params.quit)return; // User Hit quit
			EntitySelectEditMode c = new EntitySelectEditMode(view);
                c.DefaultValue = null;
                c.Prompt = TextTranslation.Translate("Select Replacing Entity then hit Enter");
 
				c.OnReturnOK += Entity2Select_OnReturnOK;
				c.OnReturnCancel +=Entity2Select_OnReturnCancel;
				view.SetEditMode(c); view.RepaintEditMode();
				Params.busy = true;
                do {System.Windows.Forms.Application.DoEvents();}while (Params.busy);
				// Quit sets this flag when the user cancels the second selection.
				if (Params.quit)return; // User Hit quit
				
                // This fills the three lists from scratch, because they are cleared on each call.
                DetermineChanges();         // Get a list of parts, mops and boundaries to show user

				resultedit.textBox1.Text = TextTranslation.Translate(" Entity ID" + entIDs[1] + "  will replace Entity ID" + entIDs[0] 
				                        +Environment.NewLine + Environment.NewLine);
				
				resultedit.textBox1.Text +=TextTranslation.Translate(" These MOPs will be modified"+Environment.NewLine+Environment.NewLine);

				// _part, _mop and _boundary have equal counts, so i indexes all three.
				for (int i = 0; i <_part.Count; i++)
				{
					if (_boundary[i] == "0")
   						resultedit.textBox1.Text +=TextTranslation.Translate(" PART: "+_part[i]+"    MOP: "+_mop[i]+Environment.NewLine);
					else 				
    					resultedit.textBox1.Text +=TextTranslation.Translate(" PART: "+_part[i]+"    MOP: "+_mop[i]+"    Boundary ID"+Environment.NewLine);
				}
			    resultedit.Show();
			    resultedit.textBox1.DeselectAll();
			}
		} //end of Run method

		void Entity1Select_OnReturnCancel(object sender, EventArgs e)
		{
			Quit();
		} //end Entity1Select_OnReturnCancel

		void Entity2Select_OnReturnCancel(object sender, EventArgs e)
		{
			Quit();
		} //end Entity2Select_OnReturnCancel

		/// <summary>
		/// Clearing busy releases the wait loop, and setting quit makes Run return before listing
		/// any changes.
		/// </summary>
		void Quit()
		{
			Params.busy = false;
			Params.quit = true;
			CamBam.ThisApplication.AddLogMessage(TextTranslation.Translate("Quit"));
		}
		
		void Entity1Select_OnReturnOK(object sender, EventArgs e)
		{
			getID(0); 
		} //end Entity1Select_OnReturnOK

		void Entity2Select_OnReturnOK(object sender, EventArgs e)
		{
			getID(1); 
		} //end  Entity2Select_OnReturnOK

		void getID(int ThisEnt)
		{
			foreach (Entity ent in view.SelectedEntities)
			{   
					if (view.SelectedEntities.Length != 1)
					{
						MessageBox.Show(TextTranslation.Translate("Select one Entity Only"));
						break;
					}
					// Busy is cleared only when exactly one entity is selected, so with none or
					// several selected the loop above keeps waiting.
					entIDs[ThisEnt] = ent.ID; Params.busy = false;
					CamBam.ThisApplication.AddLogMessage("eintity "+ ent.ID);
			}
		} //end getID
		 	
		void DetermineChanges()
		{    // here the part list and mop list and boundaries that need to be changed is determined
			 // for output to the user
            _part.Clear(); _mop.Clear(); _boundary.Clear();
			foreach (CAMPart camPart in view.CADFile.Parts)
			{
				foreach (MachineOp op in camPart.MachineOps)
				{
                      geomop = (MOPFromGeometry)op; // type of op only known at run time
                      if (Array.IndexOf(geomop.PrimitiveIds,entIDs[0]) >= 0)
                      {
                        // The three lists stay the same length and index i describes one output
                        // row. A "0" in _boundary marks a geometry match.
                        _part.Add(camPart.Name.ToString());    _mop.Add(op.Name.ToString());  _boundary.Add("0");
                      }
		              // The type name is checked before the cast, so BoundaryShapeIds is read only
		              // from 3D surface ops.
		              if (op.MOPTypeName == "3DSurface") 
		              {
                        surfacemop = op as MOP3DSurface; // type of op only known at run time
					      // A surface op may have no boundary list, in which case there is nothing
					      // to search.
					      if (surfacemop.BoundaryShapeIds !=null) 
    					   {
					        if (Array.IndexOf(surfacemop.BoundaryShapeIds,entIDs[0]) >= 0)
					            {
						            // A "1" marks a boundary match. A 3D surface op whose geometry
						            // and boundary both use the entity gives two rows.
						            _part.Add(camPart.Name.ToString());    _mop.Add(op.Name.ToString()); _boundary.Add("1");
					            }
					       }
					   }
				}
			}
		} //end DetermineChanges
			
			/// <summary>
			/// These statics are set when the class is first used, and Run sets view and myfile
			/// again so they follow the view that is active at that time.
			/// </summary>
			static CamBam.UI.ICADView       view = CamBam.UI.CamBamUI.MainUI.ActiveView;
			static CamBam.CAD.CADFile       myfile = view.CADFile;
			/// <summary>
			/// Index 0 holds the entity to be replaced and index 1 its replacement. The array is
			/// static so that MakeChanges, which is static and called from the form, sees the ids
			/// chosen in Run.
			/// </summary>
			static int[]                    entIDs = new int[2];
			static MOP3DSurface             surfacemop = new MOP3DSurface();
			static MOPFromGeometry          geomop = new MOPFromGeometry();
			
        public static void MakeChanges() // called by form1 - run loop action called button1. runs through each part
										 // and mop and swaps entity ids. 
		{             // All operations entity lists and boundary lists are updated
          		// This marks the drawing as changed before any ids are swapped.
          		myfile.Modified = true;
			foreach (CAMPart camPart in view.CADFile.Parts)
			{
				foreach (MachineOp op in camPart.MachineOps)
				{
                      geomop = (MOPFromGeometry)op; // type of op only known at run time
                      if ( Array.IndexOf(geomop.PrimitiveIds,entIDs[0]) >= 0)
                      {
                        // Array.IndexOf finds only the first match, so only the first occurrence
                        // of the old id in the list is swapped.
                        geomop.PrimitiveIds[Array.IndexOf(geomop.PrimitiveIds,entIDs[0])] = entIDs[1];
			            geomop.Update();
                      }
		              if (op.MOPTypeName == "3DSurface")
		              {
                        surfacemop = (MOP3DSurface)op; // type of op only known at run time
					    if (surfacemop.BoundaryShapeIds !=null) 
    					{
					        if (Array.IndexOf(surfacemop.BoundaryShapeIds,entIDs[0]) >= 0)
					            {
						            // As with PrimitiveIds, only the first matching boundary id is
						            // swapped.
						            surfacemop.BoundaryShapeIds[Array.IndexOf(surfacemop.BoundaryShapeIds,entIDs[0])] = entIDs[1];
 						            surfacemop.Update();
					            }
					    }

					}
				}
			}
		}    //end MakeChanges
    } // end class Myplugin
    }
} //end MyNameSpace

namespace MyNamespace
{
	/// <summary>
	/// These flags are shared between the wait loops in Run and the selection handlers. The
	/// handlers clear busy, and quit tells Run to stop.
	/// </summary>
	internal class Params
	{ 
		public static bool busy = false;
		public static bool quit = false;
	}
}
