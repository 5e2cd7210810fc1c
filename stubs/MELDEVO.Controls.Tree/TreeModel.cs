// Stand-in replacement for the outside tree-with-columns control (MELDEVO.Controls.Tree), written from
// its callers in MELDEVO, MELDEVO.Language and NorraVo; not the original library.
// This file: the model (nodes, items, columns) and the node controls, which are only markers here.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MELDEVO.Controls.Tree
{
	/// <summary>
	/// How a cell is shown and edited. 006 uses the lower case names, 001 TextBox and DropDown.
	/// </summary>
	public enum inputType
	{
		textbox
		, readOnly
		, checkbox
		, checkbox3state
		, DropDown
		, DropDownEdit
		, Button
		, TextBox = textbox
	}

	/// <summary>
	/// The children of a node. Add sets the child's Parent and ignores a node that is already a child.
	/// </summary>
	public class NodeCollection : Collection<Node>
	{
		private Node					_owner;

		internal NodeCollection(Node owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, Node item)
		{
			if (item == null || Contains(item))
				return;
			item._parentNode = _owner;
			base.InsertItem(index, item);
			_owner.OnChanged();
		}
	}

	/// <summary>
	/// A node of the tree: the model's root or an item.
	/// </summary>
	public class Node
	{
		internal Node					_parentNode;
		internal TreeModel				_model;
		private NodeCollection			_nodes;

		public Node()
		{
			_nodes = new NodeCollection(this);
		}

		public NodeCollection Nodes
		{
			get { return _nodes; }
		}

		// Tells the model (found through the parents) that the tree's content changed.
		internal void OnChanged()
		{
			Node node = this;
			while (node._parentNode != null)
				node = node._parentNode;
			if (node._model != null)
				node._model.OnChanged();
		}
	}

	/// <summary>
	/// A row of the tree. The tree asks it cell by cell for value, input kind and state.
	/// </summary>
	public class TreeItem : Node
	{
		protected string				_nodeName;
		private bool					_expanded;

		public TreeItem(string nodeName)
		{
			_nodeName = nodeName;
		}

		public string NodeName
		{
			get { return _nodeName; }
		}

		/// <summary>
		/// The parent item; null for an item directly under the model's root.
		/// </summary>
		public TreeItem Parent
		{
			get { return _parentNode as TreeItem; }
		}

		public bool Expanded
		{
			get { return _expanded; }
			set { _expanded = value; OnChanged(); }
		}

		/// <summary>
		/// The cell's text; check box cells give "true", "false" or "intermediate".
		/// </summary>
		public virtual string GetColValue(int col)
		{
			return col == 0 ? _nodeName : "";
		}

		/// <summary>
		/// A user edit of the cell.
		/// </summary>
		public virtual void SetColValue(int col, string value)
		{
		}

		public virtual inputType GetInputType(int col)
		{
			return col == 0 ? inputType.readOnly : inputType.textbox;
		}

		public virtual bool IsEnabled(int col)
		{
			return true;
		}

		/// <summary>
		/// The items a DropDown or DropDownEdit cell offers.
		/// </summary>
		public virtual string[] GetDropDownItems(int col)
		{
			return null;
		}

		/// <summary>
		/// A click on a Button cell.
		/// </summary>
		public virtual void OnButtonClick(int col)
		{
		}
	}

	/// <summary>
	/// The nodes a tree shows. Root.Nodes and Nodes are the same collection.
	/// </summary>
	public class TreeModel
	{
		private Node					_root = new Node();

		internal event EventHandler		Changed;

		public TreeModel()
		{
			_root._model = this;
		}

		public Node Root
		{
			get { return _root; }
		}

		public NodeCollection Nodes
		{
			get { return _root.Nodes; }
		}

		internal void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A column of the tree.
	/// </summary>
	public class TreeColumn
	{
		private int						_absoluteWidth = 100;
		internal TreeViewAdv			_owner;

		public string Name { get; set; }
		public string Text { get; set; }
		public int RelativeWidth { get; set; }
		public bool VariableWidth { get; set; }

		/// <summary>
		/// The width set in code or by the user; UpdateColumnWidth applies a width set in code.
		/// </summary>
		public int AbsoluteWidth
		{
			get { return _absoluteWidth; }
			set { _absoluteWidth = Math.Max(0, value); }
		}

		/// <summary>
		/// The position in the tree's Columns; -1 when in none.
		/// </summary>
		public int Index
		{
			get { return _owner == null ? -1 : _owner.Columns.IndexOf(this); }
		}
	}

	/// <summary>
	/// The tree's columns. Add makes the tree the column's owner.
	/// </summary>
	public class TreeColumnCollection : Collection<TreeColumn>
	{
		private TreeViewAdv				_owner;

		internal TreeColumnCollection(TreeViewAdv owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, TreeColumn item)
		{
			item._owner = _owner;
			base.InsertItem(index, item);
			_owner.UpdateColumnWidth();
		}
	}

	public class TreeColumnEventArgs : EventArgs
	{
		private TreeColumn				_column;

		public TreeColumnEventArgs(TreeColumn column)
		{
			_column = column;
		}

		public TreeColumn Column
		{
			get { return _column; }
		}
	}
}

namespace MELDEVO.Controls.Tree.NodeControls
{
	/// <summary>
	/// Base of the node controls. No column is bound to them: the tree asks the item per cell
	/// (TreeItem.GetInputType), so they only mark which kinds of cells the tree may edit.
	/// </summary>
	public class NodeControl : Component
	{
	}

	/// <summary>
	/// A node control of a kind that can be switched off for editing.
	/// </summary>
	public class EditableNodeControl : NodeControl
	{
		private bool					_editEnabled = true;

		/// <summary>
		/// false: cells of this kind are not edited.
		/// </summary>
		public bool EditEnabled
		{
			get { return _editEnabled; }
			set { _editEnabled = value; }
		}
	}

	public class CtrlStaticText : NodeControl
	{
	}

	public class CtrlStaticTextUpdater : NodeControl
	{
	}

	public class CtrlTextBox : EditableNodeControl
	{
	}

	public class CtrlComboBox : EditableNodeControl
	{
	}

	public class CtrlComboBoxEdit : EditableNodeControl
	{
	}

	public class CtrlButton : NodeControl
	{
	}

	public class CtrlCheckBox : NodeControl
	{
	}

	public class CtrlCheckBoxUpdater : NodeControl
	{
		private bool					_threeState;

		public CtrlCheckBoxUpdater(bool threeState)
		{
			_threeState = threeState;
		}

		public bool ThreeState
		{
			get { return _threeState; }
			set { _threeState = value; }
		}
	}
}
