// Stand-in/adapter for the outside graph control (MELDEVO.Controls.Graph): the graph itself is
// ZedGraph 5.2.1 from NuGet; this adds only what ZedGraph lacks, the name GraphControl and its
// Translate event, raised for the texts the graph shows itself (the items of its context menu).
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

		private void GraphControl_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ContextMenuObjectState objState)
		{
			if (Translate == null) return;
			foreach (ToolStripItem item in menuStrip.Items)
			{
				item.Text = Translate(item.Text);
			}
		}
	}
}
