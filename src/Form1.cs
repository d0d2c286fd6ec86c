/*
 * Shows the preview text read-only; its button calls the plug-in's MakeChanges and then closes the
 * form.
 */
using System;
using System.Windows.Forms;

namespace MyNamespace
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            EntityReplacePlugin.Myplugin.MakeChanges();
            Close();
        }
    }
}
