// Stand-in/adapter for the outside graph control (MELDEVO.Controls.Graph): the graph itself is
// ZedGraph 5.2.1 from NuGet; this adds only what ZedGraph lacks, the name GraphControl and its
// Translate event, raised for the texts the graph shows itself (the items of its context menu),
// and saving in the image formats that Mono's GDI+ writes.
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace MELDEVO.Controls.Graph
{
	public class GraphControl : ZedGraphControl
	{
		public delegate string TranslateEventHandler(string p_text);
		public event TranslateEventHandler Translate;

		public GraphControl()
		{
			ContextMenuBuilder += GraphControl_ContextMenuBuilder;
		}

		/// <summary>
		/// Saves the graph as an image; only the bitmap formats, since Mono's GDI+ cannot record EMF.
		/// </summary>
		public new void SaveAs()
		{
			SaveAsBitmap();
		}

		private void GraphControl_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ContextMenuObjectState objState)
		{
			// The menu's "Save Image As..." saves through SaveAs above.
			ToolStripItem saveAs = menuStrip.Items["save_as"];
			int index = menuStrip.Items.IndexOf(saveAs);
			menuStrip.Items.Remove(saveAs);
			menuStrip.Items.Insert(index, new ToolStripMenuItem(saveAs.Text, null, delegate { SaveAs(); }));
			if (Translate == null) return;
			foreach (ToolStripItem item in menuStrip.Items)
			{
				item.Text = Translate(item.Text);
			}
		}
	}
}
