// Stand-in replacement for the outside tree-with-columns control (MELDEVO.Controls.Tree), written from
// its callers in MELDEVO, MELDEVO.Language and NorraVo; not the original library.
// This file: the control. It shows the model's items as rows (children indented under an expanded
// parent), one cell per column, a header whose column borders can be dragged, and draws and edits
// each cell as its item's GetInputType says.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELDEVO.Controls.Tree.NodeControls;

namespace MELDEVO.Controls.Tree
{
	/// <summary>
	/// A tree with columns. LangMan recognizes it by its full type name.
	/// </summary>
	public class TreeViewAdv : Control
	{
		private const int				Indent		= 16;
		private const int				BoxSize		= 13;

		private class Row
		{
			public TreeItem				Item;
			public int					Level;
		}

		private TreeColumnCollection	_columns;
		private List<NodeControl>		_nodeControls	= new List<NodeControl>();
		private List<Row>				_rows			= new List<Row>();
		private int[]					_widths			= new int[0];
		private TreeModel				_model;
		private Node					_selectedNode;
		private VScrollBar				_vScroll;
		private Timer					_timer;

		private Control					_editor;
		private TreeItem				_editItem;
		private int						_editCol;

		private TreeColumn				_dragColumn;
		private int						_dragStartX;
		private int						_dragStartWidth;

		private int						_rowHeight			= 18;
		private int						_columnHeaderHeight	= 20;
		private int						_colOverlapFixed;
		private int						_colOverlapVariable	= 100;

		public event EventHandler<TreeColumnEventArgs>	ColumnWidthChanged;

		public TreeViewAdv()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
			_columns			= new TreeColumnCollection(this);
			BackColor			= SystemColors.Window;
			BackColorPassive	= SystemColors.Control;
			LineColor			= SystemColors.ControlDark;
			DragDropMarkColor	= Color.Black;
			ShowLines			= true;

			_vScroll			= new VScrollBar();
			_vScroll.Dock		= DockStyle.Right;
			_vScroll.Visible	= false;
			_vScroll.ValueChanged += delegate { EndEdit(false); Invalidate(); };
			Controls.Add(_vScroll);

			// The items change their values themselves, so the shown values are refreshed now and then.
			_timer				= new Timer();
			_timer.Interval		= 500;
			_timer.Tick			+= delegate { if (_model != null && Visible && _editor == null) Invalidate(); };
			_timer.Start();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_timer.Dispose();
				Model = null;
			}
			base.Dispose(disposing);
		}

		#region Properties

		public TreeColumnCollection Columns
		{
			get { return _columns; }
		}

		/// <summary>
		/// Markers: the tree decides per cell from the item; a text box or combo box control with
		/// EditEnabled false switches off editing of that kind.
		/// </summary>
		public List<NodeControl> NodeControls
		{
			get { return _nodeControls; }
		}

		public TreeModel Model
		{
			get { return _model; }
			set
			{
				EndEdit(false);
				if (_model != null)
					_model.Changed -= Model_Changed;
				_model = value;
				if (_model != null)
					_model.Changed += Model_Changed;
				_selectedNode = null;
				Model_Changed(this, EventArgs.Empty);
			}
		}

		public Node SelectedNode
		{
			get { return _selectedNode; }
			set { _selectedNode = value; Invalidate(); }
		}

		public bool InEditMode
		{
			get { return _editor != null; }
		}

		public bool UseColumns { get; set; }
		public Color BackColorPassive { get; set; }
		public Color DragDropMarkColor { get; set; }
		public bool FullRowSelect { get; set; }
		public Color LineColor { get; set; }
		public bool ShowLines { get; set; }
		public bool ShowGrid { get; set; }

		public int ColOverlapFixed
		{
			get { return _colOverlapFixed; }
			set { _colOverlapFixed = value; UpdateColumnWidth(); }
		}

		public int ColOverlapVariable
		{
			get { return _colOverlapVariable; }
			set { _colOverlapVariable = value; UpdateColumnWidth(); }
		}

		public int ColumnHeaderHeight
		{
			get { return _columnHeaderHeight; }
			set { _columnHeaderHeight = value; UpdateRows(); }
		}

		public int RowHeight
		{
			get { return _rowHeight; }
			set { _rowHeight = Math.Max(1, value); UpdateRows(); }
		}

		#endregion

		#region Layout

		/// <summary>
		/// Applies the columns' AbsoluteWidth. Width left over in the control goes ColOverlapVariable
		/// percent to the variable width columns and ColOverlapFixed percent to the others.
		/// </summary>
		public void UpdateColumnWidth()
		{
			int[] widths = new int[_columns.Count];
			int sum = 0;
			int variable = 0;
			for (int i = 0; i < widths.Length; i++)
			{
				widths[i] = _columns[i].AbsoluteWidth;
				sum += widths[i];
				if (_columns[i].VariableWidth)
					variable++;
			}
			int surplus = ClientSize.Width - (_vScroll != null && _vScroll.Visible ? _vScroll.Width : 0) - sum;
			if (surplus > 0)
			{
				int fixedCount = widths.Length - variable;
				for (int i = 0; i < widths.Length; i++)
				{
					if (_columns[i].VariableWidth)
						widths[i] += surplus * _colOverlapVariable / 100 / variable;
					else
						widths[i] += surplus * _colOverlapFixed / 100 / fixedCount;
				}
			}
			_widths = widths;
			Invalidate();
		}

		private int HeaderHeight
		{
			get { return UseColumns ? _columnHeaderHeight : 0; }
		}

		private int VisibleRowCount
		{
			get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / _rowHeight); }
		}

		private void Model_Changed(object sender, EventArgs e)
		{
			UpdateRows();
		}

		// Lists the items to show: each item, and the children of an expanded one.
		private void UpdateRows()
		{
			_rows.Clear();
			if (_model != null)
				AddRows(_model.Nodes, 0);
			if (_vScroll == null)
				return;
			bool scroll = _rows.Count > VisibleRowCount;
			if (scroll != _vScroll.Visible)
			{
				_vScroll.Visible = scroll;
				UpdateColumnWidth();
			}
			_vScroll.Maximum = Math.Max(0, _rows.Count - 1);
			_vScroll.LargeChange = VisibleRowCount;
			if (!scroll)
				_vScroll.Value = 0;
			else if (_vScroll.Value > _rows.Count - VisibleRowCount)
				_vScroll.Value = Math.Max(0, _rows.Count - VisibleRowCount);
			Invalidate();
		}

		private void AddRows(NodeCollection nodes, int level)
		{
			foreach (Node node in nodes)
			{
				TreeItem item = node as TreeItem;
				if (item == null)
					continue;
				Row row = new Row();
				row.Item = item;
				row.Level = level;
				_rows.Add(row);
				if (item.Expanded)
					AddRows(item.Nodes, level + 1);
			}
		}

		private Rectangle CellBounds(int rowIndex, int col)
		{
			int x = 0;
			for (int i = 0; i < col; i++)
				x += _widths[i];
			int y = HeaderHeight + (rowIndex - _vScroll.Value) * _rowHeight;
			return new Rectangle(x, y, _widths[col], _rowHeight);
		}

		// The text area of a cell; column 0 leaves room for the indent and the +/- glyph.
		private Rectangle ContentBounds(Row row, int rowIndex, int col)
		{
			Rectangle r = CellBounds(rowIndex, col);
			if (col == 0)
			{
				int indent = (row.Level + 1) * Indent;
				r.X += indent;
				r.Width -= indent;
			}
			return r;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (_vScroll == null)
				return;
			EndEdit(false);
			UpdateRows();
			UpdateColumnWidth();
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(Enabled ? BackColor : BackColorPassive);
			if (_widths.Length != _columns.Count)
				UpdateColumnWidth();

			int last = Math.Min(_rows.Count, _vScroll.Value + VisibleRowCount + 1);
			for (int i = _vScroll.Value; i < last; i++)
			{
				Row row = _rows[i];
				if (row.Item == _selectedNode && _widths.Length > 0)
				{
					Rectangle sel = FullRowSelect ? new Rectangle(0, CellBounds(i, 0).Y, ClientSize.Width, _rowHeight) : ContentBounds(row, i, 0);
					g.FillRectangle(SystemBrushes.Highlight, sel);
				}
				for (int col = 0; col < _widths.Length; col++)
					DrawCell(g, row, i, col);
				if (ShowGrid)
				{
					using (Pen p = new Pen(LineColor))
					{
						int y = CellBounds(i, 0).Bottom - 1;
						g.DrawLine(p, 0, y, ClientSize.Width, y);
					}
				}
			}

			if (ShowGrid)
			{
				using (Pen p = new Pen(LineColor))
				{
					int x = 0;
					for (int col = 0; col < _widths.Length; col++)
					{
						x += _widths[col];
						g.DrawLine(p, x - 1, HeaderHeight, x - 1, ClientSize.Height);
					}
				}
			}
			if (UseColumns)
				DrawHeader(g);
			base.OnPaint(e);
		}

		private void DrawHeader(Graphics g)
		{
			g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, _columnHeaderHeight);
			int x = 0;
			for (int col = 0; col < _widths.Length; col++)
			{
				Rectangle r = new Rectangle(x, 0, _widths[col], _columnHeaderHeight);
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
				Rectangle t = new Rectangle(r.X + 3, r.Y, Math.Max(0, r.Width - 6), r.Height);
				TextRenderer.DrawText(g, _columns[col].Text, Font, t, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
				x += _widths[col];
			}
			if (_dragColumn != null)
			{
				using (Pen p = new Pen(DragDropMarkColor))
					g.DrawLine(p, x - 1, 0, x - 1, ClientSize.Height);
			}
		}

		private void DrawCell(Graphics g, Row row, int rowIndex, int col)
		{
			TreeItem item = row.Item;
			Rectangle r = ContentBounds(row, rowIndex, col);
			if (col == 0)
				DrawGlyph(g, row, CellBounds(rowIndex, 0));
			if (r.Width <= 0)
				return;

			bool enabled = Enabled && item.IsEnabled(col);
			bool selected = item == _selectedNode && (FullRowSelect || col == 0);
			Color fore = !enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : ForeColor;
			string value = item.GetColValue(col) ?? "";
			Rectangle box = new Rectangle(r.X + 2, r.Y + (r.Height - BoxSize) / 2, BoxSize, BoxSize);

			switch (item.GetInputType(col))
			{
				case inputType.checkbox:
				case inputType.checkbox3state:
					ButtonState state = value == "true" ? ButtonState.Checked : ButtonState.Normal;
					if (!enabled)
						state |= ButtonState.Inactive;
					ControlPaint.DrawCheckBox(g, box, state);
					if (value == "intermediate")
						g.FillRectangle(enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, Rectangle.Inflate(box, -4, -4));
					break;
				case inputType.Button:
					Rectangle b = Rectangle.Inflate(r, -1, -1);
					ControlPaint.DrawButton(g, b, enabled ? ButtonState.Normal : ButtonState.Inactive);
					TextRenderer.DrawText(g, value, Font, b, enabled ? SystemColors.ControlText : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
					break;
				case inputType.DropDown:
				case inputType.DropDownEdit:
					int w = Math.Min(16, r.Width);
					ControlPaint.DrawComboButton(g, new Rectangle(r.Right - w - 1, r.Y + 1, w, r.Height - 2), enabled ? ButtonState.Normal : ButtonState.Inactive);
					DrawText(g, value, new Rectangle(r.X, r.Y, r.Width - w - 1, r.Height), fore);
					break;
				default:
					DrawText(g, value, r, fore);
					break;
			}
		}

		private void DrawText(Graphics g, string text, Rectangle r, Color color)
		{
			TextRenderer.DrawText(g, text, Font, new Rectangle(r.X + 2, r.Y, Math.Max(0, r.Width - 4), r.Height), color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
		}

		// The +/- box of an item with children, and the line from its parent.
		private void DrawGlyph(Graphics g, Row row, Rectangle cell)
		{
			int cx = cell.X + row.Level * Indent + Indent / 2;
			int cy = cell.Y + cell.Height / 2;
			if (ShowLines && row.Level > 0)
			{
				using (Pen p = new Pen(LineColor))
				{
					p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					g.DrawLine(p, cx - Indent, cell.Y, cx - Indent, cy);
					g.DrawLine(p, cx - Indent, cy, cx + 4, cy);
				}
			}
			if (row.Item.Nodes.Count == 0)
				return;
			Rectangle r = new Rectangle(cx - 4, cy - 4, 8, 8);
			g.FillRectangle(SystemBrushes.Window, r);
			using (Pen p = new Pen(LineColor))
			{
				g.DrawRectangle(p, r);
				g.DrawLine(Pens.Black, cx - 2, cy, cx + 2, cy);
				if (!row.Item.Expanded)
					g.DrawLine(Pens.Black, cx, cy - 2, cx, cy + 2);
			}
		}

		#endregion

		#region Mouse and editing

		// The column whose right border is at x, or null.
		private TreeColumn ColumnBorderAt(int x)
		{
			int right = 0;
			for (int col = 0; col < _widths.Length; col++)
			{
				right += _widths[col];
				if (Math.Abs(x - right) <= 3)
					return _columns[col];
			}
			return null;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			EndEdit(false);
			Focus();
			if (e.Button != MouseButtons.Left)
				return;
			if (e.Y < HeaderHeight)
			{
				_dragColumn = ColumnBorderAt(e.X);
				if (_dragColumn != null)
				{
					_dragStartX = e.X;
					_dragStartWidth = _dragColumn.AbsoluteWidth;
					Capture = true;
				}
				return;
			}

			int rowIndex = _vScroll.Value + (e.Y - HeaderHeight) / _rowHeight;
			if (rowIndex >= _rows.Count)
				return;
			Row row = _rows[rowIndex];
			SelectedNode = row.Item;

			int col = 0;
			int x = 0;
			while (col < _widths.Length && e.X >= x + _widths[col])
				x += _widths[col++];
			if (col >= _widths.Length)
				return;
			if (col == 0 && e.X >= row.Level * Indent && e.X < (row.Level + 1) * Indent)
			{
				if (row.Item.Nodes.Count > 0)
					row.Item.Expanded = !row.Item.Expanded;
				return;
			}
			ClickCell(row, rowIndex, col);
		}

		// A click on a cell edits it the way the item's input kind says.
		private void ClickCell(Row row, int rowIndex, int col)
		{
			TreeItem item = row.Item;
			if (!item.IsEnabled(col))
				return;
			string value = item.GetColValue(col);
			switch (item.GetInputType(col))
			{
				case inputType.checkbox:
					item.SetColValue(col, value == "true" ? "false" : "true");
					Invalidate();
					break;
				case inputType.checkbox3state:
					// The cycle true -> intermediate -> false -> true; the item gets the next state.
					item.SetColValue(col, value == "true" ? "intermediate" : value == "intermediate" ? "false" : "true");
					Invalidate();
					break;
				case inputType.Button:
					item.OnButtonClick(col);
					Invalidate();
					break;
				case inputType.textbox:
					if (EditAllowed(typeof(CtrlTextBox)))
					{
						TextBox textBox = new TextBox();
						textBox.Text = value;
						BeginEdit(textBox, item, col, ContentBounds(row, rowIndex, col));
						textBox.SelectAll();
					}
					break;
				case inputType.DropDown:
				case inputType.DropDownEdit:
					bool edit = item.GetInputType(col) == inputType.DropDownEdit;
					if (EditAllowed(edit ? typeof(CtrlComboBoxEdit) : typeof(CtrlComboBox)))
					{
						ComboBox comboBox = new ComboBox();
						comboBox.DropDownStyle = edit ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
						string[] items = item.GetDropDownItems(col);
						if (items != null)
							comboBox.Items.AddRange(items);
						comboBox.SelectedIndex = comboBox.Items.IndexOf(value);
						if (edit)
							comboBox.Text = value;
						comboBox.SelectionChangeCommitted += delegate { if (comboBox.SelectedIndex >= 0) { comboBox.Text = (string)comboBox.SelectedItem; EndEdit(true); } };
						BeginEdit(comboBox, item, col, ContentBounds(row, rowIndex, col));
						comboBox.DroppedDown = true;
					}
					break;
			}
		}

		// No node control of that kind with EditEnabled false.
		private bool EditAllowed(Type kind)
		{
			foreach (NodeControl control in _nodeControls)
			{
				EditableNodeControl editable = control as EditableNodeControl;
				if (editable != null && control.GetType() == kind && !editable.EditEnabled)
					return false;
			}
			return true;
		}

		private void BeginEdit(Control editor, TreeItem item, int col, Rectangle bounds)
		{
			_editor = editor;
			_editItem = item;
			_editCol = col;
			editor.Font = Font;
			editor.Bounds = bounds;
			editor.PreviewKeyDown += delegate(object sender, PreviewKeyDownEventArgs e)
			{
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
					e.IsInputKey = true;
			};
			editor.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					EndEdit(e.KeyCode == Keys.Enter);
				}
			};
			editor.Leave += delegate { EndEdit(false); };
			Controls.Add(editor);
			editor.Focus();
		}

		// Closes the editor; commit hands its text to the item.
		private void EndEdit(bool commit)
		{
			Control editor = _editor;
			if (editor == null)
				return;
			_editor = null;
			if (commit)
			{
				ComboBox comboBox = editor as ComboBox;
				if (comboBox == null || comboBox.DropDownStyle == ComboBoxStyle.DropDown || comboBox.SelectedIndex >= 0)
					_editItem.SetColValue(_editCol, editor.Text);
			}
			_editItem = null;
			Controls.Remove(editor);
			editor.Dispose();
			Focus();
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (_dragColumn != null)
			{
				_dragColumn.AbsoluteWidth = Math.Max(10, _dragStartWidth + e.X - _dragStartX);
				UpdateColumnWidth();
			}
			else if (e.Y < HeaderHeight && ColumnBorderAt(e.X) != null)
				Cursor.Current = Cursors.VSplit;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			TreeColumn column = _dragColumn;
			if (column == null)
				return;
			_dragColumn = null;
			Capture = false;
			Invalidate();
			if (column.AbsoluteWidth != _dragStartWidth && ColumnWidthChanged != null)
				ColumnWidthChanged(this, new TreeColumnEventArgs(column));
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!_vScroll.Visible)
				return;
			int value = _vScroll.Value - Math.Sign(e.Delta) * 3;
			_vScroll.Value = Math.Max(0, Math.Min(_rows.Count - VisibleRowCount, value));
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			EndEdit(false);
			Invalidate();
		}

		#endregion
	}
}
